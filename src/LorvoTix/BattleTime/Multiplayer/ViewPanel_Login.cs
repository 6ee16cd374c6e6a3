/*
 * Holds a login form's confirm button, header label, and nickname and email inputs.
 */
using LorvoTix.Shadow;

namespace LorvoTix.BattleTime.Multiplayer
{
	public class ViewPanel_Login : View_Panel<ViewPanel_Login>
	{
		public UIButton buttonConfirm;
		public UILabel header;
		public UIInput inputNickname;
		public UIInput inputEmail;
	}
}
