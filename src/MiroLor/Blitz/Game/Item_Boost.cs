/*
 * Drives one boost button: Init takes the button from this object and three labels by name, then
 * fills in a fixed cost, the boost name in brackets and its multiplier from Common.Heroes. Clicks
 * are forwarded to onClickButtonUse with this item's boost, so set boost before Init and call Free
 * to drop the click handlers.
 */
namespace MiroLor.Blitz.Game
{
    using UnityEngine;

    public class Item_Boost : MonoBehaviour
    {
        public UILabel labelCost;
        public UILabel labelBoost;
        public UILabel labelValue;
        public UIButton buttonUse;

        // System
        public System.Action<Enum_Boosts> onClickButtonUse;

        // Child
        public Enum_Boosts boost;

        #region Parameters
        public string boostText
        {
            set { if (labelBoost) labelBoost.text = value; }
        }
        public string valueText
        {
            set { if (labelValue) labelValue.text = value; }
        }
        public string costText
        {
            set { if (labelCost) labelCost.text = value; }
        }

        #endregion
        #region Framework
        public void Init()
        {
            // Get components
            buttonUse = GetComponent<UIButton>();
            labelCost = ShadowTools.Find<UILabel>(gameObject, "Cost");
            labelBoost = ShadowTools.Find<UILabel>(gameObject, "Boost");
            labelValue = ShadowTools.Find<UILabel>(gameObject, "Value");

            // Init

            costText = "[star]1";
            boostText = string.Format("[{0}]", boost.ToString());
            // One decimal place, so a boost value of 2 reads x2.0 and 1.5 reads x1.5.
            valueText = string.Format("x{0:0.0}", Common.Heroes.GetBoostValue(boost));

            // Set Decegates  

            SetDelegate(buttonUse, "OnClickButtonUse");
        }

        public void Free()
        {
            // Free Delegate   

            DelDelegate(buttonUse);
        }
        #endregion
        #region Private
        protected void SetDelegate(UIButton button, string name)
        {
            // Clearing first leaves a single handler even if Init runs twice. The handler is bound
            // by method name, so renaming OnClickButtonUse silently breaks the click.
            if (button) { button.onClick.Clear(); button.onClick.Add(new EventDelegate(this, name)); }
        }
        protected void DelDelegate(UIButton button)
        {
            if (button) { button.onClick.Clear(); }
        }
        private void OnClickButtonUse()
        {
            if (onClickButtonUse != null) onClickButtonUse(boost);
        }
        #endregion
    }
}
