using UnityEngine;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// An award on the Awards screen: its icon, header, description and progress.
	/// </summary>
	public class Item_Award : Item<ModelItem_Award> {

		public UISprite spriteIcon;
		public UILabel labelHeader;
		public UILabel labelDescription;
		public UISlider sliderProgress;

		protected override void OnChange() {
			base.OnChange();

			if(spriteIcon) spriteIcon.spriteName = _model.iconName;
			if(labelHeader) labelHeader.text = _model.headerText;
			if(labelDescription) labelDescription.text = _model.descriptionText;
			// The model counts in percent, the slider from 0 to 1.
			if(sliderProgress) sliderProgress.value = _model.levelPercentCompleted * 0.01f;
		}

	}
}
