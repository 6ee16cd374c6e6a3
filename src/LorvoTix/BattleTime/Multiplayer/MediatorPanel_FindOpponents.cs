using MiroLor.BattleTime;
using UnityEngine.SceneManagement;

namespace LorvoTix.BattleTime.Multiplayer
{
	/// <summary>
	/// Shown on Multiplayer_FindPlayers: asks the backend for opponents of the chosen battle type
	/// and shows its answer (match found, not found, updated). A match found starts its real-time
	/// session; once every player is ready the multiplayer battle loads. Leaving the layout before
	/// that ends the search and the session.
	/// </summary>
	public class MediatorPanel_FindOpponents : Mediator_Panel<ViewPanel_FindOpponents>
	{
		bool _searching, _connecting;

		protected override void OnPrep()
		{
			base.OnPrep();
			Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;
			IService_GameSparks.instance.onReceivedMessage += OnReceivedMessage;
			IService_GameSparks.instance.onRTReady += OnRTReady;
			IService_GameSparks.instance.onPlayerConnectedToGame += OnPlayerConnectedToGame;
		}

		protected override void OnFree()
		{
			base.OnFree();
			Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;
			IService_GameSparks.instance.onReceivedMessage -= OnReceivedMessage;
			IService_GameSparks.instance.onRTReady -= OnRTReady;
			IService_GameSparks.instance.onPlayerConnectedToGame -= OnPlayerConnectedToGame;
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
			if (model is ModelItem_Message_MatchFound)
			{
				_connecting = true;
				IService_GameSparks.instance.StartNewRTSession(IService_GameSparks.instance.SessionInfo);
			}
		}

		private void OnRTReady(bool ready)
		{
			if (ready) StartBattle();
		}

		private void OnPlayerConnectedToGame(int index)
		{
			StartBattle();
		}

		private void StartBattle()
		{
			if (!_connecting || !IService_GameSparks.instance.IsAllPlayersReady()) return;
			_connecting = false;
			IService_GameSparks.instance.isMultiplayerBattle = true;
			SceneManager.LoadScene("Gameplay");
		}

		private void Cancel()
		{
			if (_searching) IService_GameSparks.instance.CancelFindPlayers();
			if (_connecting) IService_GameSparks.instance.RTSession.Disconnect();
			_searching = _connecting = false;
		}
	}
}
