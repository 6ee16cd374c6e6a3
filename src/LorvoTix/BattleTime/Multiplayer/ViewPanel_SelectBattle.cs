/*
 * Holds three battle-mode buttons and their labels, which MediatorPanel_SelectBattle wires and
 * localizes, plus an optional lock widget.
 */
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Multiplayer
{
	public class ViewPanel_SelectBattle : View_Panel<ViewPanel_SelectBattle>
	{
		public UIButton buttonBattleOneVSOne;
		public UIButton buttonBattleOneVSTwo;
		public UIButton buttonBattleOneVSThree;
		public UILabel labelBattleOneVSOne;
		public UILabel labelBattleOneVSTwo;
		public UILabel labelBattleOneVSThree;
		public UnityEngine.GameObject widgetLock;
	}
}
