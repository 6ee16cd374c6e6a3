/*
 * Tests services and models without loading real scenes: store purchases that pay only after
 * TestApprove, award progress and rewards, option volumes kept through prefs, localization falling
 * back to the key, a language change that reloads the scene, and a context that starts the
 * services. The scene test swaps Engine.sceneBuilder for a stub and always puts the old builder
 * back.
 */
using System;
using System.Collections.Generic;
using GameSparks.Core;
using LorvoTix.Shadow;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// An empty context: adding this component is enough to bring up the services checked in
	/// AContextStartsEveryService.
	/// </summary>
	public class TestContext : ContextView<TestContext> { }

	public class ServicesTests : EngineTest
	{
		[Fact]
		public void APurchaseAnswersUnpaidUnlessTheTestMarksItPaid()
		{
			GS.Reset();
			// The pack is registered as a virtual good on the backend before sign-in so the
			// purchase has something to grant.
			GS.AddVirtualGood("CoinsPack_1", Application.identifier + ".coinspack_1");
			IService_GameSparks.instance.AuthenticateByDeviceID();
			Command<Command_InitializedProducts>.Instantiate();
			var store = IService_Unity.instance;
			store.Initialize(ModelHost_Products.instance.valueCollection);
			Assert.True(store.isInitialized);

			var pack = ModelHost_Products.instance.GetItem("CoinsPack_1");
			Assert.Equal("CoinsPack 1", pack.headerText);
			var bought = new List<string>();
			Action<string, bool> onBought = (id, ok) => bought.Add(id + " " + ok);
			store.onPurchaseProduct += onBought;
			int counter = pack.sidCounter.value;

			// Unapproved, the purchase raises no event and leaves the pack's counter unchanged.
			store.Buy(pack);
			Assert.Empty(bought);
			Assert.Equal(counter, pack.sidCounter.value);

			// After approval the same purchase reports success once and adds one to the counter.
			UnityPurchasing.TestApprove("CoinsPack_1");
			store.Buy(pack);
			Assert.Equal(new[] { "CoinsPack_1 True" }, bought);
			Assert.Equal(counter + 1, pack.sidCounter.value);

			// The backend keeps the pack: restoring hands it on again.
			bought.Clear();
			// Restoring raises the purchase event again with success, because the backend kept the
			// pack.
			store.RestoreProducts();
			store.onPurchaseProduct -= onBought;
			Assert.Equal(new[] { "CoinsPack_1 True" }, bought);
		}

		[Fact]
		public void AnAwardReportsItsPercentAndHandsOnEachReward()
		{
			// Goals at 10 and 20 counts with rewards 5 and 50; with no type in the JSON, each
			// reward is reported as Coins.
			var award = new ModelItem_Award(new JSONObject("{\"Name\":\"Test_Award\",\"Finish\":[10,20],\"Reward\":[5,50]}"));
			var rewards = new List<string>();
			award.onRewardProgressComplete += (type, amount) => rewards.Add(type + " " + amount);

			// Count 4 of the first goal 10 is 40% of the level and 4 of the final 20 is 20% of the
			// award.
			award.IncCounter(4);
			Assert.Equal(40f, award.levelPercentCompleted);
			Assert.Equal(20.0, award.awardPercentCompleted);
			Assert.Empty(rewards);

			// Count 15 passes 10, so reward 5 is paid and the level becomes 10 to 20: (15 - 10) /
			// 10 is 50%.
			award.IncCounter(11);
			Assert.Equal(new[] { "Coins 5" }, rewards);
			Assert.Equal(50f, award.levelPercentCompleted);
			Assert.Equal(20, award.finish);

			// Count 20 reaches the last goal, so reward 50 is paid and the award is 100% and
			// passed.
			award.IncCounter(5);
			Assert.Equal(new[] { "Coins 5", "Coins 50" }, rewards);
			Assert.Equal(100.0, award.awardPercentCompleted);
			Assert.Equal(ModelItem_Award.AwardStatusPassed, award.stringCurrentReward);

			var stars = ModelHost_Awards.instance.GetItem("PlayerGotStars");
			int before = stars.sidCounter.value;
			// The host version of IncCounter adds to the award item that matches the enum name.
			ModelHost_Awards.instance.IncCounter(ModelItem_Award.Counters.PlayerGotStars, 3);
			Assert.Equal(before + 3, stars.sidCounter.value);
		}

		[Fact]
		public void OptionVolumesPersistAndFireOnChange()
		{
			var options = new ModelHost_Options();
			float heard = -1f;
			int changes = 0;
			options.soundVolume.onChange += v => heard = v;
			options.onChange += () => changes++;
			// The volume's own event receives the new value, and the host's event fires once for
			// each of the two changes.
			options.soundVolume.SetValue(0.25f);
			options.musicVolume.SetValue(0.5f);
			Assert.Equal(0.25f, heard);
			Assert.Equal(2, changes);

			// Save writes to the prefs file and Reload reads it back, so the new host sees only
			// what was stored.
			ShadowPrefs.Save();
			PlayerPrefs.Reload();
			var again = new ModelHost_Options();
			Assert.Equal(0.25f, again.soundVolume.value);
			Assert.Equal(0.5f, again.musicVolume.value);
		}

		[Fact]
		public void LocalizationAnswersTheTextOrTheKey()
		{
			var local = IServiceLocalization_Local.instance;
			// A known key gives its text and an unknown key gives back the key unchanged.
			Assert.Equal("Passed", local.Get("AwardStatus_Passed"));
			Assert.Equal("No_Such_Key", local.Get("No_Such_Key"));
		}

		[Fact]
		public void SetLangReloadsTheActiveScene()
		{
			// The real builder is saved and restored in finally so later tests do not inherit the
			// stub.
			var builder = Engine.sceneBuilder;
			int built = 0;
			// The stub only makes a named root object and counts builds, which is enough to see a
			// reload.
			Engine.sceneBuilder = name => { new GameObject("root-" + name); built++; return true; };
			try
			{
				Engine.LoadScene("Campaign");
				var root = GameObject.Find("root-Campaign");
				IServiceLocalization_Local.instance.SetLang("English");
				Frames(1);
				// Two builds are the first load and the reload caused by SetLang one frame later.
				Assert.Equal(2, built);
				Assert.Equal("Campaign", Engine.activeScene);
				// The first root was destroyed by the reload, and a new root with the same name
				// replaces it.
				Assert.False(root);
				Assert.True(GameObject.Find("root-Campaign"));
			}
			finally { Engine.sceneBuilder = builder; }
		}

		[Fact]
		public void AContextStartsEveryService()
		{
			var context = new GameObject("context").AddComponent<TestContext>();
			Assert.True(IService_Unity.instance.isInitialized);
			Assert.True(IService_GameSparks.instance.isInitialized);
			Assert.True(IService_Facebook.instance.isInitialized);
			Assert.False(IService_Facebook.instance.isAuthenticated);
			Assert.NotNull(ModelHost_Options.instance);
			Assert.NotNull(ModelHost_Awards.instance.GetItem("PlayerGotCoins"));
			// One frame before and one after Destroy let the context start and then be torn down
			// inside the test.
			Frames(1);
			UnityEngine.Object.Destroy(context.gameObject);
			Frames(1);
		}
	}
}
