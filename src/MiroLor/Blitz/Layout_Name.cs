/*
 * Names seventeen layouts numbered 0 to 16, and the trailing comma adds no member.
 */
namespace MiroLor.Blitz
{
	public enum Layout_Name
	{
        Authentication = 0,
		Splash,
		Briefing,
		Defeat,
		Gameplay,
		Help,
		Tutorial,
		Victory,
		Account,
		Awards,
		Missions,
		Notes,
		Options,
		Products,
		Stats,
		Slots,
		DialogBox,
	}
}
