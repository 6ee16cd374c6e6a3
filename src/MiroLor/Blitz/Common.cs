/*
 * Serves as the game's static hub. Binding fills the read-only service, model, command and signal
 * properties from their lazily created singletons and hooks the GameSparks availability and
 * authentication callbacks. Connectivity is tracked by the CheckInternetStatus coroutine, and by
 * UpdateInternetStatus while a ping is pending. Both feed two guarded helpers that dispatch
 * internetStatus only when the shared internetPossiblyAvailable flag flips. When GameSparks
 * becomes available with no user id, device authentication runs and picks PutSync, UniSync or
 * GetSync from the server's syncWait value. GameSparks authentication then initializes the store
 * with the product list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System;
using MiroLor.BattleTime;


namespace MiroLor.Blitz
{
	public static class Common
	{
		public enum Version : int
		{
			V000 = 0,
			V100,
			V110,
		}

		public enum Scenes : int
		{
			Main = 0,
			Menu,
			Game,
		}

		public enum Prefs : int
		{
			Version = 0,
		}

		public static string version { get; private set; }
		public static string skin { get { return "LowPoly"; } }
		public static IServiceStore Store { get; private set; }
		public static IServiceSocial Social { get; private set; }
		public static Service_Server Server { get; private set; }
		public static IServiceAnalytics Analytics { get; private set; }
		public static IServiceLocalization Localization { get; private set; }
		public static Model_Player Player { get; private set; }
		public static Model_Options Options { get; private set; }
		public static Model_Wallet Wallet { get; private set; }
		public static ModelHost_Products Products { get; private set; }
		public static ModelHost_Awards Awards { get; private set; }
		public static ModelHost_Dialogs Dialogs { get; private set; }
		public static ModelHost_Heroes Heroes { get; private set; }
		public static ModelHost_Notes Notes { get; private set; }
		public static ModelHost_Missions Missions { get; private set; }
		public static ModelHost_Tutorials Tutorials { get; private set; }
		public static Command_AddCash AddCash { get; private set; }
		public static Command_LocalizeProducts LocalizeProducts { get; private set; }
		public static Signal_ShowTutorial ShowTutorial { get; private set; }
		public static Signal_StartContext StartContext { get; private set; }
		public static Signal_SwitchLayout SwitchLayout { get; private set; }
		public static Signal_ShowDialog ShowDialog { get; private set; }
		
		private static Ping ping;
		/// <summary>
		/// pingStartTime is the Time.time at which waiting for the ping began; UpdateInternetStatus
		/// compares the elapsed time against waitingTime.
		/// </summary>
		private static float pingStartTime;
		/// <summary>
		/// Last known connectivity state, shared by both checks. It starts false, so the first
		/// reachable poll fires internetStatus(true).
		/// </summary>
		public static bool internetPossiblyAvailable = false;
		private static string pingAddress = "8.8.8.8";
		/// <summary>
		/// Seconds an unfinished ping may run before UpdateInternetStatus treats the internet as
		/// unavailable.
		/// </summary>
		private static float waitingTime = 2.0f;

		public static Signal<int> levelWasLoaded = new Signal<int>();
		public static Signal<bool> applicationFocus = new Signal<bool>();
		public static Signal<bool> applicationPause = new Signal<bool>();
		/// <summary>
		/// Carries the new connectivity state and fires only on a transition, never on a repeat of
		/// the same state.
		/// </summary>
		public static Signal<bool> internetStatus = new Signal<bool>();
		public static Signal applicationQuit = new Signal();
			
        /// <summary>
        /// Meant to be polled repeatedly and does nothing while ping is null. With waitingTime 2
        /// and pingStartTime 10, an unfinished ping at Time.time 11.5 keeps waiting and at 12.1
        /// counts as a failure; a finished ping counts as success at any time. After success or
        /// timeout the ping is cleared, so later calls do nothing.
        /// </summary>
        public static void UpdateInternetStatus()
        {
            if (ping != null)
            {
                // stopCheck stays true for both final outcomes and is cleared only while the ping
                // is still within its time budget.
                bool stopCheck = true;

                if (ping.isDone)
                {
                    InternetAvailable();
                }
                else if (Time.time - pingStartTime < waitingTime)
                {
                    stopCheck = false;
                }
                else
                {
                    InternetIsNotAvailable();
                }
                if (stopCheck)
                {
                    ping = null;
                }
            }
        }

        /// <summary>
        /// Endless coroutine that maps Application.internetReachability to a boolean once a second.
        /// Carrier data and local network both count as possibly online, and anything else counts
        /// as offline. Reachability only shows that a route exists, hence the "possibly".
        /// </summary>
        public static IEnumerator CheckInternetStatus()
		{
			while (true)
			{
				// The wait comes first, so the first check happens one second after the coroutine
				// starts.
				yield return new WaitForSeconds(1);
				
				bool internetPossiblyAvailableNow;
				
				switch (Application.internetReachability)
				{
					case NetworkReachability.ReachableViaCarrierDataNetwork:
						internetPossiblyAvailableNow = true;
						break;
					case NetworkReachability.ReachableViaLocalAreaNetwork:
						internetPossiblyAvailableNow = true;
						break;
					default:
						internetPossiblyAvailableNow = false;
						break;
				}
				
				// Only a change of state calls a helper, so polls that find the same reachability
				// dispatch nothing.
				if (internetPossiblyAvailableNow == false && 
				    internetPossiblyAvailable == true)
				{
                    InternetIsNotAvailable();
				}
				
				if (internetPossiblyAvailableNow == true && 
				    internetPossiblyAvailable == false)
				{
                    InternetAvailable();
				}
			}
		}

        /// <summary>
        /// Guarded so that repeated calls, from either the ping check or the coroutine, dispatch
        /// internetStatus(false) only once per transition.
        /// </summary>
        private static void InternetIsNotAvailable()
        {
            if (internetPossiblyAvailable == true)
            {
                internetPossiblyAvailable = false;
                Common.internetStatus.Dispatch(false);
				ShadowDebug.Log("Common::InternetIsNotAvailable done");
            }
        }

        /// <summary>
        /// Mirror of InternetIsNotAvailable: dispatches true only when the flag was false.
        /// </summary>
        private static void InternetAvailable()
        {
            if (internetPossiblyAvailable == false)
            {
                internetPossiblyAvailable = true;
                Common.internetStatus.Dispatch(true);
				ShadowDebug.Log("Common::InternetAvailable done");
            }
        }

		/// <summary>
		/// Must run once before other code reads Common's properties. Each instance getter builds
		/// its singleton on first access, so the order of the assignments here is also the order of
		/// construction. Localization is assigned before Awards because the awards constructor
		/// reads Common.Localization.
		/// </summary>
		public static void Binding()
		{
			TextAsset ta = Resources.Load<TextAsset>("Version");
			if (ta != null)
			{
				version = ta.text;
			}
			else
			{
				version = "0.0.0.0";
			}

            // Five fixed keys are handed to Util_PlayerPrefsMD5 before any model singleton below
            // is constructed.
            Util_PlayerPrefsMD5.keys = new string[5];
            Util_PlayerPrefsMD5.keys[0] = "KEY_PLACEHOLDER_0";
            Util_PlayerPrefsMD5.keys[1] = "KEY_PLACEHOLDER_1";
            Util_PlayerPrefsMD5.keys[2] = "KEY_PLACEHOLDER_2";
            Util_PlayerPrefsMD5.keys[3] = "KEY_PLACEHOLDER_3";
            Util_PlayerPrefsMD5.keys[4] = "KEY_PLACEHOLDER_4";

            // Registers the handlers GameSparks calls when its availability changes and when a
            // user authenticates; the flow continues in GameSparksAvailable.
            GameSparks.Core.GS.GameSparksAvailable = GameSparksAvailable;
            GameSparks.Core.GS.GameSparksAuthenticated = GameSparksAuthenticated;

			Store = ServiceStore<ServiceStore_Google>.instance;
			Server = Service_Server.instance;

			Analytics = ServiceAnalytics_Unity.instance;
			Localization = ServiceLocalization_Local.instance;
			Player = Model_Player.instance;
			Options = Model_Options.instance;
			Wallet = Model_Wallet.instance;
			Products = ModelHost_Products.instance;
			Awards = ModelHost_Awards.instance;
			Dialogs = ModelHost_Dialogs.instance;
			Heroes = ModelHost_Heroes.instance;
			Notes = ModelHost_Notes.instance;
			Missions = ModelHost_Missions.instance;
			Tutorials = ModelHost_Tutorials.instance;

			AddCash = Command_AddCash.instance;
			LocalizeProducts = Command_LocalizeProducts.instance;

			ShowTutorial = Signal_ShowTutorial.instance;
			SwitchLayout = Signal_SwitchLayout.instance;
			ShowDialog = Signal_ShowDialog.instance;
		}

        /// <summary>
        /// Logs only the outcome of a device authentication; unlike AuthenticationDevice, it starts
        /// no sync.
        /// </summary>
        private static void DeviceAuthentication()
        {
            new GameSparks.Api.Requests.DeviceAuthenticationRequest().Send(AR =>
            {
                if (AR.HasErrors)
                {
                    ShadowDebug.Log("DeviceAuthenticationRequest: Didnt Work");
                }
                else
                {
                    ShadowDebug.Log("DeviceAuthenticationRequest: Worked");
                }
            });
        }

        /// <summary>
        /// Authenticates by user name and password, and on success passes the returned user id to
        /// SendMail before logging.
        /// </summary>
        private static void Authentication(string password, string userName)
        {
            new GameSparks.Api.Requests.AuthenticationRequest().SetPassword(password).SetUserName(userName).Send((AR) =>
            {
                if (AR.HasErrors)
                {
                    ShadowDebug.Log("Authentication: Didnt Work");
                }
                else
                {
                    SendMail("player@mail.example", AR.UserId);
                    ShadowDebug.Log("Authentication: Worked");
                }
            });
        }

        private static void Registration(string displayName, string password, string userName)
        {
            new GameSparks.Api.Requests.RegistrationRequest().SetDisplayName(displayName).SetPassword(password).SetUserName(userName).Send((AR) =>
            {
                if (AR.HasErrors)
                {
                    ShadowDebug.Log("Registration: Didnt Work");
                }
                else
                {
                    ShadowDebug.Log("Registration: Worked");
                }
            });
        }

        /// <summary>
        /// Same sync decision as AuthenticationDevice, but it uses fixed credentials and logs once
        /// after the choice.
        /// </summary>
        private static void AuthenticationDebug()
        {
            new GameSparks.Api.Requests.AuthenticationRequest().SetPassword("DEBUG_PASSWORD").SetUserName("debug_user").Send((AR) =>
            {
                if (AR.HasErrors)
                {
                    ShadowDebug.Log("Authentication: Didnt Work");
                }
                else
                {
                    Common.Server.syncDone.value = 1;
                    bool? newPlayer = AR.NewPlayer;

                    if (newPlayer == true)
                    {
                        if (Common.Server.syncWait.value == 1)
                        {
                            Common.Server.PutSync();
                        }
                    }
                    else
                    {
                        if (Common.Server.syncWait.value == 1)
                        {
                            Common.Server.UniSync();
                        }
                        else
                        {
                            Common.Server.GetSync();
                        }
                    }

                    Common.Server.syncWait.value = 0;
                    ShadowDebug.Log("Authentication: Worked; Sync: " + ServerIData.onGetSyncCounter);
                }
            });
        }

        /// <summary>
        /// Authenticates by device and, on success, reconciles local and server data. syncDone is
        /// set to 1 first. A new player with syncWait 1 calls PutSync. An existing player with
        /// syncWait 1 calls UniSync, and one with syncWait 0 calls GetSync. A new player with
        /// syncWait 0 starts no sync. syncWait is then cleared, so a pending sync request is
        /// consumed once. On error nothing changes.
        /// </summary>
        private static void AuthenticationDevice()
        {
            new GameSparks.Api.Requests.DeviceAuthenticationRequest().Send((AR) =>
            {
                if (AR.HasErrors)
                {
                    ShadowDebug.Log("DeviceAuthenticationRequest: Didnt Work");
                }
                else
                {
                    Common.Server.syncDone.value = 1;
                    // NewPlayer is nullable; a null value is not equal to true, so it takes the
                    // existing-player branch.
                    bool? newPlayer = AR.NewPlayer;

                    if (newPlayer == true)
                    {
                        if (Common.Server.syncWait.value == 1)
                        {
                            Common.Server.PutSync();
                            ShadowDebug.Log("Authentication: Worked; PutSync: " + ServerIData.onGetSyncCounter);
                        }
                    }
                    else
                    {
                        if (Common.Server.syncWait.value == 1)
                        {
                            Common.Server.UniSync();
                            ShadowDebug.Log("Authentication: Worked; UniSync: " + ServerIData.onGetSyncCounter);
                        }
                        else
                        {
                            Common.Server.GetSync();
                            ShadowDebug.Log("Authentication: Worked; GetSync: " + ServerIData.onGetSyncCounter);
                        }
                    }

                    Common.Server.syncWait.value = 0;
                }
            });
        }

		/// <summary>
		/// Starts the Facebook chain: initialization calls InitCallback, which requests login,
		/// which then calls AuthCallback. If the SDK is already initialized, only the app
		/// activation event is sent and no login is attempted.
		/// </summary>
		private static void AuthenticationFacebook()
		{
			// FB init
			if (!Facebook.Unity.FB.IsInitialized)
			{
				Facebook.Unity.FB.Init(InitCallback, OnHideUnity);

			}
			else
			{
				// Already initialized, signal an app activation App Event
				Facebook.Unity.FB.ActivateApp();
			}
		}

		private static void InitCallback()
		{
			if (Facebook.Unity.FB.IsInitialized)
			{
				Facebook.Unity.FB.ActivateApp();

				// All three read permissions are requested in a single login prompt.
				List<string> permissions = new List<string>() { "public_profile", "email", "user_friends" };

				Facebook.Unity.FB.LogInWithReadPermissions(permissions, AuthCallback);
			}
			else
			{
				ShadowDebug.Log("Failed to Initialize the Facebook SDK");
			}
		}

		/// <summary>
		/// Facebook calls this when its UI hides or shows the game. timeScale 0 freezes time-scaled
		/// updates while the overlay covers the game, and 1 resumes them.
		/// </summary>
		private static void OnHideUnity(bool isGameShown)
		{
			if (!isGameShown)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}

		/// <summary>
		/// After a successful Facebook login, logs the user id and granted permissions and passes
		/// the access token to GameSparks through FacebookConnectRequest; the GameSparks result is
		/// only logged. A cancelled or failed login leaves FB.IsLoggedIn false and ends with a log
		/// line.
		/// </summary>
		private static void AuthCallback(Facebook.Unity.ILoginResult result)
		{
			if (Facebook.Unity.FB.IsLoggedIn)
			{
				var accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;

				ShadowDebug.Log(accessToken.UserId);

				foreach (string perm in accessToken.Permissions)
				{
					ShadowDebug.Log(perm);
				}

				if (Facebook.Unity.FB.IsLoggedIn)
				{
					new GameSparks.Api.Requests.FacebookConnectRequest()
					.SetAccessToken(accessToken.TokenString)
					.Send((response) =>
						{
							if (response.HasErrors)
							{
								ShadowDebug.Log("Something failed when connecting with Facebook " + response.Errors);
							}
							else
							{
								ShadowDebug.Log("Gamesparks Facebook Login Successful");
							}
						});
				}

			}
			else
			{
				ShadowDebug.Log("User cancelled login");
			}
		}

        /// <summary>
        /// With a connection and no stored user id, it authenticates by device, which leads to the
        /// sync choice in AuthenticationDevice. When a user id already exists, no request is sent
        /// here.
        /// </summary>
        private static void GameSparksAvailable(bool result)
        {
            if (result == true)
            {
                if (string.IsNullOrEmpty(GameSparks.Core.GS.GSPlatform.UserId))
                {
                    AuthenticationDevice();
                }
                ShadowDebug.Log("GameSparksAvailable: Worked");
            }
            else
            {
                ShadowDebug.Log("GameSparksAvailable: Didnt Work");
            }
		}

        /// <summary>
        /// Store initialization waits for GameSparks authentication and receives the full product
        /// collection from the products host.
        /// </summary>
        private static void GameSparksAuthenticated(string name)
        {
			Common.Store.Initialize(Common.Products.collection);
			ShadowDebug.Log("GameSparksAuthenticated: " + name);
		}

		private static void ScriptMessageListener(GameSparks.Api.Messages.ScriptMessage sm)
        {
        }

		/// <summary>
		/// Builds a UTF-8 registration message that carries the user id and sends it over SMTP on
		/// port 587 with SSL. client.Send blocks the calling thread and throws on failure, so the
		/// success log runs only after the server accepts the message.
		/// </summary>
		private static void SendMail(string email, string userID)
		{
			MailMessage mail = new MailMessage();

			mail.From = new MailAddress("support@studio.example", "Example Studio", System.Text.Encoding.UTF8);
			mail.To.Add(email);
			mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
			mail.SubjectEncoding = System.Text.Encoding.UTF8;
			mail.Subject = "BattleTime Registration";
			mail.BodyEncoding = System.Text.Encoding.UTF8;
			mail.Body = "Congratulations!\n" +
			"\n Your progress will be saved on the server. Do not delete this email, or save your User ID any where else.\n" +
			"\n Your BattleTime User ID: " + userID +
			"\n\n Best regards, BattleTime team.";

			SmtpClient client = new SmtpClient("smtp.spaceweb.ru");
			client.Port = 587;
			client.Credentials = new NetworkCredential("support@studio.example", "SMTP_PASSWORD_PLACEHOLDER");
			client.EnableSsl = true;
			client.DeliveryMethod = SmtpDeliveryMethod.Network;

			// Replaces the process-wide certificate check for every ServicePointManager
			// connection, not just this client; a certificate passes only when no SSL policy
			// errors were reported.
			System.Net.ServicePointManager.ServerCertificateValidationCallback =
			delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
			{
				return sslPolicyErrors == SslPolicyErrors.None;
			};

			client.Send(mail);
            ShadowDebug.Log("App::SendMail success");
        }

        /// <summary>
        /// Converts a Unix timestamp in milliseconds by adding it to ShadowMath.UnixEpoch. For
        /// example, 1500 gives the epoch plus 1.5 seconds, and negative values fall before the
        /// epoch.
        /// </summary>
        private static DateTime FromMillisecondsSinceUnixEpoch(long milliseconds)
        {
            return ShadowMath.UnixEpoch.AddMilliseconds(milliseconds);
        }

		/// <summary>
		/// Accepts a string only if MailAddress parses it and its bare Address equals the input
		/// exactly. A display-name form, with a name followed by an address in angle brackets,
		/// parses but yields only the address part, so it is rejected. Null, empty or malformed
		/// input throws and also returns false.
		/// </summary>
		private static bool IsValidEmail(string email)
		{
			try
			{
				var addr = new System.Net.Mail.MailAddress(email);
				return addr.Address == email;
			}
			catch
			{
				return false;
			}
		}

	}
}
