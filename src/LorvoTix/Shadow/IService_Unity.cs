/*
 * Abstract in-app purchase service built on Unity Purchasing, kept as a singleton whose getter
 * creates a Service_UnityGooglePlay on first access. Setup is tracked in two stages, configuration
 * and initialization, each with its own pair of flags and its own callback. Initialize takes a
 * live ValueCollection of product models, so later additions to that dictionary show up in it. Buy
 * and RestoreProducts return void.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;


namespace LorvoTix.Shadow {

	public abstract class IService_Unity
	{
		//---------------------------------------
		// STATIC
		//---------------------------------------
		private static IService_Unity _instance;
		//---------------------------------------
		// FIELDS
		//---------------------------------------
		public System.Action<bool> onConfigurated = a => { };
		public System.Action<bool> onInitialized = a => { };
		/// <summary>
		/// Default empty lambdas let subclasses raise these with no subscriber attached; the
		/// parameter meanings are set where subclasses invoke them.
		/// </summary>
		public System.Action<string, bool> onPurchaseProduct = (a,b) => { };
		public System.Action<int,int> onPurchaseProcessingComplete = (a,b) => { };
		/// <summary>
		/// Carries a Product from UnityEngine.Purchasing rather than this game's ModelItem_Product.
		/// </summary>
		public System.Action<Product> onInitializedProducts = a => { };
		public System.Action<string, string, string> onLocalizeProducts = (a,b,c) => { };

		//---------------------------------------
		// WORK VARIABLES
		//---------------------------------------
		public bool isConfigurated { get; protected set; }
		public bool isConfigurationProcess { get; protected set; }
		//---------------------------------------
		public bool isInitialized { get; protected set; }
		public bool isInitializationProcess { get; protected set; }
		//---------------------------------------
		// ABSTRACT
		//---------------------------------------
		public abstract void Initialize(Dictionary<string,ModelItem_Product>.ValueCollection products);

		public abstract void Buy(ModelItem_Product product);
		public abstract void RestoreProducts();
		//---------------------------------------
		// NON-ABSTRACT
		//---------------------------------------
		protected IService_Unity()
		{
			// All four flags start false here; only subclasses can change them.
			isConfigurated = false;
			isConfigurationProcess = false;
			//---
			isInitialized = false;
			isInitializationProcess = false;
			//---------------------------------------
			ShadowDebug.Log("IIService_Unity::Instantiate");
		}
		//---------------------------------------
		public static IService_Unity Instantiate()
		{
			return instance;
		}
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------
		public static IService_Unity instance
		{
			get
			{
				if (_instance == null) {
					_instance = new Service_UnityGooglePlay();
				}
				return _instance;
			}
		}
	}
}
