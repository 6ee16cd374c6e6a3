using System;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// A mission's button on the Missions screen: its number, the difficulty to play next and its
	/// status; it can be pressed once the mission is available.
	/// </summary>
	public class Item_Mission : Item<ModelItem_Mission> {

		public UIButton button;
		public UILabel label;
		public UISprite sprite;

		public Action<ModelItem_Mission> onClickButton;

		protected override void OnInit() {
			base.OnInit();

			if(button) button.onClick.Add(new EventDelegate(this, "OnClickButton"));
		}

		protected override void OnFree() {
			base.OnFree();

			if(button) button.onClick.Clear();
		}

		protected override void OnChange() {
			base.OnChange();

			if(label) label.text = string.Format("#{0} - {1} : {2}", _model.num, _model.nextDifficultyTitle, _model.lastMissionStatus);
			if(sprite) sprite.spriteName = _model.nextSpriteDifficultyName;
			if(button) button.isEnabled = _model.availability;
		}

		void OnClickButton() {
			if(onClickButton != null) onClickButton(_model);
		}

	}
}
