/*
 * Displays a note model as up to three icon-and-text pairs and forwards presses. OnChange copies
 * each model icon name and description into its sprite or label, skipping any widget left
 * unassigned, and OnPress relays the pressed flag to onPressBegin.
 */
namespace MiroLor.BattleTime
{
    using UnityEngine;

    public class Item_Note : Item<ModelItem_Note>
    {
        public UISprite spriteIcon1;
        public UISprite spriteIcon2;
        public UISprite spriteIcon3;
        public UILabel labelText1;
        public UILabel labelText2;
        public UILabel labelText3;
        public UIPanel rootPanel;
        /// <summary>
        /// A press on the note (true) and its release (false).
        /// </summary>
        public System.Action<bool> onPressBegin;

        protected override void OnChange()
        {
            base.OnChange();
            this.SetIcon(this.spriteIcon1, base._model.icon1);
            this.SetIcon(this.spriteIcon2, base._model.icon2);
            this.SetIcon(this.spriteIcon3, base._model.icon3);
            this.SetText(this.labelText1, base._model.descText1);
            this.SetText(this.labelText2, base._model.descText2);
            this.SetText(this.labelText3, base._model.descText3);
        }

        /// <summary>
        /// Nothing here calls this; its name and bool argument match the press message NGUI sends
        /// to the GameObject under a pressed collider.
        /// </summary>
        private void OnPress(bool pressed)
        {
            if (onPressBegin != null) onPressBegin(pressed);
        }

        private void SetIcon(UISprite sprite, string icon)
        {
            if (sprite)
            {
                sprite.spriteName = icon;
            }
        }

        private void SetText(UILabel label, string text)
        {
            if (label)
            {
                label.text = text;
            }
        }
    }
}
