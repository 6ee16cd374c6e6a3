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
			View<ViewPanel_Map>.Bind<MediatorPanel_Map>();
			View<ViewPanel_Heroes>.Bind<MediatorPanel_Heroes>();
			View<ViewPanel_Products>.Bind<MediatorPanel_Products>();
			View<ViewPanel_Awards>.Bind<MediatorPanel_Awards>();
			View<ViewPanel_Authors>.Bind<MediatorPanel_Authors>();
			View<ViewPanel_Profile>.Bind<MediatorPanel_Profile>();
			View<ViewPanel_Options>.Bind<MediatorPanel_Options>();
			View<ViewPanel_Notes>.Bind<MediatorPanel_Notes>();
			View<ViewPanel_Slots>.Bind<MediatorPanel_Slots>();
		}

		protected override void OnPrep()
		{
			base.OnPrep();
			Command<Command_SwitchLayout>.instance.mainLayout = Layout_Name.Campaign_Map;
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Campaign_Map);
		}
	}
}
