/*
 * Numbers six army and building boosts from 0, and Count equals six.
 */
namespace MiroLor.Blitz
{
	public enum Enum_Boosts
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
