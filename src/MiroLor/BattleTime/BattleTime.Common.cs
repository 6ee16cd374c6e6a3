/*
 * Static registry of the game's shared singletons and enums. Binding first calls the MiroLor and
 * BlitzFramework Instance methods, then caches the player, wallet, options, host, command and
 * signal singletons in static properties. Other code reads these properties instead of each type's
 * instance. The properties stay null until Binding has run, and only members of this class can
 * assign them.
 */
using System;

namespace MiroLor.BattleTime
{
	public static class Common
	{
		public enum Scenes
		{
			Main,
			Menu,
			Game
		}

		public enum Prefs
		{
			Version
		}

		public enum Version
		{
			V000,
			V100,
			V110
		}

		/// <summary>
		/// MiroLor and BlitzFramework Instance are called before any model, command or signal
		/// singleton is read and stored.
		/// </summary>
		public static void Binding()
		{
			MiroLor.Instance();
			global::MiroLor.BlitzFramework.BlitzFramework.Instance();
			Player = Model_Player.instance;
			Options = ModelHost_Options.instance;
			Wallet = Model_Wallet.instance;
			Dialogs = ModelHost_Dialogs.instance;
			Heroes = ModelHost_Heroes.instance;
			Notes = ModelHost_Notes.instance;
			Missions = ModelHost_Missions.instance;
			Tutorials = ModelHost_Tutorials.instance;
			PurchaseProduct = Command_PurchaseProduct.instance;
			SwitchLayout = Command_SwitchLayout.instance;
			ShowTutorial = Signal_ShowTutorial.instance;
			ShowDialog = Signal_ShowDialog.instance;
		}

		#region Getters & Setters
		/// <summary>
		/// Always returns the same fixed skin name, "PixelArt"; nothing in this class changes it.
		/// </summary>
		public static string skin
		{
			get { return "PixelArt"; }
		}

		public static Model_Player Player { get; private set; }
		public static ModelHost_Options Options { get; private set; }
		public static Model_Wallet Wallet { get; private set; }
		public static ModelHost_Dialogs Dialogs { get; private set; }
		public static ModelHost_Heroes Heroes { get; private set; }
		public static ModelHost_Notes Notes { get; private set; }
		public static ModelHost_Missions Missions { get; private set; }
		public static ModelHost_Tutorials Tutorials { get; private set; }
		public static Command_PurchaseProduct PurchaseProduct { get; private set; }
		public static Command_SwitchLayout SwitchLayout { get; private set; }
		public static Signal_ShowTutorial ShowTutorial { get; private set; }
		public static Signal_ShowDialog ShowDialog { get; private set; }
		#endregion
	}
}
