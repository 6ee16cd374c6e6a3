using UnityEngine;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// A hero's card on the Stats screen: its title, and its skill and boost at their levels.
	/// </summary>
	public class Item_HeroStat : Item<ModelItem_Hero> {

		public UILabel labelHeader;
		public UILabel labelSkill;
		public UILabel labelBoost;

		protected override void OnChange() {
			base.OnChange();

			if(labelHeader) { labelHeader.text = _model.title; labelHeader.color = _model.color; }
			if(labelSkill) labelSkill.text = _model.skillHeader + " " + _model.skillLevelHeader + "\n" + _model.skillCurrParams;
			if(labelBoost) labelBoost.text = _model.boostHeader + " " + _model.boostLevelHeader + "\n" + _model.boostCurrParams;
		}

	}
}
