/*
 * Loads the awards and routes each counter increment to the award whose ID equals the counter's
 * enum name; an increment for a counter with no award does nothing.
 */
namespace LorvoTix.Shadow
{
	/// <summary>
	/// The awards, from Resources "HostsJSON/ModelHost_Awards".
	/// </summary>
	public class ModelHost_Awards : ModelHost<ModelHost_Awards, ModelItem_Award>
	{
		public ModelHost_Awards()
		{
			ModelItem_Award.AwardStatusPassed = IServiceLocalization_Local.instance.Get("AwardStatus_Passed");
		}

		public void IncCounter(ModelItem_Award.Counters counter, int value = 1)
		{
			var award = GetItem(counter.ToString());
			if (award != null) award.IncCounter(value);
		}
	}
}
