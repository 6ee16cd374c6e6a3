using UnityEngine;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// One boost of a war meter: the button (on this object) that uses it and the tween that
    /// slides it in and out.
    /// </summary>
    [RequireComponent(typeof(UIButton))]
    public class Button_Boost : MonoBehaviour
    {
        public UITweener tweener;

        public UIButton button { get { return GetComponent<UIButton>(); } }
    }
}
