/*
 * Battle-selection panel pairing a button and a label for each of the one-versus-one,
 * one-versus-two and one-versus-three modes.
 */
using UnityEngine;
using MiroLor.BattleTime;
using GameSparks.RT;

namespace MiroLor.BlitzFramework
{
	public class ViewPanel_SelectBattle : View_Panel<ViewPanel_SelectBattle>
	{
		public UIButton buttonBattleOneVSOne;
		public UIButton buttonBattleOneVSTwo;
		public UIButton buttonBattleOneVSThree;

		public UILabel labelBattleOneVSOne;
		public UILabel labelBattleOneVSTwo;
		public UILabel labelBattleOneVSThree;
	}
}
