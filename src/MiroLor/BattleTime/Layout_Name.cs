/*
 * Names the screens that the layout switch dispatches; each mediator compares the dispatched name
 * with its own screen and hides otherwise.
 */
namespace MiroLor.BattleTime
{
	/// <summary>
	/// The PixelArt edition's layouts; Undefine, the default, means none.
	/// </summary>
	public enum Layout_Name
	{
		/// <summary>
		/// Zero, so an unset field of this type reads as no layout.
		/// </summary>
		Undefine = 0,
		Campaign_Authors,
		Campaign_Awards,
		Campaign_Heroes,
		Campaign_Map,
		Campaign_Products,
		Common_Challenges,
		Common_FacebookFriends,
		Common_LeaderboardCampaignRank,
		Common_LeaderboardMissionRank,
		Common_Messages,
		Common_Notes,
		Common_Options,
		Common_Profile,
		Common_Slots,
		Gameplay_Defeat,
		Gameplay_Field,
		Gameplay_Navigator,
		Gameplay_Start,
		Gameplay_Tutorial,
		Gameplay_Victory,
		Multiplayer_FindPlayers,
		Multiplayer_Navigator,
		Multiplayer_SelectBattle
	}
}
