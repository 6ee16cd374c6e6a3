/*
 * Numbers six skills from 0 in the same order as Enum_Boosts, and Count equals six.
 */
namespace MiroLor.Blitz
{
	public enum Enum_Skills
	{
		ArmyArmor = 0,
		ArmyPower,
		ArmySpeed,
		BuildingArmor,
		BuildingPower,
		BuildingSpeed,
		Count
	}
}
