/*
 * Authors panel holding its scroll view and the show, play and hide timings.
 */
namespace MiroLor.BattleTime.Campaign
{
	public class ViewPanel_Authors : View_Panel<ViewPanel_Authors>
	{
		public UIScrollView panelScrollView;

		public float authorsShowTime = 2.0f;
		public float authorsPlayTime = 20.0f;
		public float authorsHideTime = 2.0f;
	}
}
