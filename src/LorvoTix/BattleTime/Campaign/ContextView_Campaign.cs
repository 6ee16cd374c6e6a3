using MiroLor.BattleTime;
using MiroLor.BattleTime.Campaign;

namespace LorvoTix.BattleTime.Campaign
{
	/// <summary>
	/// Campaign scene context: binds the navigator and the campaign screens, then shows the map,
	/// which is also the layout their locks return to.
	/// </summary>
	public class ContextView_Campaign : ContextView_Common
	{
		protected override void OnBind()
		{
			base.OnBind();
			View<ViewPanel_Navigator>.Bind<MediatorPanel_Navigator>();
		}

		protected override void OnPrep()
		{
			base.OnPrep();
			Command<Command_SwitchLayout>.instance.mainLayout = Layout_Name.Campaign_Map;
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Map);
		}
	}
}
