/*
 * Login panel exposing a confirm button, a header and nickname and email inputs, with no behaviour
 * of its own.
 */
using UnityEngine;
using MiroLor.BattleTime;
using GameSparks.Api.Messages;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace MiroLor.BlitzFramework
{
	public class ViewPanel_Login : View_Panel<ViewPanel_Login>
	{
		public UIButton buttonConfirm;
		public UILabel header;
		public UIInput inputNickname;
		public UIInput inputEmail;
	}
}
