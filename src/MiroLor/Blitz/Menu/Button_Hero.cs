namespace MiroLor.Blitz.Menu
{
    /// <summary>
    /// A hero's button on Toolbar_Heroes.
    /// </summary>
    public class Button_Hero : UnityEngine.MonoBehaviour
    {
    }
}
