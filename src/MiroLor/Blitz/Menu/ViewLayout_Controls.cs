using UnityEngine;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// The menu's bar: the wallet and a button for each menu screen.
	/// </summary>
	public class ViewLayout_Controls : View_Layout<ViewLayout_Controls> {

		public UILabel labelCoins;
		public UILabel labelStars;
		public UIButton buttonMissions;
		public UIButton buttonStats;
		public UIButton buttonAwards;
		public UIButton buttonNotes;
		public UIButton buttonProducts;
		public UIButton buttonAccount;
		public UIButton buttonOptions;

		public int coins { set { if(labelCoins) labelCoins.text = value.ToString(); } }
		public int stars { set { if(labelStars) labelStars.text = value.ToString(); } }

	}
}
