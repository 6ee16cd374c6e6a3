/*
 * Exposes a single header label for the opponent search panel.
 */
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Multiplayer
{
	public class ViewPanel_FindOpponents : View_Panel<ViewPanel_FindOpponents>
	{
		public UILabel labelHeader;
	}
}
