using System.Collections.Generic;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// The store's products, from Resources "HostsJSON/ModelHost_Products".
	/// </summary>
	public class ModelHost_Products : ModelHost<ModelHost_Products, ModelItem_Product>
	{
		public Dictionary<string, ModelItem_Product>.ValueCollection collection
		{
			get { return valueCollection; }
		}

		/// <summary>
		/// The store's own title and description of a product.
		/// </summary>
		public void SetProductLocal(string id, string header, string description)
		{
			var product = GetItem(id);
			if (product == null) return;
			product.headerText = header;
			product.descriptionText = description;
			product.onInitialized();
		}
	}
}
