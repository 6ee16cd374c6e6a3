/*
 * Adds Google Play handling to Service_Unity. Initialize sets the public key on the shared builder
 * and starts UnityPurchasing unless a start is already done or running. ProcessPurchase parses the
 * receipt and sends its signature and signed data for server validation. Granted items are
 * reported through onPurchaseProduct, and the pending purchase is confirmed inside the response
 * callback. PurchaseArgs models the receipt's nested JSON.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace LorvoTix.Shadow
{
	public class Service_UnityGooglePlay : Service_Unity
	{
		public Service_UnityGooglePlay() : base() {}

		public override void Initialize(Dictionary<string, ModelItem_Product>.ValueCollection products)
		{
			base.Initialize (products);

			//Configure GooglePlay
			_builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

			// Check the initialization
			if (!isInitialized && !isInitializationProcess)
			{
				ShadowDebug.Log ("Service_UnityGooglePlay::Initialize");

				isInitializationProcess = true;

				//Initialize the Purchaser
				UnityPurchasing.Initialize(this, _builder);
			}
		}

		public override PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			var purchaseArgs = PurchaseArgs.CreateFromJSON(e.purchasedProduct.receipt);

			// Validate the product
			new GameSparks.Api.Requests.GooglePlayBuyGoodsRequest ()
				.SetUniqueTransactionByPlayer (false)
				.SetSignature (purchaseArgs.receipt.signature)
				.SetSignedData (purchaseArgs.receipt.json)
				.SetDurable (true)
				.Send( ( response ) =>
				{
					ShadowDebug.Log ("Service_UnityGooglePlay::GooglePlayBuyGoods response:" + response.JSONString);

					if (!response.HasErrors && onPurchaseProduct != null)
					{
						var bitems = response.BoughtItems;

						foreach (var bitem in bitems)
						{
							onPurchaseProduct.Invoke(bitem.ShortCode, true);
						}
					}

					// Runs whether or not the response had errors, so the transaction is closed
					// either way.
					_storeController.ConfirmPendingPurchase(e.purchasedProduct);
				});

			// Returns Pending at once, before the validation response arrives.
			return base.ProcessPurchase(e);
		}

		#region Структура для выполнения покупки

		public class PurchaseArgs
		{
			public string Store;
			public string TransactionID;
			public string Payload;

			public Receipt receipt;

			public class Receipt
			{
				public string json;
				public string signature;
			}

			public PurchaseArgs() {}

			public static PurchaseArgs CreateFromJSON(string jsonString)
			{
				var json = JsonUtility.FromJson<PurchaseArgs>(jsonString);
				// Payload is itself a JSON string. The outer parse yields Payload, and a second
				// parse fills the json and signature fields.
				json.receipt = JsonUtility.FromJson<Receipt>(json.Payload);

				return json;
			}
		}

		#endregion
	}
}
