using UnityEngine.Purchasing;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// Fills each product model from the store once the store knows it, and counts what is bought.
	/// </summary>
	public class Command_InitializedProducts : Command<Command_InitializedProducts>
	{
		protected override void OnInstance()
		{
			base.OnInstance();
			IService_Unity.instance.onInitializedProducts += Execute;
			IService_Unity.instance.onPurchaseProduct += Execute;
		}

		public void Execute(Product product)
		{
			var model = ModelHost_Products.instance.GetItem(product.definition.id);
			if (model != null) model.InitializeProduct(product);
		}

		public void Execute(string id, bool success)
		{
			var model = ModelHost_Products.instance.GetItem(id);
			if (success && model != null) model.sidCounter.IncValue(1);
		}
	}
}
