/*
 * Drives the battle-mode picker. Each of its three buttons stores a mode on IService_GameSparks
 * and switches to the player search layout, while the optional lock widget returns to the
 * navigator. It shows its view only while Multiplayer_SelectBattle is the current layout and hides
 * it on any other switch.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using UnityEngine;

namespace LorvoTix.BattleTime.Multiplayer
{
	public class MediatorPanel_SelectBattle: Mediator_Panel<ViewPanel_SelectBattle> {

		public MediatorPanel_SelectBattle(){}

		protected override void OnPrep () 
		{
			base.OnPrep();

			Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;

			SetDelegate(view.buttonBattleOneVSOne, "OnClickButtonBattleOneVSOne");
			SetDelegate(view.buttonBattleOneVSTwo, "OnClickButtonBattleOneVSTwo");
			SetDelegate(view.buttonBattleOneVSThree, "OnClickButtonBattleOneVSThree");

			// Label texts come from localization keys and are set once per OnPrep.
			view.labelBattleOneVSOne.text = IServiceLocalization_Local.instance.Get("SelectBattleViewPanel_BattleOneVSOne");
			view.labelBattleOneVSTwo.text = IServiceLocalization_Local.instance.Get("SelectBattleViewPanel_BattleOneVSTwo");
			view.labelBattleOneVSThree.text = IServiceLocalization_Local.instance.Get("SelectBattleViewPanel_BattleOneVSThree");

			// Unity's object check treats a missing or destroyed widget as false, so the lock hook
			// is optional; OnFree repeats the check when removing it.
			if (view.widgetLock)
			{
				UIEventListener.Get(view.widgetLock).onClick += OnClickLock;
			}
		}
		
		protected override void OnFree () 
		{

			base.OnFree();	

			Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;			

			DelDelegate(view.buttonBattleOneVSOne);
			DelDelegate(view.buttonBattleOneVSTwo);
			DelDelegate(view.buttonBattleOneVSThree);
			
			if (view.widgetLock)
			{
				UIEventListener.Get(view.widgetLock).onClick -= OnClickLock;
			}
		}

		private void OnClickLock (GameObject go)
		{
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Multiplayer_Navigator);
		}

		private void OnClickButtonBattleOneVSOne ()
		{
			// The mode is stored before the layout switch; the three handlers differ only in this
			// value.
			IService_GameSparks.instance.battleType = IService_GameSparks.MultiplayerBattleType.OneVsOne;
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Multiplayer_FindPlayers);
		}
		
		private void OnClickButtonBattleOneVSTwo ()
		{
			IService_GameSparks.instance.battleType = IService_GameSparks.MultiplayerBattleType.OneVsTwo;
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Multiplayer_FindPlayers);
		}
		
		private void OnClickButtonBattleOneVSThree ()
		{
			IService_GameSparks.instance.battleType = IService_GameSparks.MultiplayerBattleType.OneVsThree;
			Command<Command_SwitchLayout>.instance.Show(Layout_Name.Multiplayer_FindPlayers);
		}
		
		private void OnSwitchLayout (Layout_Name layout)
		{
			if(layout == Layout_Name.Multiplayer_SelectBattle) 
			{
				view.Show();
			}
			else
			{
				view.Hide ();
			}
		}
	}
}
