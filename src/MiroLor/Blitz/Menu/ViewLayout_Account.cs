/*
 * Write-only setters that put a player ID and a status text into two labels; an unassigned label
 * is skipped.
 */
using UnityEngine;

namespace MiroLor.Blitz.Menu {
	public class ViewLayout_Account : View_Layout<ViewLayout_Account> {

		public UILabel labelPlayerID;
		public UILabel labelStatus;

		public string playerID { set { if(labelPlayerID) labelPlayerID.text = value; } }
		public string status { set { if(labelStatus) labelStatus.text = value; } }

	}
}
