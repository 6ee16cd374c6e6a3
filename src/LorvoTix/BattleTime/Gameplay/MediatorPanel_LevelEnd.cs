using System;
using LorvoTix.Shadow;
using MiroLor;
using MiroLor.BattleTime;
using UnityEngine.SceneManagement;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The level end, shown on Gameplay_Victory and Gameplay_Defeat. When the battle ends it
    /// books the result, then switches to its layout: the standings of the sides that took part
    /// (units killed, buildings captured), the human side's score and, after a victory, the
    /// mission's rewards for the difficulty played, credited to the wallet, the difficulty
    /// recorded and the next mission opened and made current. Replay plays the mission again,
    /// Next returns to the campaign.
    /// </summary>
    public class MediatorPanel_LevelEnd : Mediator_Panel<ViewPanel_LevelEnd>
    {
        /// <summary>
        /// Sides holding a building when the level loaded.
        /// </summary>
        bool[] _inPlay = new bool[5];

        Model_LevelHost level { get { return Model_LevelHost.instance; } }

        protected override void OnPrep()
        {
            base.OnPrep();
            SetDelegate(view.buttonReplay, "OnClickButtonReplay");
            SetDelegate(view.buttonNext, "OnClickButtonNext");
            Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;
            level.levelLoaded.Listener += OnLevelLoaded;
            level.levelPassed.Listener += OnVictory;
            level.levelFailed.Listener += OnDefeat;
        }

        protected override void OnFree()
        {
            base.OnFree();
            DelDelegate(view.buttonReplay);
            DelDelegate(view.buttonNext);
            Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;
            level.levelLoaded.Listener -= OnLevelLoaded;
            level.levelPassed.Listener -= OnVictory;
            level.levelFailed.Listener -= OnDefeat;
        }

        void OnLevelLoaded()
        {
            _inPlay = new bool[5];
            foreach (LevelVO_Building building in level.listOfBuildings) _inPlay[building.playerID] = true;
        }

        void OnVictory()
        {
            UpdateStats(true);
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Victory);
        }

        void OnDefeat()
        {
            UpdateStats(false);
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Defeat);
        }

        /// <summary>
        /// A side's value, or -1 for a side that took no part.
        /// </summary>
        int[] Standings(LevelVO_Player.Counters counter)
        {
            int[] values = new int[4];
            for (int i = 0; i < 4; i++) values[i] = _inPlay[i + 1] ? level.Player(i + 1).GetCounter(counter) : -1;
            return values;
        }

        void UpdateStats(bool victory)
        {
            ModelItem_Mission mission = level.mission;
            ModelItem_Mission.Difficulty difficulty = level.currDifficulty;
            LevelVO_Player human = level.humanPlayer;
            int kills = human.GetCounter(LevelVO_Player.Counters.KilledUnits_All);
            int grabs = human.GetCounter(LevelVO_Player.Counters.CapturedBuildings_All);
            // Units count once, buildings ten times, all times the difficulty's rank (1 to 5).
            int score = (kills + 10 * grabs) * ((int)difficulty + 1);
            int coins = victory ? mission.GetRewardCoins(difficulty) : 0;
            int stars = victory ? mission.GetRewardStars(difficulty) : 0;

            view.labelHeader.text = IServiceLocalization_Local.instance.Get(victory ? "LevelEnd_Header_Victory" : "LevelEnd_Header_Defeat");
            view.labelStatus.text = ShadowTools.TryFormat(IServiceLocalization_Local.instance.Get("LevelEnd_Status"), mission.num, mission.GetDifficultyTitle(difficulty), level.stringLevelTime);
            view.itemKilledUnits.Init(IServiceLocalization_Local.instance.Get("LevelEnd_KilledUnits"), Standings(LevelVO_Player.Counters.KilledUnits_All));
            view.itemCapturedBuildings.Init(IServiceLocalization_Local.instance.Get("LevelEnd_CapturedBuildings"), Standings(LevelVO_Player.Counters.CapturedBuildings_All));
            view.itemLevelEndScore.score = score;
            view.itemLevelEndScore.coins = coins;
            view.itemLevelEndScore.stars = stars;

            if (victory)
            {
                Command<Command_PurchaseProduct>.instance.Execute((int)Model_Wallet.Currency.Coins, coins);
                Command<Command_PurchaseProduct>.instance.Execute((int)Model_Wallet.Currency.Stars, stars);
                mission.sidDifficulty.MaxValue((int)difficulty);
                ModelItem_Mission next = ModelHost_Missions.instance.GetMission(mission.num + 1);
                if (next != null)
                {
                    next.sidAvailability.MaxValue(1);
                    ModelHost_Missions.instance.currMissionNum = next.num;
                }
                IService_GameSparks.instance.LeaderboardsUpdateByName("Player_MissionScore", score, mission.num.ToString());
                IService_GameSparks.instance.LeaderboardsUpdateByName("Player_CampaignScore", score);

                ModelHost_Awards.instance.IncCounter(ModelItem_Award.Counters.LevelPassed);
                ModelHost_Awards.instance.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_All);
                ModelHost_Awards.instance.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_Simple + (int)difficulty);
                Model_Player.instance.sidEventSpecialPackHelp.SetValue(0);
            }
            else
            {
                ModelHost_Awards.instance.IncCounter(ModelItem_Award.Counters.LevelFailed);
                Model_Player.instance.sidEventSpecialPackHelp.IncValue(2);
            }
            if (mission.num >= 5) Model_Player.instance.sidEventSpecialPackSale.MaxValue(1);

            // The side's counters feed the player's award counters of the same name.
            foreach (LevelVO_Player.Counters counter in Enum.GetValues(typeof(LevelVO_Player.Counters)))
            {
                ModelItem_Award.Counters award;
                if (Enum.TryParse("Player" + counter, out award)) ModelHost_Awards.instance.IncCounter(award, human.GetCounter(counter));
            }
        }

        void OnClickButtonReplay()
        {
            // A victory made the next mission current: the replay is of this one.
            ModelHost_Missions.instance.currMissionNum = level.mission.num;
            SceneManager.LoadScene("Gameplay");
            Model_Player.instance.sidEventSpecialPackHelp.IncValue(1);
        }

        void OnClickButtonNext()
        {
            SceneManager.LoadScene("Campaign");
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            if (layout == Layout_Name.Gameplay_Victory || layout == Layout_Name.Gameplay_Defeat) view.Show();
            else view.Hide();
        }
    }
}
