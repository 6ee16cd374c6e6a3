/*
 * Drives whole game scenes through the engine host and checks what the player would see. Each test
 * calls Start to reset the backend and prefs and enter a scene online, then acts with Run (clicks,
 * toggles, touches) and advances frames with Frames before reading views, models and services.
 * Shown, View and Coins are the read helpers, and FindMatch carries the multiplayer search into
 * Gameplay for the match tests. Order matters throughout: a change such as reachability or a
 * backend answer is only visible after enough frames have run.
 */
using System.IO;
using System.Linq;
using GameSparks.Core;
using LorvoTix.BattleTime.Gameplay;
using LorvoTix.Shadow;
using MiroLor;
using MiroLor.BattleTime;
using UnityEngine;
using Xunit;
using Host = Example.Host;
using LXC = LorvoTix.BattleTime.Campaign;
using LXM = LorvoTix.BattleTime.Multiplayer;
using ContextView_Common = LorvoTix.BattleTime.ContextView_Common;

namespace Game.Tests
{
	public class PixelArtTests : EngineTest
	{
		// A fresh player on a fresh backend, online, in the named scene after a second.
		static void Start(string scene, System.Action before = null)
		{
			// The backend and the prefs are wiped first, so each test begins as a new player
			// whatever earlier tests stored.
			GS.Reset();
			ShadowPrefs.DeleteAll();
			// The hook runs after both resets but before the scene plays, so anything it writes
			// into a model is already in place when the scene starts.
			if (before != null) before();
			// Reachability is set before Play so the scene's first poll sees the game as online;
			// tests that go offline change it afterwards.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Host.Play(scene);
			Frames(40);
		}

		static void Run(string line) { Host.Run(line, TextWriter.Null); }

		// An active object named NAME, or "PARENT/NAME".
		static bool Shown(string path)
		{
			// Only the first and last parts are compared, so "Warrior/buttonSkillUp" matches an
			// active buttonSkillUp whose direct parent is named Warrior. A two-part path never
			// matches an object without a parent, and any middle parts are ignored.
			var names = path.Split('/');
			return Engine.sceneObjects.Any(g => g.activeInHierarchy && g.name == names[names.Length - 1]
				&& (names.Length == 1 || g.transform.parent && g.transform.parent.name == names[0]));
		}

		/// <summary>
		/// Returns the first instance found, so it is only reliable when a scene holds one view of
		/// that type.
		/// </summary>
		static T View<T>() where T : Object { return Object.FindObjectOfType<T>(); }

		static int Coins { get { return Model_Wallet.instance.CashCoins; } }

		[Fact]
		public void TheInternetFlagIsSharedByTheScenes()
		{
			// The flag is cleared first so the check after Start proves the Campaign scene set it,
			// not an earlier test.
			ContextView_Common.internetPossiblyAvailable = false;
			Start("Campaign");
			// Both flags are true after one scene's poll, which is what makes the next scene's
			// check meaningful.
			Assert.True(ContextView_Common.internetPossiblyAvailable && MiroLor.MiroLor.internetPossiblyAvailable);

			// The next scene knows at once, before its own poll.
			Load("Multiplayer");
			// Only Load's single frame has run, far fewer than the 40 a poll needs, so the shop
			// buttons must come from the shared flag.
			Assert.True(Shown("buttonShopOn"));
			Assert.False(Shown("buttonShopOff"));
		}

		static void Load(string scene)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
			// One frame is enough for the requested scene to become the active one; the assert
			// fails fast if it does not.
			Frames(1);
			Assert.Equal(scene, Engine.activeScene);
		}

		[Fact]
		public void TheControlsFollowTheOnlineState()
		{
			Start("Multiplayer");
			bool? told = null;
			// Nullable so that Assert.False(told) fails when the event never fired instead of
			// passing on a default false.
			System.Action<bool> listener = online => told = online;
			MiroLor.MiroLor.internetStatus += listener;

			// Going offline is noticed only after the same 40 frames a poll takes in Start.
			Application.internetReachability = NetworkReachability.NotReachable;
			Frames(40);
			Assert.False(Shown("buttonShopOn"));
			Assert.True(Shown("buttonShopOff"));
			// Offline, the shop button is both swapped for its off version and disabled.
			Assert.False(View<LXM.ViewPanel_MultiplayerControls>().buttonShopOff.isEnabled);
			Assert.False(told);

			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Frames(40);
			MiroLor.MiroLor.internetStatus -= listener;
			Assert.True(Shown("buttonShopOn"));
			Assert.False(Shown("buttonShopOff"));
			Assert.True(told);
		}

		[Fact]
		public void TheConnectPromptConnectsOrIsNotShownAgain()
		{
			Start("Campaign");
			var facebook = IService_Facebook.instance;
			// The prompt flow below depends on this start state: the service is initialised but
			// nobody is signed in.
			Assert.True(facebook.isInitialized && !facebook.isAuthenticated);

			Run("click buttonFacebook");
			Assert.Equal("Facebook", View<ViewPanel_DialogBox>().labelHeader.text);
			Assert.True(Shown("toggleDontShow"));
			// Toggling the box writes 1 into the option at once, before the dialog is accepted.
			Run("toggle toggleDontShow on");
			Assert.Equal(1, ModelHost_Options.instance.dontShowConnectFacebook.value);
			Assert.True(Shown("buttonAccept"));

			// Connect signs in (no Facebook user here, so the log-in comes back cancelled).
			var answers = new System.Collections.Generic.List<bool>();
			// Collects each sign-in result in order; exactly one false is expected, so a second
			// callback would fail the test.
			System.Action<bool> onAuthenticated = answers.Add;
			facebook.onAuthenticated += onAuthenticated;
			Run("click buttonAccept");
			// The handler is removed after five frames and before the asserts, so the list holds
			// only what this click caused.
			Frames(5);
			facebook.onAuthenticated -= onAuthenticated;
			Assert.Equal(new[] { false }, answers);
			Assert.False(Shown("labelMessage"));
		}

		/// <summary>
		/// GetComponentsInChildren skips inactive objects by default, so only visible rows are
		/// read, in hierarchy order.
		/// </summary>
		static string[] Rows(GameObject list)
		{
			return list.GetComponentsInChildren<LXC.Item_Leader>().Select(i => i.labelScore.text).ToArray();
		}

		[Fact]
		public void TheLeaderboardRowsAreRebuiltOnEachAnswerAndClearedOnFailure()
		{
			Start("Campaign");
			var view = View<LXC.ViewPanel_Navigator>();
			// No score has been posted yet, so the campaign list starts with no rows.
			Assert.Empty(Rows(view.itemLeaderCampaignRankList));

			IService_GameSparks.instance.LeaderboardsUpdateByName("Player_CampaignScore", 500);
			IService_GameSparks.instance.LeaderboardsUpdateByName("Player_MissionScore", 300, "1");
			Frames(10);
			Assert.Equal(new[] { "500" }, Rows(view.itemLeaderCampaignRankList));
			Assert.Equal(new[] { "300" }, Rows(view.itemLeaderMissionRankList));

			// Setting the same mission number again asks again, and the list still holds one row:
			// the answer replaces the rows rather than appending to them.
			ModelHost_Missions.instance.currMissionNum = 1;
			Frames(10);
			Assert.Equal(new[] { "300" }, Rows(view.itemLeaderMissionRankList));

			// After the backend reset the mission score is gone, so the next mission request
			// clears that list, while the campaign list, which is not asked again, keeps its row.
			GS.Reset();
			ModelHost_Missions.instance.currMissionNum = 1;
			Frames(10);
			Assert.Empty(Rows(view.itemLeaderMissionRankList));
			Assert.Equal(new[] { "500" }, Rows(view.itemLeaderCampaignRankList));
		}

		static int Counter(string name) { return ModelHost_Awards.instance.GetItem(name).sidCounter.value; }

		[Fact]
		public void AcceptedUpgradesPayAndCountAndAShortPurseOffersTheShop()
		{
			// Coin trace: the player starts with 1000, an accepted skill up leaves 500, a rejected
			// boost changes nothing, an accepted boost leaves 0, and with 0 coins the Archer's
			// skill up only opens the shop.
			Start("Campaign");
			var warrior = ModelHost_Heroes.instance.GetItem("Warrior");
			Run("click buttonHeroes");

			// Clicking the upgrade opens a confirm dialog; the coins change only when buttonAccept
			// is clicked.
			Run("click Warrior/buttonSkillUp");
			Run("click buttonAccept");
			Assert.Equal(500, Coins);
			Assert.Equal(1, warrior.skillLevel);
			Assert.Equal(1, Counter("PlayerGotSkillUps_All"));

			Run("click Warrior/buttonBoostUp");
			Run("click buttonReject");
			Assert.Equal(500, Coins);
			Run("click Warrior/buttonBoostUp");
			Run("click buttonAccept");
			Assert.Equal(0, Coins);
			Assert.Equal(1, warrior.boostLevel);
			Assert.Equal(1, Counter("PlayerGotBoostUps_All"));

			Run("click Archer/buttonSkillUp");
			Assert.Equal("Not enough coins", View<ViewPanel_DialogBox>().labelHeader.text);
			Run("click buttonAccept");
			// Accepting the short-purse dialog switches the layout to the products shop and spends
			// nothing.
			Assert.Equal(Layout_Name.Campaign_Products, Command_SwitchLayout.instance.currLayout);
			Assert.Equal(0, Coins);
			Assert.Equal(0, ModelHost_Heroes.instance.GetItem("Archer").skillLevel);
		}

		[Fact]
		public void TheShopSellsOnlineAndTellsWhenTheConnectionGoes()
		{
			Start("Campaign");
			Run("click buttonShop");
			Assert.True(View<MiroLor.BattleTime.Campaign.ViewPanel_Products>().activeCurrent);
			Run("click CoinsPack_1/buttonBuy");
			Frames(5);
			// Unapproved, the purchase pays nothing and the coins stay at the starting 1000.
			Assert.Equal(1000, Coins);
			// Paid only when the test says so: the pack's coins come through the purchase command.
			GS.AddVirtualGood("CoinsPack_1", Application.identifier + ".coinspack_1");
			UnityEngine.Purchasing.UnityPurchasing.TestApprove("CoinsPack_1");
			Run("click CoinsPack_1/buttonBuy");
			Frames(5);
			// 50,000 coins, and 100 more for the coins award's first goal (10,000 coins got).
			Assert.Equal(51100, Coins);

			// Dropping the connection while the shop is open brings up the "No connection" dialog
			// and deactivates the products panel once the 40-frame poll has run.
			Application.internetReachability = NetworkReachability.NotReachable;
			Frames(40);
			Assert.Equal("No connection", View<ViewPanel_DialogBox>().labelHeader.text);
			Assert.False(View<MiroLor.BattleTime.Campaign.ViewPanel_Products>().activeCurrent);
		}

		[Fact]
		public void ThePassedMissionsOpenTheirNeighbours()
		{
			// The hook runs before the scene starts, so mission 1's difficulty record is already
			// set when the map is built; with it, missions 1 and 2 show and mission 3 does not.
			Start("Campaign", () => ModelHost_Missions.instance.GetMission(1).sidDifficulty.MaxValue(0));
			Assert.True(Shown("Mission_01/button") && Shown("Mission_02/button"));
			Assert.False(Shown("Mission_03/button"));
			Assert.True(ModelHost_Missions.instance.GetMission(2).availability);

			Run("click Mission_02/button");
			Frames(1);
			Assert.Equal(2, ModelHost_Missions.instance.currMissionNum);
			// Accepts Gameplay either from missingScene, when that is non-null, or from the active
			// scene.
			Assert.Equal("Gameplay", Engine.missingScene ?? Engine.activeScene);
		}

		[Fact]
		public void TheProfileResetStartsTheCampaignOver()
		{
			Start("Campaign");
			Run("click buttonHeroes");
			Run("click Warrior/buttonSkillUp");
			Run("click buttonAccept");
			Run("click Warrior/buttonBoostUp");
			Run("click buttonAccept");
			Frames(30);
			Assert.Equal(0, Coins);

			Run("click buttonProfile");
			Frames(2);
			Run("click buttonReset");
			// The reset click alone only asks for confirmation; nothing changes until
			// buttonAccept.
			Assert.Equal(0, Coins);
			Run("click buttonAccept");
			Frames(2);
			// Accepting reloads Campaign with the starting 1000 coins, no upgrades and the wallet
			// label redrawn.
			Assert.Equal("Campaign", Engine.activeScene);
			Assert.Equal(1000, Coins);
			Assert.Equal(0, ModelHost_Heroes.instance.GetItem("Warrior").skillLevel);
			Assert.Equal("1,000[Currency_Coins]", View<LXC.ViewPanel_Navigator>().itemWalletCurrencyCoins.labelCash.text);

			// The backend was reset too: the next sync brings no old progress back.
			Run("click buttonHeroes");
			Run("click Warrior/buttonSkillUp");
			Run("click buttonAccept");
			// Sixty frames give the backend sync time to answer. 500 is 1000 less one skill up,
			// and a boost level of 0 shows the pre-reset boost did not come back.
			Frames(60);
			Assert.Equal(500, Coins);
			Assert.Equal(0, ModelHost_Heroes.instance.GetItem("Warrior").boostLevel);
		}

		[Fact]
		public void ARewardedVideoSpinsTheSlotsAndTheirRewardIsCredited()
		{
			Start("Campaign");
			// Read before the reward because the award counter is compared by how much it grows,
			// not by an absolute value.
			int got = Counter("PlayerGotCoins");
			// Calling the reward callback directly stands for a finished video; the layout
			// switches to the slots at once, with no frame run.
			IService_IronSource.instance.onRewarded("Coins", 1);
			Assert.Equal(Layout_Name.Common_Slots, Command_SwitchLayout.instance.currLayout);
			Frames(70);
			var slots = View<ViewPanel_Slots>().slots;
			// The cell at index slotsX * centerY is taken as the winner; every slot that NeedsStop
			// must stop on its sprite.
			var won = slots[Model_Slots.slotsX * Model_Slots.centerY].model;
			Assert.All(slots.Where(s => s.NeedsStop()), s => Assert.Equal(won.spriteName, s.model.spriteName));
			// The same reward is added to both the starting 1000 coins and the coins award
			// counter.
			Assert.Equal(1000 + won.reward, Coins);
			Assert.Equal(got + won.reward, Counter("PlayerGotCoins"));
			// Seventy more frames take the slots layout back to the campaign map.
			Frames(70);
			Assert.Equal(Layout_Name.Campaign_Map, Command_SwitchLayout.instance.currLayout);
		}

		// From Multiplayer: each battle type looks for its opponents, leaving the search for the
		// next; one vs one is kept until a bot fills the match, its session is ready and the
		// multiplayer battle loads.
		static Model_LevelHost FindMatch()
		{
			Start("Multiplayer");
			var types = new[] { "OneVSOne", "OneVSTwo", "OneVSThree" };
			// Runs i from 2 down to 0, so OneVSThree and OneVSTwo are searched first and OneVSOne,
			// the search that is kept, comes last.
			for (int i = types.Length - 1; i >= 0; i--)
			{
				Run("click buttonFight");
				Assert.True(Shown("buttonBattle" + types[i]));
				Run("click buttonBattle" + types[i]);
				// The cast relies on the battle type enum having the same order as the names
				// array, OneVSOne first.
				Assert.Equal((IService_GameSparks.MultiplayerBattleType)i, IService_GameSparks.instance.battleType);
				Assert.False(Shown("buttonBattle" + types[i]));
				// The header counts i + 1 opponents, for example "Looking for 3 opponent(s)..."
				// when i is 2.
				Assert.Equal("Looking for " + (i + 1) + " opponent(s)...", View<LXM.ViewPanel_FindOpponents>().labelHeader.text);
				// Each search runs for 100 frames before the next button replaces it; the 100
				// frames after the loop let the last search load Gameplay.
				Frames(100);
			}
			Frames(100);
			Assert.Equal("Gameplay", Engine.activeScene);
			return Model_LevelHost.instance;
		}

		[Fact]
		public void AFoundMatchStartsItsSessionAndThenTheMultiplayerBattle()
		{
			var level = FindMatch();
			var service = IService_GameSparks.instance;
			// Every player in the session has a non-AI side in the level, looked up by peerId.
			Assert.True(service.isMultiplayerBattle && service.IsAllPlayersReady());
			Assert.All(service.SessionInfo.players, player => Assert.False(level.players[player.peerId].AI));

			// A tap on home and one on a neutral building send an army, over the session too: the bot sends it back.
			int packets = 0;
			// Counts every packet that arrives from the session while the two touches are handled.
			System.Action<GameSparks.RT.RTPacket> count = packet => packets++;
			service.onRecievedPacket += count;
			Run("click buttonClose");
			// The source is the first building the human owns and the target is the first building
			// with playerID 0.
			LevelVO_Building home = level.listOfBuildings.First(b => b.playerID == level.humanID), to = level.listOfBuildings.First(b => b.playerID == 0);
			// The source is touched first and the target second; each touch is the building
			// position plus the offsets 640 and 360, cast to int.
			Run("touch rootInput " + (640 + (int)home.position.x) + " " + (360 + (int)home.position.y));
			Run("touch rootInput " + (640 + (int)to.position.x) + " " + (360 + (int)to.position.y));
			Frames(2);
			service.onRecievedPacket -= count;
			// Exactly one packet comes back and exactly one army exists, so the returned packet
			// does not start a second army.
			Assert.Equal(1, packets);
			Assert.Single(level.listOfArmies);

			// Leaving for Campaign ends the multiplayer battle state.
			Load("Campaign");
			Assert.False(service.isMultiplayerBattle);
		}

		// A match that another player opened makes the player its second peer, whose side is the human's.
		[Fact]
		public void TheHumanSideIsThePlayersOwnPeer()
		{
			Start("Multiplayer");
			var service = IService_GameSparks.instance;
			// The real device id is saved so the player can sign back in after another device
			// opens the match.
			string device = GS.DeviceId;
			GS.DeviceId = "device-other";
			service.AuthenticateByDeviceID();
			// The other device opens a Battle_2 match that the player then joins.
			new GameSparks.Api.Requests.MatchmakingRequest().SetMatchShortCode("Battle_2").Send(null);
			GS.DeviceId = device;
			// Signing in again with the saved id makes the following clicks the player's own.
			service.AuthenticateByDeviceID();
			Run("click buttonFight");
			Run("click buttonBattleOneVSOne");
			Frames(2);

			// The other player joins with its own token, peer 1's.
			var other = new GameObject("other").AddComponent<GameSparksRTUnity>();
			// Kept across scene loads so the second client stays connected while Gameplay loads.
			Object.DontDestroyOnLoad(other.gameObject);
			// Connects with the player's own session token after its "/2" is swapped for "/1".
			other.Configure("127.0.0.1", service.SessionInfo.port, service.SessionInfo.accessToken.Replace("/2", "/1"), null, null, null, null);
			other.Connect();
			Frames(5);
			Assert.Equal("Gameplay", Engine.activeScene);
			// The player joined second, so the human side is 2, not 1.
			Assert.Equal(2, Model_LevelHost.instance.humanID);
		}

		[Fact]
		public void AnAttackPacketMovesOnlyTheSendersOwnSide()
		{
			var level = FindMatch();
			// The bot's building has playerID 2, the player's has 1 and the target is a building
			// with playerID 0.
			LevelVO_Building bots = level.listOfBuildings.First(b => b.playerID == 2), mine = level.listOfBuildings.First(b => b.playerID == 1);
			LevelVO_Building to = level.listOfBuildings.First(b => b.playerID == 0);

			// The bot (peer 2) sends each packet back as its own.
			Command<Command_Network>.instance.Execute(bots, to);
			Frames(1);
			Assert.Equal(new[] { 2 }, level.listOfArmies.Select(army => army.playerID));
			// This order for side 1 comes back from peer 2 as well, so it moves nothing and the
			// army count stays at one.
			Command<Command_Network>.instance.Execute(mine, to);
			Frames(1);
			Assert.Single(level.listOfArmies);
		}
	}
}
