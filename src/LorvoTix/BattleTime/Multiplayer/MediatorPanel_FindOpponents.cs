using MiroLor.BattleTime;

namespace LorvoTix.BattleTime.Multiplayer
{
	/// <summary>
	/// Shown on Multiplayer_FindPlayers: asks the backend for opponents of the chosen battle type
	/// and shows its answer (match found, not found, updated); leaving the layout ends the search.
	/// </summary>
	public class MediatorPanel_FindOpponents : Mediator_Panel<ViewPanel_FindOpponents>
	{
		bool _searching;

		protected override void OnPrep()
		{
			base.OnPrep();
			Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;
			IService_GameSparks.instance.onReceivedMessage += OnReceivedMessage;
		}

		protected override void OnFree()
		{
			base.OnFree();
			Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;
			IService_GameSparks.instance.onReceivedMessage -= OnReceivedMessage;
			Cancel();
		}

		private void OnSwitchLayout(Layout_Name layout)
		{
			if (layout != Layout_Name.Multiplayer_FindPlayers)
			{
				Cancel();
				view.Hide();
				return;
			}
			view.Show();
			// OneVsOne looks for one opponent, OneVsThree for three.
			view.labelHeader.text = ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("FindOpponents_Searching"), (int)IService_GameSparks.instance.battleType + 1);
			_searching = true;
			IService_GameSparks.instance.FindPlayers();
		}

		private void OnReceivedMessage(ModelItem_Message model)
		{
			if (model is ModelItem_Message_MatchFound || model is ModelItem_Message_MatchNotFound || model is ModelItem_Message_MatchUpdated)
			{
				_searching = model is ModelItem_Message_MatchUpdated;
				view.labelHeader.text = model.headerText;
			}
		}

		private void Cancel()
		{
			if (_searching) IService_GameSparks.instance.CancelFindPlayers();
			_searching = false;
		}
	}
}
