using MiroLor.BattleTime;
using MiroLor.BattleTime.Campaign;

namespace LorvoTix.BattleTime.Multiplayer
{
	/// <summary>
	/// Multiplayer scene context: binds the controls, the battle choice and the opponent search
	/// with the Options, Notes and Products screens the controls open, then shows the controls,
	/// which is also the layout the locks return to.
	/// </summary>
	public class ContextView_Multiplayer : ContextView_Common
	{
		protected override void OnBind()
		{
			base.OnBind();
			View<ViewPanel_MultiplayerControls>.Bind<MediatorPanel_MultiplayerControls>();
			View<ViewPanel_SelectBattle>.Bind<MediatorPanel_SelectBattle>();
			View<ViewPanel_FindOpponents>.Bind<MediatorPanel_FindOpponents>();
			View<ViewPanel_Options>.Bind<MediatorPanel_Options>();
			View<ViewPanel_Notes>.Bind<MediatorPanel_Notes>();
			View<ViewPanel_Products>.Bind<MediatorPanel_Products>();
		}

		protected override void OnPrep()
		{
			base.OnPrep();
			Command<Command_SwitchLayout>.instance.mainLayout = Layout_Name.Multiplayer_Navigator;
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Multiplayer_Navigator);
		}
	}
}
