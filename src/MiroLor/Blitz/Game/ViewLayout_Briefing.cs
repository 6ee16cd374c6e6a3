/*
 * Holds inspector-assigned references for a briefing screen (five difficulty toggles with their
 * labels, a play button and a toolbar blocker) and has no behaviour of its own.
 */
using MiroLor;
using MiroLor.BattleTime;
using UnityEngine;

namespace MiroLor.Blitz.Game
{
	public class ViewLayout_Briefing : View_Layout<ViewLayout_Briefing>
	{
		public UIToggle toggleSimple;
		public UIToggle toggleNormal;
		public UIToggle toggleExpert;
		public UIToggle toggleBrutal;
		public UIToggle toggleUnreal;

		public UILabel labelSimple;
		public UILabel labelNormal;
		public UILabel labelExpert;
		public UILabel labelBrutal;
		public UILabel labelUnreal;

		public UIButton buttonPlay;

		public Toolbar_Blocker toolbarBlocker;
	}
}
