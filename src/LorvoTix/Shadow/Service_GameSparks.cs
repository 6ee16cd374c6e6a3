/*
 * Implements the backend service on the GameSparks SDK and keeps its results in the message,
 * challenge and friend dictionaries and in the session info. Every sign-in path passes through
 * Begin, which allows one authentication request at a time, and ends in OnAuthenticated, which
 * stores the display name, loads the external IDs, sends or merges the prefs, and fetches all
 * three lists. Pushed messages reach OnMessage, become typed items through their "@class", and may
 * trigger a refetch of challenges or friends. A MatchFoundMessage becomes the RTSessionInfo that
 * StartNewRTSession, OnPeer and the player queries all read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// The backend over the GameSparks SDK. Game rules run as cloud-code events: PlayerPrefs_Sync,
	/// Player_CheckReward, Achievement_Progress, Friends_*; a leaderboard is posted as an event with a
	/// SCORE (and a PARTITION). Matches are "Battle_N" for N players.
	/// </summary>
	public class Service_GameSparks : IService_GameSparks
	{
		private static readonly Dictionary<string, Func<ModelItem_Message>> _messageTypes = new Dictionary<string, Func<ModelItem_Message>>
		{
			{ ".ChallengeIssuedMessage", () => new ModelItem_Message_ChallengeIssued() },
			{ ".ChallengeLostMessage", () => new ModelItem_Message_ChallengeLost() },
			{ ".ChallengeStartedMessage", () => new ModelItem_Message_ChallengeStarted() },
			{ ".ChallengeWithdrawnMessage", () => new ModelItem_Message_ChallengeWithdrawn() },
			{ ".ChallengeWonMessage", () => new ModelItem_Message_ChallengeWon() },
			{ ".FriendMessage", () => new ModelItem_Message_Friend() },
			{ ".GlobalRankChangedMessage", () => new ModelItem_Message_GlobalRankChanged() },
			{ ".MatchFoundMessage", () => new ModelItem_Message_MatchFound() },
			{ ".MatchNotFoundMessage", () => new ModelItem_Message_MatchNotFound() },
			{ ".MatchUpdatedMessage", () => new ModelItem_Message_MatchUpdated() },
			{ ".NewHighScoreMessage", () => new ModelItem_Message_NewHighScore() },
			{ ".NewTeamScoreMessage", () => new ModelItem_Message_NewTeamScore() },
			{ ".ScriptMessage", () => new ModelItem_Message_Script() },
			{ ".SocialRankChangedMessage", () => new ModelItem_Message_SocialRankChanged() },
			{ ".TeamRankChangedMessage", () => new ModelItem_Message_TeamRankChanged() },
		};

		/// <summary>
		/// This holds the display name from the last successful authentication and is null before
		/// one.
		/// </summary>
		private string _userName;
		/// <summary>
		/// These are filled asynchronously by the AccountDetailsRequest after authentication, so
		/// the platform IDs read null until that answer arrives.
		/// </summary>
		private GSData _externalIds;

		public Service_GameSparks()
		{
			// The SDK listeners are static events, so each subscription made here is tied to the
			// SDK, not to this instance's lifetime.
			ScriptMessage.Listener += OnMessage;
			NewHighScoreMessage.Listener += OnMessage;
			GlobalRankChangedMessage.Listener += OnMessage;
			SocialRankChangedMessage.Listener += OnMessage;
			ChallengeIssuedMessage.Listener += OnMessage;
			ChallengeStartedMessage.Listener += OnMessage;
			MatchFoundMessage.Listener += OnMessage;
			MatchNotFoundMessage.Listener += OnMessage;
			MatchUpdatedMessage.Listener += OnMessage;
		}

		/// <summary>
		/// This is null while the player is not authenticated, so GetPlayerIndex then finds no
		/// match.
		/// </summary>
		public override string userID { get { return isAuthenticated ? GS.GSPlatform.UserId : null; } }
		public override string userName { get { return _userName; } }

		/// <summary>
		/// Each platform ID is read from the external IDs under a two-letter key, and the
		/// isConnected flags below are true only once that key holds a value.
		/// </summary>
		public override string FBID { get { return ExternalID("FB"); } }
		public override string GCID { get { return ExternalID("GC"); } }
		public override string GYID { get { return ExternalID("GY"); } }
		public override string KOID { get { return ExternalID("KO"); } }
		public override string STID { get { return ExternalID("ST"); } }
		public override string AMID { get { return ExternalID("AM"); } }

		public override bool isConnectedFB { get { return FBID != null; } }
		public override bool isConnectedGC { get { return GCID != null; } }
		public override bool isConnectedGY { get { return GYID != null; } }
		public override bool isConnectedKO { get { return KOID != null; } }
		public override bool isConnectedST { get { return STID != null; } }
		public override bool isConnectedAM { get { return AMID != null; } }

		/// <summary>
		/// This returns null when the player is signed out or before the account details have
		/// arrived.
		/// </summary>
		private string ExternalID(string key)
		{
			return isAuthenticated && _externalIds != null ? _externalIds.GetString(key) : null;
		}

		//---------------------------------------
		// SIGN-IN
		//---------------------------------------
		/// <summary>
		/// Starts the SDK; once available, a player not yet signed in signs in by device.
		/// </summary>
		public override void Initialize()
		{
			// The flag is set and cleared synchronously around GS.Initialise, so it only blocks
			// calls made during that call.
			if (isInitializationProcess) return;
			isInitializationProcess = true;
			GS.Initialise();
			isInitialized = GS.Available;
			isInitializationProcess = false;
			// The handler receives whether the SDK is available and whether a session is already
			// authenticated.
			onInitialized(isInitialized, GS.Authenticated);
			// Device sign-in runs only when the SDK is available and no session exists yet.
			if (isInitialized && !GS.Authenticated) AuthenticateByDeviceID();
		}

		public override void Authenticate(string login, string password)
		{
			// While another authentication is in flight, Begin refuses and this request is dropped
			// without any callback.
			if (!Begin()) return;
			new AuthenticationRequest().SetUserName(login).SetPassword(password).Send(OnAuthenticated);
		}

		public override void AuthenticateByDeviceID()
		{
			if (!Begin()) return;
			new DeviceAuthenticationRequest().Send(OnAuthenticated);
		}

		public override void Registrate(string login, string password, string displayName)
		{
			if (!Begin()) return;
			new RegistrationRequest().SetUserName(login).SetPassword(password).SetDisplayName(displayName).Send(OnAuthenticated);
		}

		public override void ConnectFacebook(bool switchIfPossible = false)
		{
			var fb = IService_Facebook.instance;
			// Because && short-circuits, Begin runs only when the platform is authenticated, so a
			// failed platform check never sets the in-progress flag.
			if (fb.isAuthenticated && Begin())
				new FacebookConnectRequest().SetAccessToken(fb.token).SetPlayerId(fb.userID).SetSwitchIfPossible(switchIfPossible).Send(OnAuthenticated);
		}

		public override void ConnectGameCenter(bool switchIfPossible = false)
		{
			var gc = IService_GameCenter.instance;
			if (gc.isAuthenticated && Begin())
				new GameCenterConnectRequest().SetPlayerId(gc.userID).SetSwitchIfPossible(switchIfPossible).Send(OnAuthenticated);
		}

		public override void ConnectGooglePlayGames(bool switchIfPossible = false)
		{
			var gy = IService_GooglePlayGames.instance;
			if (gy.isAuthenticated && Begin())
				new GooglePlayConnectRequest().SetPlayerId(gy.userID).SetSwitchIfPossible(switchIfPossible).Send(OnAuthenticated);
		}

		public override void ConnectKongregate(bool switchIfPossible = false)
		{
			var ko = IService_Kongregate.instance;
			if (ko.isAuthenticated && Begin())
				new KongregateConnectRequest().SetAccessToken(ko.authToken).SetPlayerId(ko.userID).SetSwitchIfPossible(switchIfPossible).Send(OnAuthenticated);
		}

		public override void ConnectAmazon(bool switchIfPossible = false)
		{
			var am = IService_AmazonGameCircle.instance;
			if (am.isAuthenticated && Begin())
				new AmazonConnectRequest().SetAccessToken(am.accessToken).SetPlayerId(am.userID).SetSwitchIfPossible(switchIfPossible).Send(OnAuthenticated);
		}

		/// <summary>
		/// The flag is cleared only in OnAuthenticated, so every request started after Begin must
		/// send its answer there.
		/// </summary>
		private bool Begin()
		{
			if (isAuthenticationProcess) return false;
			isAuthenticationProcess = true;
			return true;
		}

		/// <summary>
		/// A new player takes this device's prefs; a known one merges them with its own. Then the
		/// account, message, challenge and friend lists are fetched.
		/// </summary>
		private void OnAuthenticated(AuthenticationResponse response)
		{
			// The flag is cleared first, so handlers of onAuthenticated may start a new sign-in.
			isAuthenticationProcess = false;
			// The state is taken from the SDK even on error, so a failed connect can still leave
			// an earlier session authenticated.
			isAuthenticated = GS.Authenticated;
			if (response.HasErrors)
			{
				ShadowDebug.LogWarning("Service_GameSparks::Authenticate " + response.Errors);
				onAuthenticated(false);
				return;
			}
			_userName = response.DisplayName;
			// This request is asynchronous, so onAuthenticated below may fire before the external
			// IDs are known.
			new AccountDetailsRequest().Send(details => { if (!details.HasErrors) _externalIds = details.ExternalIds; });
			// NewPlayer is a nullable bool, so null counts as a known player, whose max, min and
			// set lists are merged; a new player sends every local value as a set.
			if (response.NewPlayer == true)
				PlayerPrefsSend(ShadowPrefs.Field.AllValues());
			else
				PlayerPrefsSync(ShadowPrefs.Field.maxValueList, ShadowPrefs.Field.minValueList, ShadowPrefs.Field.setValueList);
			// This fires before the three list requests below have answered.
			onAuthenticated(true);
			MessagesGetList();
			ChallengesGetList();
			FriendsGetList();
		}

		//---------------------------------------
		// EVENTS
		//---------------------------------------
		private LogEventRequest Event(string key)
		{
			// Every cloud-code call goes through this builder, with the event key naming the
			// script.
			return new LogEventRequest().SetEventKey(key);
		}

		/// <summary>
		/// Null callbacks are skipped, and any error goes to onFailed.
		/// </summary>
		private static void Answer(GSTypedResponse response, Action onSuccessed, Action onFailed)
		{
			if (!response.HasErrors) { if (onSuccessed != null) onSuccessed(); }
			else if (onFailed != null) onFailed();
		}

		public override void AchievementsReportProgress(string achievementID, double progress)
		{
			// Progress is rounded to a whole number, so 62.4 becomes 62, and the answer is
			// ignored.
			Event("Achievement_Progress").SetEventAttribute("ACHIEVEMENT", achievementID).SetEventAttribute("PROGRESS", (long)Math.Round(progress)).Send(null);
		}

		public override void PlayerCheckReward(Action<int, int> onSuccessed, Action onFailed)
		{
			// Values missing from the script data are read as 0.
			Event("Player_CheckReward").Send(response => Answer(response,
				() => onSuccessed(response.ScriptData.GetInt("currency") ?? 0, response.ScriptData.GetInt("amount") ?? 0), onFailed));
		}

		public override void PlayerPrefsSend(IDictionary<string, object> setValues)
		{
			// Nothing is sent unless a session exists, and the prefs in the answer go to
			// onRecvedPlayerPrefs.
			if (!GS.Authenticated) return;
			Event("PlayerPrefs_Sync").SetEventAttribute("SET", new GSData(setValues)).Send(response =>
			{
				if (!response.HasErrors) onRecvedPlayerPrefs(Prefs(response));
			});
		}

		/// <summary>
		/// Sends the values by merge rule; the backend answers the merged prefs. With clear, the
		/// sent dictionaries are emptied once the backend has them; empty ones are not sent.
		/// </summary>
		public override void PlayerPrefsSync(IDictionary<string, object> maxValues, IDictionary<string, object> minValues, IDictionary<string, object> setValues, bool clear = false)
		{
			// Without clear, a sync is sent even when all three lists are empty, which just
			// fetches the merged prefs; with clear and 0 entries in total, nothing is sent.
			if (!GS.Authenticated || (clear && maxValues.Count + minValues.Count + setValues.Count == 0)) return;
			// The dictionaries are copied, so the request carries the values as they were when it
			// was sent.
			Event("PlayerPrefs_Sync")
				.SetEventAttribute("MAX", new GSData(new Dictionary<string, object>(maxValues)))
				.SetEventAttribute("MIN", new GSData(new Dictionary<string, object>(minValues)))
				.SetEventAttribute("SET", new GSData(new Dictionary<string, object>(setValues)))
				.Send(response =>
				{
					if (response.HasErrors) return;
					// The lists are emptied only on success, so a failed sync keeps the values for
					// the next attempt.
					if (clear) { maxValues.Clear(); minValues.Clear(); setValues.Clear(); }
					onSyncedPlayerPrefs(Prefs(response));
				});
		}

		private static Dictionary<string, object> Prefs(LogEventResponse response)
		{
			// The merged prefs are read from the "prefs" object in the script data.
			return new Dictionary<string, object>(response.ScriptData.GetGSData("prefs").BaseData);
		}

		//---------------------------------------
		// CHALLENGES
		//---------------------------------------
		public override void ChallengesGetList()
		{
			new ListChallengeRequest().Send(response =>
			{
				// Each challenge instance is parsed from its JSON into a ModelItem_Challenge.
				if (!response.HasErrors) Fill(_challenges, response.ChallengeInstances.Select(data => data.JSON), onReceivedChallenge, onReceivedChallengeList, onChangedChallengeList);
			});
		}

		/// <summary>
		/// A list answered anew: each item is kept and announced, then the list.
		/// </summary>
		private static void Fill<T>(Dictionary<string, T> items, IEnumerable<string> list, Action<T> onItem, Action onList, Action onChanged) where T : ModelItem<T>, new()
		{
			// Clearing first makes items missing from the new answer disappear; for duplicate IDs,
			// the last one wins. The order is onItem for each item, then onList, then onChanged.
			items.Clear();
			foreach (var json in list)
			{
				var item = new T();
				item.FromJSON(new ShadowJSON(json));
				items[item.ID] = item;
				if (onItem != null) onItem(item);
			}
			if (onList != null) onList();
			if (onChanged != null) onChanged();
		}

		public override void ChallengesAcceptByID(string challengeID, Action onSuccessed, Action onFailed)
		{
			new AcceptChallengeRequest().SetChallengeInstanceId(challengeID).Send(response =>
			{
				// On success the challenge list is refetched, and the caller is answered without
				// waiting for that refetch.
				if (!response.HasErrors) ChallengesGetList();
				Answer(response, onSuccessed, onFailed);
			});
		}

		public override void ChallengesDeclineByID(string challengeID, Action onSuccessed, Action onFailed)
		{
			new DeclineChallengeRequest().SetChallengeInstanceId(challengeID).Send(response =>
			{
				if (!response.HasErrors) ChallengesGetList();
				Answer(response, onSuccessed, onFailed);
			});
		}

		//---------------------------------------
		// LEADERBOARDS
		//---------------------------------------
		private static string BoardCode(string key, string partitionValue)
		{
			// For example, key "Rating" with partition "EU" gives "Rating.PARTITION.EU", and a
			// null or empty partition leaves "Rating".
			return string.IsNullOrEmpty(partitionValue) ? key : key + ".PARTITION." + partitionValue;
		}

		public override void LeaderboardsUpdateByName(string key, int ratingValue)
		{
			LeaderboardsUpdateByName(key, ratingValue, null);
		}

		public override void LeaderboardsUpdateByName(string key, int ratingValue, string partitionValue)
		{
			// The event key is the leaderboard key itself; PARTITION is added only when given, and
			// the answer is ignored.
			var request = Event(key).SetEventAttribute("SCORE", ratingValue);
			if (!string.IsNullOrEmpty(partitionValue)) request.SetEventAttribute("PARTITION", partitionValue);
			request.Send(null);
		}

		public override void LeaderboardsAroundMe(string key, string partitionValue, Action<List<ModelItem_Leader>> onSuccessed, Action onFailed)
		{
			new AroundMeLeaderboardRequest().SetLeaderboardShortCode(BoardCode(key, partitionValue)).Send(response => Leaders(response, onSuccessed, onFailed));
		}

		public override void LeaderboardsSocialData(string key, string partitionValue, Action<List<ModelItem_Leader>> onSuccessed, Action onFailed)
		{
			new SocialLeaderboardDataRequest().SetLeaderboardShortCode(BoardCode(key, partitionValue)).Send(response => Leaders(response, onSuccessed, onFailed));
		}

		private static void Leaders(LeaderboardDataResponse response, Action<List<ModelItem_Leader>> onSuccessed, Action onFailed)
		{
			// Each entry becomes a ModelItem_Leader, kept in the order the response lists them.
			Answer(response, () => onSuccessed(response.Data.Select(data =>
			{
				var leader = new ModelItem_Leader();
				leader.FromJSON(new ShadowJSON(data.JSON));
				return leader;
			}).ToList()), onFailed);
		}

		//---------------------------------------
		// MESSAGES
		//---------------------------------------
		private static ModelItem_Message Message(GSData data)
		{
			Func<ModelItem_Message> create;
			// A missing "@class" becomes "", which matches no entry, so the result is null.
			if (!_messageTypes.TryGetValue(data.GetString("@class") ?? "", out create)) return null;
			var message = create();
			message.FromJSON(new ShadowJSON(data.JSON));
			return message;
		}

		public override void MessagesGetList()
		{
			new ListMessageRequest().Send(response =>
			{
				if (response.HasErrors) return;
				_messages.Clear();
				// The whole list is replaced, unknown types are dropped, and each message is keyed
				// by its ID.
				foreach (var message in response.MessageList.Select(Message).Where(m => m != null)) _messages[message.ID] = message;
				if (onReceivedMessageList != null) onReceivedMessageList();
				if (onChangedMessageList != null) onChangedMessageList();
			});
		}

		public override void MessagesDismissAndRemove(ModelItem_Message message)
		{
			new DismissMessageRequest().SetMessageId(message.ID).Send(response =>
			{
				// The message is removed locally whatever the response, whether or not it has
				// errors.
				_messages.Remove(message.ID);
				// Removing it from the host also fires the item's onRemove for its views.
				ModelHost_Messages.instance.Remove(message.ID);
				if (onChangedMessageList != null) onChangedMessageList();
			});
		}

		/// <summary>
		/// A pushed message: kept, announced, and followed up (a match found becomes the session
		/// info; an issued challenge or an accepted invite refreshes those lists).
		/// </summary>
		private void OnMessage(GSMessage pushed)
		{
			var message = Message(pushed.BaseData);
			if (message == null) return;
			// The session info is built from the full pushed JSON before onReceivedMessage fires,
			// so handlers can read it at once.
			if (message is ModelItem_Message_MatchFound) _sessionInfo = new RTSessionInfo(new ShadowJSON(pushed.JSONString));
			_messages[message.ID] = message;
			if (onReceivedMessage != null) onReceivedMessage(message);
			if (onChangedMessageList != null) onChangedMessageList();
			// Challenge messages refetch the challenge list, and script messages refetch the
			// friend list.
			if (message is ModelItem_Message_Challenge) ChallengesGetList();
			if (message is ModelItem_Message_Script) FriendsGetList();
		}

		//---------------------------------------
		// FRIENDS
		//---------------------------------------
		public override void FriendsGetList()
		{
			new ListGameFriendsRequest().Send(response =>
			{
				// Each friend is parsed from its JSON into a ModelItem_GameSparksFriend.
				if (!response.HasErrors) Fill(_friends, response.Friends.Select(data => data.JSON), onReceivedFriend, onReceivedFriendList, onChangedFriendList);
			});
		}

		private void FriendsEvent(string key, ModelItem_FacebookFriend friend, Action onSuccessed, Action onFailed)
		{
			Event(key).SetEventAttribute("FBID", friend.socialID).Send(response =>
			{
				// Only a successful removal refetches the friend list; find and invite just
				// answer.
				if (!response.HasErrors && key == "Friends_Remove") FriendsGetList();
				Answer(response, onSuccessed, onFailed);
			});
		}

		public override void FriendsFindByFacebookID(ModelItem_FacebookFriend model, Action onSuccessed, Action onFailed)
		{
			FriendsEvent("Friends_Find", model, onSuccessed, onFailed);
		}

		public override void FriendsSyncByFacebookIDs(Dictionary<string, ModelItem_FacebookFriend> friends, Action onSuccessed, Action onFailed)
		{
			// The IDs are sent comma-joined, for example "1,2,3".
			Event("Friends_Sync").SetEventAttribute("FBIDS", string.Join(",", friends.Values.Select(f => f.socialID))).Send(response =>
			{
				if (!response.HasErrors) FriendsGetList();
				Answer(response, onSuccessed, onFailed);
			});
		}

		public override void FriendsInviteByFacebookID(ModelItem_FacebookFriend friend, Action onSuccessed, Action onFailed)
		{
			FriendsEvent("Friends_Invite", friend, onSuccessed, onFailed);
		}

		public override void FriendsRemoveByFacebookID(ModelItem_FacebookFriend friend, Action onSuccessed, Action onFailed)
		{
			FriendsEvent("Friends_Remove", friend, onSuccessed, onFailed);
		}

		public override void FriendsConfirmInvite(ModelItem_Challenge challenge, Action onSuccessed, Action onFailed)
		{
			// Accepting the challenge already refetches challenges; confirming an invite also
			// refetches friends before calling onSuccessed.
			ChallengesAcceptByID(challenge.ID, () => { FriendsGetList(); if (onSuccessed != null) onSuccessed(); }, onFailed);
		}

		public override void FriendsDeclineInvite(ModelItem_Challenge challenge, Action onSuccessed, Action onFailed)
		{
			ChallengesDeclineByID(challenge.ID, onSuccessed, onFailed);
		}

		//---------------------------------------
		// MATCHMAKING AND REALTIME
		//---------------------------------------
		private string matchShortCode { get { return "Battle_" + (2 + (int)battleType); } }

		/// <summary>
		/// A MatchFoundMessage answers through onReceivedMessage; SessionInfo then holds the match.
		/// </summary>
		public override void FindPlayers()
		{
			// The match code is "Battle_" plus 2 + battleType, so battleType 0 gives "Battle_2";
			// the answer comes as a pushed message, not through this callback.
			new MatchmakingRequest().SetMatchShortCode(matchShortCode).SetSkill(playerSkill).Send(null);
		}

		public override void CancelFindPlayers()
		{
			// Cancelling uses the same code, so battleType must not change between finding and
			// cancelling.
			new MatchmakingRequest().SetMatchShortCode(matchShortCode).SetAction("cancel").Send(null);
		}

		public override void StartNewRTSession(RTSessionInfo info)
		{
			_sessionInfo = info;
			// One RT component is created on first use, kept across scene loads, and reused for
			// later sessions.
			if (!RTSession)
			{
				var go = new GameObject("GameSparksRT");
				UnityEngine.Object.DontDestroyOnLoad(go);
				RTSession = go.AddComponent<GameSparksRTUnity>();
			}
			// The peer callbacks turn peer IDs into player indexes, and the ready callback marks
			// this player's own online state.
			RTSession.Configure(info.hostURL, info.port, info.accessToken,
				peer => OnPeer(peer, true, onPlayerConnectedToGame), peer => OnPeer(peer, false, onPlayerDisconnected),
				ready =>
				{
					var me = GetCurrentPlayer();
					if (me != null) me.isOnline = ready;
					if (onRTReady != null) onRTReady(ready);
				},
				packet => { if (onRecievedPacket != null) onRecievedPacket(packet); });
			RTSession.Connect();
		}

		private void OnPeer(int peerId, bool online, Action<int> callback)
		{
			// A peer not in the session's player list is ignored, and callbacks receive the list
			// index, not the peer ID.
			int index = _sessionInfo.players.FindIndex(p => p.peerId == peerId);
			if (index < 0) return;
			_sessionInfo.players[index].isOnline = online;
			if (callback != null) callback(index);
		}

		public override int GetPlayerIndex()
		{
			// This returns -1 without a session, or when the signed-in user is not among the
			// participants.
			return _sessionInfo == null ? -1 : _sessionInfo.players.FindIndex(p => p.id == userID);
		}

		public override RTSessionInfo.RTPlayer GetCurrentPlayer()
		{
			int index = GetPlayerIndex();
			return index < 0 ? null : _sessionInfo.players[index];
		}

		public override bool IsAllPlayersReady()
		{
			// This is false without a session, but true for an empty player list, since All over
			// no items is true.
			return _sessionInfo != null && _sessionInfo.players.All(p => p.isOnline);
		}
	}
}
