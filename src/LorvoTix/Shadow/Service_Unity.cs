/*
 * Wraps Unity IAP behind IService_Unity. Initialize only fills a ConfigurationBuilder. A subclass
 * then starts UnityPurchasing, which calls back OnInitialized or OnInitializeFailed. Inherited
 * flags such as isConfigurated and isInitialized stop a second configuration and block Buy until
 * the store is ready. ProcessPurchase leaves every purchase Pending, so a subclass can confirm it
 * after validating it on its server. RestoreProducts rebuilds ownership from the account's virtual
 * goods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using GameSparks.Api.Requests;

namespace LorvoTix.Shadow
{
	public class Service_Unity : IService_Unity, IStoreListener
	{		
		/// <summary>
		/// Assigned only inside Initialize. Subclasses read it right after calling base.Initialize.
		/// </summary>
		protected ConfigurationBuilder _builder;
		/// <summary>
		/// Stays null until OnInitialized runs, which is why Buy checks isInitialized first.
		/// </summary>
		protected IStoreController _storeController;

		public Service_Unity() : base() { }

		public override void Initialize(Dictionary<string, ModelItem_Product>.ValueCollection products)
		{
			// Check the configurator
			if (!isConfigurated && !isConfigurationProcess)
			{
				ShadowDebug.Log("Service_Unity::Configurate");

				isConfigurationProcess = true;

				//Initialize
				_builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

				foreach (var product in products)
				{
					ShadowDebug.Log("Service_Unity::Initialize product:" + product.commonStoreID);

					// Enum.Parse needs product.type to be a ProductType name such as "Consumable",
					// and throws otherwise. One commonStoreID is registered for every listed
					// store.
					_builder.AddProduct(product.ID, (ProductType)Enum.Parse(typeof(ProductType), product.type), new IDs() {
						{ product.commonStoreID, AppleAppStore.Name },
						{ product.commonStoreID, GooglePlay.Name },
						{ product.commonStoreID, AmazonApps.Name },
						{ product.commonStoreID, MacAppStore.Name },
						{ product.commonStoreID, FacebookStore.Name }
						});
				}

				// Mark as completed
				isConfigurationProcess = false;
				isConfigurated = true;

				// Fires only on the first call that configures. Later calls return without raising
				// the event.
				onConfigurated.Invoke(isConfigurated);
			}
		}

		public override void Buy(ModelItem_Product product)
		{
			if (isInitialized && (product != null))
			{
				// Before initialization, or with a null product, the call does nothing and raises
				// no failure callback.
				_storeController.InitiatePurchase(_storeController.products.WithID(product.ID));
			}
		}

		public override void RestoreProducts()
		{
			ShadowDebug.Log("Service_Unity::RestoreProducts");

			new AccountDetailsRequest()
				.Send(( response ) =>
				{
					ShadowDebug.Log("Service_Unity::RestoreProducts JSONString" + response.JSONString);

					if(response.HasErrors)
					{
						return;
					}

					foreach ( KeyValuePair<string, object> item in response.VirtualGoods.BaseData )
					{
						string ID = item.Key;
						// Each value arrives boxed as a double, so it is unboxed to double before
						// truncating to int. For example, 3.0 gives three callbacks for that ID.
						int amount = (int)(double)item.Value;

						for(int i=0;i< amount;i++)
						{
							onPurchaseProduct.Invoke(ID, true);
						}
					}
				});
		}

		public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			ShadowDebug.Log("Service_Unity::ProcessPurchase product:" + e.purchasedProduct.definition.id );
			ShadowDebug.Log("Service_Unity::ProcessPurchase receipt:" + e.purchasedProduct.receipt);

			// Pending keeps the store transaction open until ConfirmPendingPurchase is called.
			// This base class never calls it.
			return PurchaseProcessingResult.Pending;
		}

		public virtual void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			ShadowDebug.Log("Service_Unity::OnPurchaseFailed product:" + product.definition.id + " reason:" + reason.ToString());

			switch(reason)
			{
				case PurchaseFailureReason.PaymentDeclined: break;
				case PurchaseFailureReason.PurchasingUnavailable: break;
				case PurchaseFailureReason.ProductUnavailable: break;
				case PurchaseFailureReason.SignatureInvalid: break;
				case PurchaseFailureReason.DuplicateTransaction: break;
				case PurchaseFailureReason.Unknown: break;
				case PurchaseFailureReason.UserCancelled: break;
				case PurchaseFailureReason.ExistingPurchasePending: break;
			}
		}

		public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			ShadowDebug.Log("Service_Unity::OnInitialized");

			_storeController = controller;

			foreach (var product in _storeController.products.all)
			{
				if (product.availableToPurchase)
				{
					ShadowDebug.Log("Service_Unity::OnInitialized product:" + string.Join("/",
						new string[]{
							product.metadata.localizedTitle, 
							product.metadata.localizedDescription, 
							product.metadata.isoCurrencyCode, 
							product.metadata.localizedPrice.ToString(), 
							product.metadata.localizedPriceString }
						));
				}
			}

			// Unlike the log loop above, this loop notifies for every product, including ones not
			// available to purchase.
			foreach (var product in controller.products.all)
			{
				onInitializedProducts.Invoke(product);
				onLocalizeProducts.Invoke(product.definition.id, product.metadata.localizedTitle, product.metadata.localizedDescription);
			}


			// Mark as complete
			isInitializationProcess = false;
			isInitialized = true;

			onInitialized.Invoke(isInitialized);	
		}

		public virtual void OnInitializeFailed(InitializationFailureReason error)
		{
			ShadowDebug.Log("Service_Unity::OnInitializeFailed");

			// Clearing both flags lets a later Initialize pass the subclass guard and start
			// UnityPurchasing again.
			isInitializationProcess = false;
			isInitialized = false;

			onInitialized.Invoke(isInitialized);	
		}
	}
}
