/*
 * Host for tutorial items; it adds no members to the generic ModelHost base.
 */
namespace MiroLor.BattleTime
{
	public class ModelHost_Tutorials : ModelHost<ModelHost_Tutorials, ModelItem_Tutorial>
	{
	}
}
