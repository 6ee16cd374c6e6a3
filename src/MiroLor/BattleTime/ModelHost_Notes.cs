/*
 * Host for note items; it adds no members to the generic ModelHost base.
 */
namespace MiroLor.BattleTime
{
	public class ModelHost_Notes : ModelHost<ModelHost_Notes, ModelItem_Note>
	{
	}
}
