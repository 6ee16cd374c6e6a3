using UnityEngine;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// One boost of a war meter: the button that uses it and the tween that slides it in and out.
    /// </summary>
    public class Button_Boost : MonoBehaviour
    {
        public UIButton button;
        public UITweener tweener;
    }
}
