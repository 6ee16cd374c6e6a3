/*
 * Abstract base for the online backend service, exposed as a singleton whose getter builds a
 * Service_GameSparks on first access. The base owns three string-keyed stores of challenges,
 * messages and friends, created in the constructor, and exposes their counts and live value views;
 * subclasses fill them and raise the matching Action callbacks. Most operations are abstract and
 * report results through callbacks passed in or through the public Action fields. Status flags
 * with protected setters let only subclasses record initialization and authentication progress,
 * and the real-time section tracks a session, its info and the battle type.
 */
using System;
using System.Collections.Generic;


namespace LorvoTix.Shadow
{
	public abstract class IService_GameSparks
	{
		//---------------------------------------
		// STATIC
		//---------------------------------------
		private static IService_GameSparks _instance;
		//---------------------------------------
		// CLASSES
		//---------------------------------------
		public enum MultiplayerBattleType
		{
			/// <summary>
			/// Three battle sizes; battleType starts at OneVsOne.
			/// </summary>
			OneVsOne,
			OneVsTwo,
			OneVsThree
		}
		//---------------------------------------
		// VARIABLES
		//---------------------------------------
		protected Dictionary<string, ModelItem_Challenge> _challenges;
		/// <summary>
		/// Like _challenges, these are keyed by string, so each key can map to only one model at a
		/// time.
		/// </summary>
		protected Dictionary<string, ModelItem_Message> _messages;
		protected Dictionary<string, ModelItem_GameSparksFriend> _friends;

		/// <summary>
		/// These per-item and list callbacks start out null, unlike the Actions under FIELDS, so
		/// raising one with no subscriber needs a null check or it throws NullReferenceException.
		/// </summary>
		public System.Action<ModelItem_Challenge> onReceivedChallenge;
		public System.Action onReceivedChallengeList;
		public System.Action onChangedChallengeList;

		public System.Action<ModelItem_Message> onReceivedMessage;
		public System.Action onReceivedMessageList;
		public System.Action onChangedMessageList;

		public System.Action<ModelItem_GameSparksFriend> onReceivedFriend;
		public System.Action onReceivedFriendList;
		public System.Action onChangedFriendList;
		//---------------------------------------
		// RT MULTIPLAYER
		//---------------------------------------
		public System.Action<GameSparks.RT.RTPacket> onRecievedPacket;
		public System.Action<int> onPlayerConnectedToGame;
		public System.Action<int> onPlayerDisconnected;
		public System.Action<bool> onRTReady;
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------
		public abstract string userID { get; }
		public abstract string userName { get; }

		/// <summary>
		/// Each of these six IDs has a matching isConnected flag below with the same two-letter
		/// tag.
		/// </summary>
		public abstract string FBID { get; }
		public abstract string GCID { get; }
		public abstract string GYID { get; }
		public abstract string KOID { get; }
		public abstract string STID { get; }
		public abstract string AMID { get; }

		public abstract bool isConnectedFB { get; }
		public abstract bool isConnectedGC { get; }
		public abstract bool isConnectedGY { get; }
		public abstract bool isConnectedKO { get; }
		public abstract bool isConnectedST { get; }
		public abstract bool isConnectedAM { get; }
		//---------------------------------------
		// FIELDS
		//---------------------------------------
		public System.Action<bool,bool> onInitialized = (a,b) => { };
		/// <summary>
		/// Default empty lambdas let subclasses invoke these callbacks without checking for
		/// subscribers; assigning with = replaces the default, while += adds to it.
		/// </summary>
		public System.Action<bool> onAuthenticated = a => { };
		public System.Action<Dictionary<string, object>> onSyncedPlayerPrefs = a => { };
		public System.Action<Dictionary<string, object>> onRecvedPlayerPrefs = a => { };

		/// <summary>
		/// Starts at 1 and is public, so any caller can change it; nothing in this base reads it.
		/// </summary>
		public int playerSkill = 1;
		//---------------------------------------
		// ABSTRACT
		//---------------------------------------
		public abstract void Initialize();
		public abstract void Authenticate(string login, string password);
		public abstract void AuthenticateByDeviceID();
		public abstract void Registrate(string login, string password, string displayName);
		/// <summary>
		/// switchIfPossible defaults to false in each Connect method; its effect is defined by the
		/// subclass.
		/// </summary>
		public abstract void ConnectFacebook(bool switchIfPossible = false);
		public abstract void ConnectGameCenter(bool switchIfPossible = false);
		public abstract void ConnectGooglePlayGames(bool switchIfPossible = false);
		public abstract void ConnectKongregate(bool switchIfPossible = false);
		public abstract void ConnectAmazon(bool switchIfPossible = false);

		public abstract void AchievementsReportProgress(string achievementID, double progress);

		/// <summary>
		/// Both outcomes go through callbacks: onSuccessed with two ints, or onFailed with no
		/// arguments.
		/// </summary>
		public abstract void PlayerCheckReward(Action<int, int> onSuccessed, Action onFailed);
		public abstract void PlayerPrefsSend(IDictionary<string, object> setValues);
		/// <summary>
		/// Takes separate max, min and set dictionaries plus a clear flag that defaults to false.
		/// </summary>
		public abstract void PlayerPrefsSync(IDictionary<string, object> maxValues, IDictionary<string, object> minValues, IDictionary<string, object> setValues, bool clear = false);

		/// <summary>
		/// Takes no callback parameters, so its outcome is not handed back to the caller directly.
		/// </summary>
		public abstract void ChallengesGetList();
		public abstract void ChallengesAcceptByID(string challengeID, System.Action onSuccessed, System.Action onFailed);
		public abstract void ChallengesDeclineByID(string challengeID, System.Action onSuccessed, System.Action onFailed);

		public abstract void LeaderboardsUpdateByName(string key, int ratingValue);
		public abstract void LeaderboardsUpdateByName(string key, int ratingValue, string partitionValue);
		public abstract void LeaderboardsAroundMe(string key, string partitionValue, System.Action<List<ModelItem_Leader>> onSuccessed, System.Action onFailed);
		public abstract void LeaderboardsSocialData(string key, string partitionValue, System.Action<List<ModelItem_Leader>> onSuccessed, System.Action onFailed);

		public abstract void MessagesGetList();
		public abstract void MessagesDismissAndRemove(ModelItem_Message message);

		public abstract void FriendsGetList();
		public abstract void FriendsFindByFacebookID(ModelItem_FacebookFriend model, System.Action onSuccessed, System.Action onFailed);
		public abstract void FriendsSyncByFacebookIDs(Dictionary<string, ModelItem_FacebookFriend> friends, System.Action onSuccessed, System.Action onFailed);
		public abstract void FriendsInviteByFacebookID(ModelItem_FacebookFriend friend, System.Action onSuccessed, System.Action onFailed);
		public abstract void FriendsRemoveByFacebookID(ModelItem_FacebookFriend friend, System.Action onSuccessed, System.Action onFailed);
		public abstract void FriendsConfirmInvite(ModelItem_Challenge challenge, System.Action onSuccessed, System.Action onFailed);
		public abstract void FriendsDeclineInvite(ModelItem_Challenge challenge, System.Action onSuccessed, System.Action onFailed);

		public abstract void FindPlayers();
		public abstract void CancelFindPlayers();
		//---------------------------------------
		public abstract void StartNewRTSession(RTSessionInfo info);
		public abstract int GetPlayerIndex();
		public abstract RTSessionInfo.RTPlayer GetCurrentPlayer();
		public abstract bool IsAllPlayersReady();
		//---------------------------------------
		// NON-ABSTRACT
		//---------------------------------------
		protected IService_GameSparks()
		{
			//---------------------------------------
			_challenges = new Dictionary<string, ModelItem_Challenge>();
			// The base constructor runs before any subclass constructor body, so the three stores
			// exist before subclass code can fill them.
			_messages = new Dictionary<string, ModelItem_Message>();
			_friends = new Dictionary<string, ModelItem_GameSparksFriend>();
			//---------------------------------------
			isInitialized = false;
			isInitializationProcess = false;

			isAuthenticated = false;
			isAuthenticationProcess = false;
			//---------------------------------------
			ShadowDebug.Log("IService_GameSparks::Instantiate");
		}
		//---------------------------------------
		public static IService_GameSparks Instantiate()
		{
			// Returns the same object as instance, creating it on the first call.
			return instance;
		}
		//---------------------------------------
		// PROPERTIES
		//---------------------------------------
		public static IService_GameSparks instance
		{
			get
			{
				if (_instance == null) {
					// The concrete type is fixed here; callers holding the abstract type get a
					// Service_GameSparks, and later calls reuse it.
					_instance = new Service_GameSparks();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Counts are read straight from the stores, so they change as soon as a subclass adds or
		/// removes entries.
		/// </summary>
		public int challengeListCount {
			get { return _challenges.Count; }
		}
		public int messageListCount {
			get { return _messages.Count; }
		}
		public int friendListCount {
			get { return _friends.Count; }
		}

		/// <summary>
		/// Returns the dictionary's live ValueCollection rather than a copy: it reflects later
		/// changes, and enumerating it while the store is modified throws
		/// InvalidOperationException.
		/// </summary>
		public Dictionary<string,ModelItem_Challenge>.ValueCollection challengeList
		{
			get { return _challenges.Values; }
		}
		public Dictionary<string,ModelItem_Message>.ValueCollection messageList
		{
			get { return _messages.Values; }
		}
		public Dictionary<string,ModelItem_GameSparksFriend>.ValueCollection friendList
		{
			get { return _friends.Values; }
		}
		//---------------------------------------
		// WORK VARIABLES
		//---------------------------------------
		public bool isInitialized { get; protected set; }
		/// <summary>
		/// Only subclasses can set these flags; the constructor starts all four at false.
		/// </summary>
		public bool isInitializationProcess { get; protected set; }

		public bool isAuthenticated { get; protected set; }
		public bool isAuthenticationProcess { get; protected set; }

		/// <summary>
		/// Null until a subclass assigns it, like _sessionInfo, whose read-only SessionInfo view
		/// has no setter.
		/// </summary>
		public GameSparksRTUnity RTSession { get; protected set; }
		protected RTSessionInfo _sessionInfo;
		public RTSessionInfo SessionInfo { get{ return _sessionInfo; } }

		/// <summary>
		/// Public and writable by any caller, along with isMultiplayerBattle; this base only stores
		/// them.
		/// </summary>
		public MultiplayerBattleType battleType = MultiplayerBattleType.OneVsOne;
		public bool isMultiplayerBattle = false;
		//---------------------------------------
	}
}
