/*
 * Describes a store product. FromJSON reads its type and icon, builds a store ID and registers a
 * persisted purchase counter. InitializeProduct later copies the localized title and price from a
 * Unity IAP Product and fires onInitialized. The counter and type together decide purchased.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace LorvoTix.Shadow
{
	public class ModelItem_Product: ModelItem<ModelItem_Product>
	{
		public enum Prefs
		{
			Counter
		};
		public ShadowPrefs.FieldInt sidCounter;
		public System.Action onInitialized = () => {};

		public ModelItem_Product() {}

		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON (jo);

			type							= jo["Type"].str;
			// name is read here after base.FromJSON. For example, name "Coins100" gives the app
			// identifier plus ".coins100".
			commonStoreID 					= Application.identifier + "." + name.ToLower();
			spriteIconName 					= jo["Icon"].str;
			// Prefs.Counter becomes the text "Counter", so name "Coins100" registers the key
			// "Product_Coins100.Counter" with default 0.
			sidCounter						= ShadowPrefs.FieldInt.Register("Product_" + name + "." + Prefs.Counter, 0, ShadowPrefs.Field.ChangeType.Max);
		}

		private string 				_headerText;
		private string 				_descriptionText;

		public string commonStoreID
		{
			get;
			protected set;
		}
		
		public string type
		{
			get;
			protected set;
		}
		
		public string spriteIconName
		{
			get;
			protected set;
		}
		
		public bool purchased
		{
			// Only a "NonConsumable" product with a counter above zero counts as purchased.
			// Consumables never do.
			get { return ((sidCounter.value > 0) && (type == "NonConsumable")); }
		}

		public string headerText
		{
			get { return _headerText; }
			set { _headerText = value; }
		}
		
		public string descriptionText
		{
			get { return _descriptionText; }
			set { _descriptionText = value; }
		}

		public void InitializeProduct(Product product)
		{
			headerText = product.metadata.localizedTitle;
			// The price line follows a newline, giving for example "Extra lives\n0.99 USD".
			descriptionText = product.metadata.localizedDescription + "\n" + product.metadata.localizedPrice + " " + product.metadata.isoCurrencyCode;
			
			onInitialized();
		}
	}
}
