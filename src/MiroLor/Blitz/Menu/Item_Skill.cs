namespace MiroLor.Blitz.Menu
{
    /// <summary>
    /// A skill's cell of the Stats screen.
    /// </summary>
    public class Item_Skill : UnityEngine.MonoBehaviour
    {
    }
}
