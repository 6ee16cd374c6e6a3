/*
 * Checks the service that wraps the GameSparks client: device sign-in with prefs merging,
 * leaderboard ranks per partition, high-score messages and failure callbacks. The constructor
 * resets GS, sets device-A and subscribes three handlers that append to log and keep the last
 * prefs map in synced. Dispose unsubscribes them, because the service is one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Core;
using LorvoTix.Shadow;
using Xunit;

namespace Game.Tests
{
	public class GameSparksTests : EngineTest, IDisposable
	{
		readonly IService_GameSparks gs = IService_GameSparks.instance;
		readonly List<string> log = new List<string>();
		Dictionary<string, object> synced;

		public GameSparksTests()
		{
			GS.Reset();
			GS.DeviceId = "device-A";
			gs.onAuthenticated += OnAuthenticated;
			gs.onSyncedPlayerPrefs += OnSynced;
			gs.onRecvedPlayerPrefs += OnRecved;
		}

		void IDisposable.Dispose()
		{
			gs.onAuthenticated -= OnAuthenticated;
			gs.onSyncedPlayerPrefs -= OnSynced;
			gs.onRecvedPlayerPrefs -= OnRecved;
			base.Dispose();
		}

		void OnAuthenticated(bool ok) { log.Add("auth " + ok); }
		void OnSynced(Dictionary<string, object> prefs) { log.Add("synced"); synced = prefs; }
		void OnRecved(Dictionary<string, object> prefs) { log.Add("recved"); synced = prefs; }

		static Dictionary<string, object> D(string key, object value) { return new Dictionary<string, object> { { key, value } }; }

		[Fact]
		public void DeviceSignInPutsANewPlayersPrefsThenMergesAKnownOnes()
		{
			ShadowPrefs.FieldInt.Register("Test.Best", 0, ShadowPrefs.Field.ChangeType.Max).SetValue(7);
			// A new player's first sign-in raises recved before auth True, and the locally set 7
			// comes back as the double 7.0. Signing in again on the same device raises synced
			// instead and keeps the user ID.
			gs.Initialize();
			Assert.True(gs.isInitialized && gs.isAuthenticated);
			Assert.Equal(new[] { "recved", "auth True" }, log);
			Assert.Equal(7.0, synced["Test.Best"]);
			var id = gs.userID;

			log.Clear();
			gs.AuthenticateByDeviceID();
			Assert.Equal(new[] { "synced", "auth True" }, log);
			Assert.Equal(id, gs.userID);
		}

		[Fact]
		public void PlayerPrefsSyncKeepsTheLargerTheSmallerAndTheLast()
		{
			gs.AuthenticateByDeviceID();
			// The three maps are max, min and set. Max keeps 5 over 3, min keeps 5 over 9, and set
			// takes the later b. An empty set map later leaves b in place.
			gs.PlayerPrefsSync(D("max", 5), D("min", 5), D("set", "a"));
			gs.PlayerPrefsSync(D("max", 3), D("min", 9), D("set", "b"));
			Assert.Equal(new object[] { 5.0, 5.0, "b" }, new[] { synced["max"], synced["min"], synced["set"] });
			gs.PlayerPrefsSync(D("max", 8), D("min", 2), new Dictionary<string, object>());
			Assert.Equal(new object[] { 8.0, 2.0, "b" }, new[] { synced["max"], synced["min"], synced["set"] });
		}

		[Fact]
		public void ScoresComeBackRankedPerPartition()
		{
			gs.AuthenticateByDeviceID();
			// device-A posts 100 on partition 3. device-B posts 150 on partition 3, then 500 and
			// 90 on partition 4.
			gs.LeaderboardsUpdateByName("Player_MissionScore", 100, "3");
			GS.DeviceId = "device-B";
			gs.AuthenticateByDeviceID();
			gs.LeaderboardsUpdateByName("Player_MissionScore", 150, "3");
			gs.LeaderboardsUpdateByName("Player_MissionScore", 500, "4");
			gs.LeaderboardsUpdateByName("Player_MissionScore", 90, "4");

			List<ModelItem_Leader> three = null, four = null;
			gs.LeaderboardsAroundMe("Player_MissionScore", "3", l => three = l, null);
			gs.LeaderboardsAroundMe("Player_MissionScore", "4", l => four = l, null);
			// Partition 3 ranks device-B first and device-A second, and only the signed-in user's
			// ID is printed. Partition 4 holds device-B's single 500 row, without the lower 90.
			Assert.Equal(new[] { "1 150 " + gs.userID, "2 100 " }, three.Select(l => l.rank + " " + l.score + " " + (l.userId == gs.userID ? l.userId : "")));
			Assert.Equal(new[] { 500L }, four.Select(l => l.score));
		}

		[Fact]
		public void AMessageArrivesAsItsModelAndDismissRemovesIt()
		{
			ModelItem_Message received = null;
			Action<ModelItem_Message> onReceived = m => received = m;
			gs.onReceivedMessage += onReceived;
			gs.AuthenticateByDeviceID();
			gs.LeaderboardsUpdateByName("Player_CampaignScore", 40);
			gs.onReceivedMessage -= onReceived;

			// The message is raised during the score post itself, as a NewHighScore model with
			// value 40 at rank 1.
			var message = Assert.IsType<ModelItem_Message_NewHighScore>(received);
			Assert.Equal(".NewHighScoreMessage", message.messageType);
			Assert.Equal("Player_CampaignScore", message.leaderboardName);
			Assert.Equal(40, message.youValue);
			Assert.Equal(1, message.youRank);
			Assert.Contains(message, gs.messageList);

			gs.MessagesDismissAndRemove(message);
			gs.MessagesGetList();
			// After the list is fetched again, the message is looked for by ID, not by reference.
			Assert.DoesNotContain(gs.messageList, m => m.ID == message.ID);
		}

		[Fact]
		public void FailedRequestsReachTheFailurePath()
		{
			bool failed = false;
			// With no sign-in yet, the query takes its failure path. Wrong credentials then log
			// only auth False, and an unknown challenge fails even when signed in.
			gs.LeaderboardsAroundMe("Player_CampaignScore", "", l => { }, () => failed = true);
			Assert.True(failed);

			gs.Authenticate("nobody", "wrong");
			Assert.Equal(new[] { "auth False" }, log);
			Assert.False(gs.isAuthenticated);

			failed = false;
			gs.AuthenticateByDeviceID();
			gs.ChallengesAcceptByID("no-such-challenge", () => { }, () => failed = true);
			Assert.True(failed);
		}
	}
}
