/*
 * Drives startup and shutdown of the application's shared services. During Awake it loads the
 * version text, sets the preference keys and creates singleton services, model hosts, signallers
 * and commands, then attaches this object's callbacks to the services and initializes them. Start
 * begins a once-per-second reachability poll that dispatches a network-change signal on each
 * transition, and OnFree detaches the callbacks again. Each frame runs input handling, forces a
 * garbage collection every 30 frames and pushes buffered preferences to GameSparks 15 frames
 * later. Focus, pause and quit events save preferences and are re-broadcast through signallers,
 * while derived contexts extend behaviour through the virtual hooks.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// Non-generic base that declares Unity's Awake, Start and OnDestroy as protected virtual, so
	/// ContextView can override and seal them.
	/// </summary>
	public class IContextView : MonoBehaviour { protected virtual void Awake() { } protected virtual void Start() { } protected virtual void OnDestroy() { } }

	//Инициализация
	//*-----------------------------AWAKE---*--------START--*DESTROY	
	//Init------*--*Inst--Bind--Prep--*------*--*Init------*Free
	//--------GC.Collect*---------------*Loop*-------------*		
	//--------------------------INPUT--------*--------------*		


	public class ContextView<TCONTEXTVIEW> : IContextView where TCONTEXTVIEW : ContextView<TCONTEXTVIEW>
	{
		
		public static string Version { get; private set; }
		/// <summary>
		/// Last reachability state seen by CheckInternetStatus. It starts false, so the first poll
		/// that finds a network dispatches true, while an offline start dispatches nothing until
		/// the network appears.
		/// </summary>
		public static bool internetPossiblyAvailable;

		/// <summary>
		/// These statics live in a generic class, so each closed TCONTEXTVIEW type has its own
		/// copies, and they keep their values across re-creations of the context object. COUNT is
		/// the size of each heap-averaging window.
		/// </summary>
		protected static int COUNT = 50; // For debug
		protected static int counter = 0;
		protected static long heap1 = 0, heap2 = 0;
		private ShadowFPS fps;

		// Create
		//----------------------------------------

		protected sealed override void Awake()
		{
			// The order is fixed: OnInst creates the singletons that OnBind and OnPrep then use.
			// Because Awake is sealed, derived contexts cannot reorder these steps.
			OnInst();
			OnBind();
			OnPrep();
		}

		protected sealed override void Start()
		{
			OnInit();
		}

		protected sealed override void OnDestroy()
		{
			OnFree();
		}

		// Focus events
		//----------------------------------------

		void OnApplicationFocus(bool focusStatus)
		{
			// Preferences are saved only when focus is lost or the app pauses, and this happens
			// before listeners are told.
			if (!focusStatus) ShadowPrefs.Save();
			Signaller<Signaller_ApplicationFocus, bool>.instance.Dispatch(focusStatus);
		}

		void OnApplicationPause(bool pauseStatus)
		{
			if (pauseStatus) ShadowPrefs.Save();
			Signaller<Signaller_ApplicationPause, bool>.instance.Dispatch(pauseStatus);
		}

		void OnApplicationQuit()
		{
			ShadowPrefs.Save();
			Signaller<Signaller_ApplicationQuit>.instance.Dispatch();
		}

		// Common functions

		protected virtual void OnInst()
		{
			
			var versionFile = Resources.Load<TextAsset>("Version");
			if (versionFile!=null)
			{
				Version = versionFile.text;
			}
			else
			{
				Version = "0.0.0.0";
			}

			// The five preference keys are set before any service or model is created.
			ShadowPrefs.keys = new string[5] {
				"PREFS_KEY_PLACEHOLDER_1",
				"PREFS_KEY_PLACEHOLDER_2",
				"PREFS_KEY_PLACEHOLDER_3",
				"PREFS_KEY_PLACEHOLDER_4",
				"PREFS_KEY_PLACEHOLDER_5"};

			

			// Creates every singleton that OnPrep and the focus handlers later reach through
			// .instance, so this must run before them.
			IService_Unity.Instantiate();
			IService_GameSparks.Instantiate();
			IService_GameCenter.Instantiate();
			IService_GooglePlayGames.Instantiate();
			IService_AmazonGameCircle.Instantiate();
			IService_Fyber.Instantiate();
			IService_IronSource.Instantiate();
			IService_TrialPay.Instantiate();
			IService_Facebook.Instantiate();
			IService_Kongregate.Instantiate();
			IServiceAnalytics_Unity.Instantiate();
			IServiceLocalization_Local.Instantiate();

			ModelHost<ModelHost_Messages, ModelItem_Message>.Instantiate();
			ModelHost<ModelHost_Products, ModelItem_Product>.Instantiate();
			ModelHost<ModelHost_Awards, ModelItem_Award>.Instantiate();
			ModelHost_Options.Instantiate();

			Signaller<Signaller_ApplicationFocus, bool>.Instantiate();
			Signaller<Signaller_ApplicationPause, bool>.Instantiate();
			Signaller<Signaller_ApplicationQuit>.Instantiate();
			Signaller<Signaller_NetworkChange, bool>.Instantiate();

			Command<Command_ReceivedMessage>.Instantiate();
			Command<Command_LoadedAchievements>.Instantiate();
			Command<Command_InitializedProducts>.Instantiate();

		}

		protected virtual void OnBind() { }

		protected virtual void OnPrep()
		{
			Application.targetFrameRate = 30;
			fps = gameObject.GetComponent<ShadowFPS>();
			if (!fps) fps = gameObject.AddComponent<ShadowFPS>();

			// Heap size is measured after a forced full collection, once per OnPrep.
			Int64 heap0 = GC.GetTotalMemory(true);
			// Counter 0 is skipped. With COUNT 50, counters 1 to 50 add into heap1 and 51 to 100
			// add into heap2, and beyond 100 neither sum grows. The logged B and E are therefore
			// true averages only once each window is full, and D is their difference.
			if (counter > 0 && counter <= COUNT)
			{
				heap1 += heap0;
			}
			if (counter > COUNT && counter <= (COUNT * 2))
			{
				heap2 += heap0;
			}
			ShadowDebug.Log("Reload " + counter + " Heap " + heap0 + " Bytes");
			ShadowDebug.Log(string.Format("B = {0} E = {1} D = {2}", heap1 / COUNT, heap2 / COUNT, heap2 / COUNT - heap1 / COUNT));
			counter++;




			// Handlers are attached before the Initialize calls below, so any result raised during
			// initialization reaches this context.
			IService_Unity.instance.onInitialized += OnInitializedUnity;

			// Declare on Initialized callbakcs

			IService_GameSparks.instance.onInitialized += OnInitializedGameSparks;
			IService_Facebook.instance.onInitialized += OnInitializedFacebook;
			IService_Kongregate.instance.onInitialized += OnInitializedKongregate;
			IService_GameCenter.instance.onInitialized += OnInitializedGameCenter;
			IService_AmazonGameCircle.instance.onInitialized += OnInitializedAmazonGameCircle;
			IService_GooglePlayGames.instance.onInitialized += OnInitializedGooglePlayGames;

			// Declare on Authenticated callbacks

			IService_GameSparks.instance.onAuthenticated += OnAuthenticatedGameSparks;
			IService_GameSparks.instance.onSyncedPlayerPrefs += OnSyncedPlayerPrefsGameSparks;
			IService_GameSparks.instance.onRecvedPlayerPrefs += OnRecvedPlayerPrefsGameSparks;
			IService_Facebook.instance.onAuthenticated += OnAuthenticatedFacebook;
			IService_Kongregate.instance.onAuthenticated += OnAuthenticatedKongregate;
			IService_GameCenter.instance.onAuthenticated += OnAuthenticatedGameCenter;
			IService_AmazonGameCircle.instance.onAuthenticated += OnAuthenticatedAmazonGameCircle;
			IService_GooglePlayGames.instance.onAuthenticated += OnAuthenticatedGooglePlayGames;

			// Start every service once its callbacks are attached; a started service stays as it is.
			IService_Unity.instance.Initialize(ModelHost_Products.instance.valueCollection);
			IService_GameSparks.instance.Initialize();
			IService_Facebook.instance.Initialize();
			IService_Kongregate.instance.Initialize();
			IService_GameCenter.instance.Initialize();
			IService_GooglePlayGames.instance.Initialize();
			IService_AmazonGameCircle.instance.Initialize();
			IService_Fyber.instance.Initialize();
			IService_IronSource.instance.Initialize();
			IService_TrialPay.instance.Initialize();
		}

		protected virtual void OnInit()
		{
			// Starts the once-per-second reachability poll.
			StartCoroutine(CheckInternetStatus());
		}

		protected virtual void OnFree()
		{
			// detach on Initialized callbakcs

			IService_Unity.instance.onInitialized -= OnInitializedUnity;

			IService_GameSparks.instance.onInitialized -= OnInitializedGameSparks;
			IService_Facebook.instance.onInitialized -= OnInitializedFacebook;
			IService_Kongregate.instance.onInitialized -= OnInitializedKongregate;
			IService_GameCenter.instance.onInitialized -= OnInitializedGameCenter;
			IService_AmazonGameCircle.instance.onInitialized -= OnInitializedAmazonGameCircle;
			IService_GooglePlayGames.instance.onInitialized -= OnInitializedGooglePlayGames;

			// detach on Authenticated callbacks

			IService_GameSparks.instance.onAuthenticated -= OnAuthenticatedGameSparks;
			IService_GameSparks.instance.onSyncedPlayerPrefs -= OnSyncedPlayerPrefsGameSparks;
			IService_GameSparks.instance.onRecvedPlayerPrefs -= OnRecvedPlayerPrefsGameSparks;
			IService_Facebook.instance.onAuthenticated -= OnAuthenticatedFacebook;
			IService_Kongregate.instance.onAuthenticated -= OnAuthenticatedKongregate;
			IService_GameCenter.instance.onAuthenticated -= OnAuthenticatedGameCenter;
			IService_AmazonGameCircle.instance.onAuthenticated -= OnAuthenticatedAmazonGameCircle;
			IService_GooglePlayGames.instance.onAuthenticated -= OnAuthenticatedGooglePlayGames;

			StopCoroutine(CheckInternetStatus());
		}

		// Update

		protected virtual void UpdateInputTest()
		{
		}

		protected virtual void UpdateInput() { }

		protected virtual void Update()
		{
			UpdateInput();
			// Based on Time.frameCount, collection runs on frames 30, 60 and 90 and buffer sync on
			// frames 15, 45 and 75, so the two never share a frame. At the 30 fps target set in
			// OnPrep, each happens about once a second.
			if ((Time.frameCount % 30) == 0) System.GC.Collect();
			if ((Time.frameCount % 30) == 15)
				IService_GameSparks.instance.PlayerPrefsSync(
					ShadowPrefs.Field.maxValueBuffer,
					ShadowPrefs.Field.minValueBuffer,
					ShadowPrefs.Field.setValueBuffer, true);
		}

		// Connection

		public static IEnumerator CheckInternetStatus()
		{
			while (true)
			{
				// The wait comes first, so the first check happens one second after Start.
				yield return new WaitForSeconds(1);
				bool error = Application.internetReachability == NetworkReachability.NotReachable;
				// These calls happen only on a change of state, and each callee checks the flag
				// again, so NetworkChange is dispatched once per transition.
				if (error && internetPossiblyAvailable) InternetIsNotAvailable();
				if (!error && !internetPossiblyAvailable) InternetAvailable();
			}
		}

		static void InternetIsNotAvailable()
		{
			if (internetPossiblyAvailable)
			{
				internetPossiblyAvailable = false;
				Signaller<Signaller_NetworkChange, bool>.instance.Dispatch(false);
				ShadowDebug.Log("Common::InternetIsNotAvailable done");
			}
		}

		static void InternetAvailable()
		{
			if (!internetPossiblyAvailable)
			{
				internetPossiblyAvailable = true;
				Signaller<Signaller_NetworkChange, bool>.instance.Dispatch(true);
				ShadowDebug.Log("Common::InternetAvailable done");
			}
		}

		// GameSparks

		protected virtual void OnInitializedGameSparks(bool result, bool hasLogged)
		{
			// The base initialized and authenticated hooks with empty bodies do nothing. They are
			// protected virtual so a derived context can override them.
			if (result && !hasLogged)
			{
			}
		}

		protected virtual void OnAuthenticatedGameSparks(bool result)
		{
			if (result)
			{
				// On a successful login, pushes the list preferences and then reports each award
				// whose progress is above zero, using its GSID.
				IService_GameSparks.instance.PlayerPrefsSync(ShadowPrefs.Field.maxValueList, ShadowPrefs.Field.minValueList, ShadowPrefs.Field.setValueList, false);

				var valuesAwards = ModelHost_Awards.instance.valueCollection;

				foreach (var valueAwards in valuesAwards)
				{
					if (valueAwards.awardPercentCompleted > 0)
					{
						IService_GameSparks.instance.AchievementsReportProgress(
						valueAwards.GSID, valueAwards.awardPercentCompleted);
					}
				}
			}
		}

		protected virtual void OnSyncedPlayerPrefsGameSparks(Dictionary<string, object> prefs)
		{
			// Server preference dictionaries are applied through ShadowPrefs.Field: Sync for the
			// synced event and Recv for the received one.
			ShadowPrefs.Field.Sync(prefs);
		}

		protected virtual void OnRecvedPlayerPrefsGameSparks(Dictionary<string, object> prefs)
		{
			ShadowPrefs.Field.Recv(prefs);
		}

		// GameCenter

		protected virtual void OnInitializedGameCenter(bool result, bool hasLogged)
		{
			if (result && hasLogged)
			{
			}
		}

		protected virtual void OnAuthenticatedGameCenter(bool result)
		{
			if (result)
			{
				// Same reporting pattern as GameSparks, keyed by GCID. The Google Play and Amazon
				// handlers below use GYID and AMID.
				var valuesAwards = ModelHost_Awards.instance.valueCollection;

				foreach (var valueAwards in valuesAwards)
				{
					if (valueAwards.awardPercentCompleted > 0)
					{
						IService_GameCenter.instance.ReportProgress(
							valueAwards.GCID, valueAwards.awardPercentCompleted);
					}
				}
			}
		}
		// GooglePlayGames

		protected virtual void OnInitializedGooglePlayGames(bool result, bool hasLogged)
		{
			if (result && hasLogged)
			{
			}
		}

		protected virtual void OnAuthenticatedGooglePlayGames(bool result)
		{
			if (result)
			{
				var valuesAwards = ModelHost_Awards.instance.valueCollection;

				foreach (var valueAwards in valuesAwards)
				{
					if (valueAwards.awardPercentCompleted > 0)
					{
						IService_GooglePlayGames.instance.ReportProgress(
						valueAwards.GYID, valueAwards.awardPercentCompleted);
					}
				}
			}
		}

		// AmazonGameCircle

		protected virtual void OnInitializedAmazonGameCircle(bool result, bool hasLogged)
		{
			if (result && hasLogged)
			{
			}
		}

		protected virtual void OnAuthenticatedAmazonGameCircle(bool result)
		{
			if (result)
			{
				var valuesAwards = ModelHost_Awards.instance.valueCollection;

				foreach (var valueAwards in valuesAwards)
				{
					if (valueAwards.awardPercentCompleted > 0)
					{
						IService_AmazonGameCircle.instance.ReportProgress(
						valueAwards.AMID, valueAwards.awardPercentCompleted);
					}
				}
			}
		}

		// Facebook

		protected virtual void OnInitializedFacebook(bool result, bool hasLogged)
		{
			if (result && !hasLogged)
			{
			}
		}

		protected virtual void OnAuthenticatedFacebook(bool result)
		{
			if (result)
			{
			}
		}

		// Kongregate

		protected virtual void OnInitializedKongregate(bool result, bool hasLogged)
		{
			if (result && !hasLogged)
			{
			}
		}

		protected virtual void OnAuthenticatedKongregate(bool result)
		{
			if (result)
			{
			}
		}

		// Unity

		protected virtual void OnInitializedUnity(bool result)
		{
			if (result)
			{
			}
		}

		// LogHandler
		private void LogHandler(string message, string stacktrace, LogType type)
		{
			// Logs the stack of the current call rather than the stacktrace argument; message and
			// type are not used.
			StackTrace stackTrace = new StackTrace();
			ShadowDebug.Log(stackTrace.ToString());
		}
		
	}
}
