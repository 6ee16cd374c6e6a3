/*
 * Connects the level screen's view to the running level. On registration it picks a random map
 * track, subscribes to layout, level and option signals and to pointer events on view.rootInput;
 * on removal it unsubscribes the same set. When the level loads it binds decor sprites and sets
 * ground mirroring and the atlas index, and capture or attack events in missions 1 to 4 raise
 * one-time tutorials. Clicks toggle own buildings and drags add them; releasing over another
 * player's building or double-clicking an own one sends the selection. Victory or defeat folds the
 * level's counters into persistent rewards and awards, swaps music and switches layout, which
 * pauses the battle through SwitchLayout.
 */
using Model_Tutorial = LorvoTix.Shadow.ModelItem_Tutorial;
using UnityEngine;

namespace MiroLor.Blitz.Game { public class MediatorLayout_Level : Mediator_Layout<ViewLayout_Level> {
#region General

    public MediatorLayout_Level() {}

    protected override void OnRegister() {
        base.OnRegister();

        //play music
        if (view.audioSourceMusic) {
            // Only results 0, 1 and 2 pick a clip below; any other result, or an unassigned clip
            // in the chosen slot, leaves the music source silent. Each branch delays playback by
            // half a second.
            int musicType = ShadowMath.RandomValue(3);
            if (musicType == 0 && view.musicMap1) {
                view.audioSourceMusic.clip = view.musicMap1;
                view.audioSourceMusic.PlayDelayed(0.5f);
            }
            if (musicType == 1 && view.musicMap2) {
                view.audioSourceMusic.clip = view.musicMap2;
                view.audioSourceMusic.PlayDelayed(0.5f);
            }
            if (musicType == 2 && view.musicMap3) {
                view.audioSourceMusic.clip = view.musicMap3;
                view.audioSourceMusic.PlayDelayed(0.5f);
            }
        }

        // Each subscription here is mirrored by a removal in OnRemove; a handler added here
        // without its removal would stay attached to the shared signal after this mediator is
        // removed.
        Common.SwitchLayout.Listener += SwitchLayout;
        Game  .Level.levelLoaded.Listener += LoadedMap;

        Game  .Level.attkBuilding.Listener += OnAttkBuilding;
        Game  .Level.lostBuilding.Listener += OnLostBuilding;
        Game  .Level.grabBuilding.Listener += OnGrabBuilding;

        Game  .Level.   levelPassed.   Listener += OnVictory;
        Game  .Level.   levelFailed.   Listener += OnDefeat;

        // All pointer handlers hang off the single view.rootInput object, so every click, drag and
        // press on the battlefield arrives here and is resolved to a building by position, not by
        // the object hit.
        UIEventListener.Get(view.rootInput).onClick  += OnClick;
        UIEventListener.Get(view.rootInput).onDoubleClick  += OnDoubleClick;
        UIEventListener.Get(view.rootInput).onDragStart += OnDragStart;
        UIEventListener.Get(view.rootInput).onDrag += OnDrag;
        UIEventListener.Get(view.rootInput).onDragOver += OnDragOver;
        UIEventListener.Get(view.rootInput).onDragOut += OnDragOut;
        UIEventListener.Get(view.rootInput).onDragEnd += OnDragEnd;
        UIEventListener.Get(view.rootInput).onKey += OnKey;
        UIEventListener.Get(view.rootInput).onPress += OnPress;

        //audio
        Common.Options.onChange += OnChangeOptions;
        // Applied once immediately so the current volume settings take effect now rather than only
        // after the first options change.
        OnChangeOptions();
    }
    protected override void OnRemove() {
        base.OnRemove();

        // Must stay the exact inverse of OnRegister; the UIEventListener.Get calls return the same
        // listener component on view.rootInput, so these -= lines detach the delegates added
        // there.
        Common.SwitchLayout.Listener -= SwitchLayout;
        Game  .Level.levelLoaded.Listener -= LoadedMap;

        Game  .Level.attkBuilding.Listener -= OnAttkBuilding;
        Game  .Level.lostBuilding.Listener -= OnLostBuilding;
        Game  .Level.grabBuilding.Listener -= OnGrabBuilding;

        Game  .Level.   levelPassed.   Listener -= OnVictory;
        Game  .Level.   levelFailed.   Listener -= OnDefeat;

        UIEventListener.Get(view.rootInput).onClick -= OnClick;
        UIEventListener.Get(view.rootInput).onDoubleClick  -= OnDoubleClick;
        UIEventListener.Get(view.rootInput).onDragStart -= OnDragStart;
        UIEventListener.Get(view.rootInput).onDrag -= OnDrag;
        UIEventListener.Get(view.rootInput).onDragOver -= OnDragOver;
        UIEventListener.Get(view.rootInput).onDragOut -= OnDragOut;
        UIEventListener.Get(view.rootInput).onDragEnd -= OnDragEnd;
        UIEventListener.Get(view.rootInput).onKey -= OnKey;
        UIEventListener.Get(view.rootInput).onPress -= OnPress;

        //audio
        Common.Options.onChange -= OnChangeOptions;
    }

    /// <summary>
    /// Runs on the levelLoaded signal, after the level has filled listOfDecors and set the mission,
    /// so both are read here.
    /// </summary>
    void LoadedMap() {
        for (int i = 0; i < Game.Level.listOfDecors.Count; i++) {
            // Each decor's sprite is looked up by its name in the view's object atlas.
            Game.Level.listOfDecors[i].sprite = view.atlasObjects.GetSprite(Game.Level.listOfDecors[i].spriteName);
        }

        // A horizontal flip mirrors the ground with a negative x scale. The level already mirrors
        // the objects' points, so the first object layer keeps its scale and stays over its ground.
        if (Game.Level.mission.flipH) {
            view.gameLayerGround.transform.localScale = new Vector3(-1,1,1);
            view.gameLayerObjects1.transform.localScale = new Vector3(1,1,1);
        } else {
            view.gameLayerGround.transform.localScale = new Vector3(1,1,1);
            view.gameLayerObjects1.transform.localScale = new Vector3(1,1,1);
        }
        if (Game.Level.mission.flipV) {
            // Each texture number owns two consecutive atlas indices: even for the normal ground,
            // odd for the vertically flipped one. Example: texture "3" gives 3*2-2 = 4, or 5 when
            // flipV is set; texture "1" gives 0 or 1. int.Parse throws if texture is not a plain
            // integer string.
            view.gameLayerGround.mapAtlas = int.Parse(Game.Level.mission.texture)*2 - 2 + 1;
        } else {
            view.gameLayerGround.mapAtlas = int.Parse(Game.Level.mission.texture)*2 - 2 + 0;
        }
    }

    void OnChangeOptions() {
        // Music volume goes only to the music source, while sound volume sets
        // AudioListener.volume, which scales everything heard, music included; so music plays at
        // the product of both, e.g. 0.5 and 0.8 give 0.4.
        if (view.audioSourceMusic) view.audioSourceMusic.volume = Common.Options.musicVolume.value;
        AudioListener.volume         = Common.Options.soundVolume.value;
    }

    /// <summary>
    /// Raises tutorials when the human player attacks a specific node: node 2 in mission 3, nodes 6
    /// or 14 in mission 4. A tutorial shows only if it exists and its sidCompleted value is still
    /// 0.
    /// </summary>
    void OnAttkBuilding(int playerID, LevelVO_Building building) {
        //tutorial: M003
        if (Game.Level.mission.num == 3 && Game.Level.IsHuman(playerID) && building.nodeID == 2) {
            Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M003_FortShow");
            if (tut1 != null && tut1.sidCompleted.value == 0) {
                // The layout switch comes before the show signal; switching to any layout other
                // than Gameplay hides the main panel and pauses the battle in SwitchLayout below.
                Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                Common.ShowTutorial.Dispatch(tut1);
            }
        }

        //tutorial: M004
        if (Game.Level.mission.num == 4 && Game.Level.IsHuman(playerID)) {
            if (building.nodeID ==  6 || building.nodeID == 14) {
                Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M004_CannonShow");
                if (tut1 != null && tut1.sidCompleted.value == 0) {
                    Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                    Common.ShowTutorial.Dispatch(tut1);
                }
            }
        }
    }
    void OnLostBuilding(int playerID, LevelVO_Building building) {
    }
    /// <summary>
    /// Raises tutorials when the human player captures specific nodes in missions 1, 2 and 4, with
    /// the same existence and sidCompleted == 0 checks and the same layout-then-show order as
    /// OnAttkBuilding.
    /// </summary>
    void OnGrabBuilding(int playerID, LevelVO_Building building) {
        //tutorial: M001
        if (Game.Level.mission.num == 1 && Game.Level.IsHuman(playerID) && building.nodeID == 2) {
            Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M001_GroupAttack");
            if (tut1 != null && tut1.sidCompleted.value == 0) {
                Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                Common.ShowTutorial.Dispatch(tut1);
            }
        }

        //tutorial: M002
        if (Game.Level.mission.num == 2) {
            if (Game.Level.IsHuman(playerID) && building.nodeID == 0) {
                Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M002_MassiveAttack_A");
                if (tut1 != null && tut1.sidCompleted.value == 0) {
                    Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                    Common.ShowTutorial.Dispatch(tut1);
                }

                Model_Tutorial tut2 = Common.Tutorials.GetTutorial("Tutorial_M002_MassiveAttack_B");
                tut2.sidCompleted.MaxValue(1); //mark the tutorial as completed after showing the tut_A
            }

            if (Game.Level.IsHuman(playerID) && building.nodeID == 2) {
                Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M002_MassiveAttack_B");
                if (tut1 != null && tut1.sidCompleted.value == 0) {
                    Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                    Common.ShowTutorial.Dispatch(tut1);
                }

                Model_Tutorial tut2 = Common.Tutorials.GetTutorial("Tutorial_M002_MassiveAttack_A");
                tut2.sidCompleted.MaxValue(1); //mark the tutorial as completed after showing the tut_B
            }
        }

        //tutorial: M004
        if (Game.Level.mission.num == 4) {
            // In mission 4, node 6 is also handled by OnAttkBuilding; attacking it can raise
            // CannonShow and capturing it CannonAccum.
            if (Game.Level.IsHuman(playerID) && building.nodeID == 10) {
                Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M004_StableAccum");
                if (tut1 != null && tut1.sidCompleted.value == 0) {
                    Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                    Common.ShowTutorial.Dispatch(tut1);
                }
            }
            if (Game.Level.IsHuman(playerID) && building.nodeID ==  6) {
                Model_Tutorial tut1 = Common.Tutorials.GetTutorial("Tutorial_M004_CannonAccum");
                if (tut1 != null && tut1.sidCompleted.value == 0) {
                    Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
                    Common.ShowTutorial.Dispatch(tut1);
                }
            }
            
        }

    }

    /// <summary>
    /// Stats are recorded first, then the music is swapped, then the layout switch hides the main
    /// panel and pauses the battle through SwitchLayout.
    /// </summary>
    void OnVictory() {
        UpdateStats(true);

        if (view.audioSourceMusic) {
            // Stopping before swapping the clip ends the map track at once; the result track then
            // starts after the same half-second delay used at registration.
            view.audioSourceMusic.Stop();
            view.audioSourceMusic.clip = view.musicVictory;
            view.audioSourceMusic.PlayDelayed(0.5f);
        }

        Common.SwitchLayout.Dispatch(Layout_Name.Victory);
    }
    /// <summary>
    /// Mirrors OnVictory with the defeat stats, defeat track and Defeat layout.
    /// </summary>
    void OnDefeat() {
        UpdateStats(false);
        
        if (view.audioSourceMusic) {
            view.audioSourceMusic.Stop();
            view.audioSourceMusic.clip = view.musicDefeat;
            view.audioSourceMusic.PlayDelayed(0.5f);
        }

        Common.SwitchLayout.Dispatch(Layout_Name.Defeat);
    }

    /// <summary>
    /// Writes the finished level into persistent progress. Rewards, unlocks and difficulty counters
    /// apply on victory only; the special-pack flags and all per-level counters of the human player
    /// are added on both outcomes.
    /// </summary>
    void UpdateStats(bool victory) {
        if (victory) {
            ModelItem_Mission mission_current = Game.Level.mission;
            // The next mission is looked up by number; null means there is none, and then nothing
            // is unlocked and the current mission number is left unchanged.
            ModelItem_Mission mission_next    = Common.Missions.GetMission(mission_current.num + 1);

            // Coins and stars both depend on the difficulty played, and both are credited on every
            // victory, including replays.
            int coins = mission_current.GetRewardCoins(Game.Level.difficulty);
            int stars = mission_current.GetRewardStars(Game.Level.difficulty);
            Common.AddCash.Execute((int)Model_Wallet.Currency.Coins, coins);
            Common.AddCash.Execute((int)Model_Wallet.Currency.Stars, stars);

            // Stores the highest difficulty cleared by its integer value. Example: stored 2 and a
            // win at value 1 leaves 2; a win at value 3 raises it to 3.
            if (mission_current.sidDifficulty.value < (int)Game.Level.difficulty) {
                mission_current.sidDifficulty.MaxValue((int)Game.Level.difficulty);
            }

            if (mission_next != null) {
                mission_next.   sidAvailability.MaxValue(1);
                Common.Missions.sidCurrentMissionNum.SetValue(mission_next.num);
            }

            Common.Awards.IncCounter(ModelItem_Award.Counters.LevelPassed, 1);
            Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_All,1);
            // There is no default case, so a difficulty outside these five counts only toward the
            // LevelPassed and PassedMissions_All counters above.
            switch (Game.Level.difficulty) {
            case ModelItem_Mission.Difficulty.Simple:   Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_Simple,1);   break;
            case ModelItem_Mission.Difficulty.Normal:   Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_Normal,1);   break;
            case ModelItem_Mission.Difficulty.Expert:   Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_Expert,1);   break;
            case ModelItem_Mission.Difficulty.Brutal:   Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_Brutal,1);   break;
            case ModelItem_Mission.Difficulty.Unreal:   Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerPassedMissions_Unreal,1);   break;
            }

            // The help counter resets on any win and grows by 2 per loss, so three losses in a row
            // reach 6 and the next win returns it to 0.
            Common.Player.sidEventSpecialPackHelp.value = 0;

        } else {
            Common.Awards.IncCounter(ModelItem_Award.Counters.LevelFailed, 1);
            Common.Player.sidEventSpecialPackHelp.value += 2;
        }

        // Runs on both outcomes; once mission 5 or later has been finished the sale flag turns
        // from 0 to 1, and nothing here sets it back.
        if (Game.Level.mission.num >= 5 && Common.Player.sidEventSpecialPackSale.value == 0) {
            Common.Player.sidEventSpecialPackSale.value = 1;
        }

        //статистика игрока: 71 [Общее количество убитых юнитов (плюс)]
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_All, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_All));
        // Each Player* award counter is increased by the matching counter the human player
        // gathered during this level, whatever the outcome, so lifetime totals add up across all
        // finished levels.
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_Defense, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_Defense));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_Capture, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_Capture));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_Crusade, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_Crusade));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_Normal, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_Normal));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_Speedy, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_Speedy));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerKilledUnits_Strong, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_Strong));
        //статистика игрока: 73 [Общее количество потерянных юнитов (плюс)]
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_All, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_All));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_Defense, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_Defense));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_Capture, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_Capture));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_Crusade, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_Crusade));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_Normal, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_Normal));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_Speedy, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_Speedy));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostUnits_Strong, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostUnits_Strong));
        //статистика игрока: 79 [Общее количество улучшенных зданий (плюс)]
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneUpgrades_All, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneUpgrades_All));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneUpgrades_Level2, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneUpgrades_Level2));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneUpgrades_Level3, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneUpgrades_Level3));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneUpgrades_Level4, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneUpgrades_Level4));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneUpgrades_Level5, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneUpgrades_Level5));
        //статистика игрока: 81 [Общее количество потерянных зданий (плюс)] 
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_All, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_All));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Casarm, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Casarm));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Castle, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Castle));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Cannon, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Cannon));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Smithy, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Smithy));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Stable, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Stable));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Level1, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Level1));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Level2, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Level2));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Level3, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Level3));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Level4, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Level4));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerLostBuildings_Level5, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.LostBuildings_Level5));
        //статистика игрока: 83 [Общее количество захваченных зданий (плюс)]
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_All, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_All));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Casarm, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Casarm));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Castle, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Castle));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Cannon, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Cannon));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Smithy, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Smithy));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Stable, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Stable));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Level1, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Level1));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Level2, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Level2));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Level3, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Level3));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Level4, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Level4));
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerCapturedBuildings_Level5, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_Level5));
        //статистика игрока: 93 [Общее количество успешных атак (плюс)]
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneAttacks_Success, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneAttacks_Success));
        //статистика игрока: 95 [Общее количество неудачных атак (плюс)]
        Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerDoneAttacks_Failure, Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.DoneAttacks_Failure));
    }


    void OnKey(GameObject go, KeyCode key) {
    }
    void OnPress(GameObject go, bool state) {
        // OnPress fires on both press and release, so a right button clears the selection on
        // either edge and skips the attack logic.
        if (UICamera.currentTouchID == -2) { //right button clicked
            Game.Level.ClearSelectedBuildings();
            return;
        }

        // The UI camera converts the touch position to world coordinates; assigning the Vector3
        // result to a Vector2 drops z, and FindNearestBuilding works on that point.
        Vector2 mousePos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        LevelVO_Building building = Game.Level.FindNearestBuilding(mousePos);

        // Orders are sent on release (state false) over a building the human does not own, using
        // the current selection. This is what completes a drag: own buildings picked up in OnDrag
        // attack whatever building the pointer is released over.
        if (!state && building != null && building.playerID != Game.Level.humanID && Game.Level.listOfSelectedBuildings.Count > 0) {
            bool hadAttack = false;
            for (int i = 0; i < Game.Level.listOfSelectedBuildings.Count; i++) {
                LevelVO_Building selected = Game.Level.listOfSelectedBuildings[i];
                if (Game.Level.Attack(selected, building)) hadAttack = true;
            }
            // The selection is cleared only if at least one Attack call returned true, so an order
            // that no building could carry out keeps the selection for another try.
            if (hadAttack) {
                Game.Level.ClearSelectedBuildings();
            }
        }
    }
    /// <summary>
    /// Clicking where no building is found clears the selection; clicking an own building toggles
    /// it in or out. Clicks on other players' buildings do nothing here, since attacks are sent
    /// from OnPress on release.
    /// </summary>
    void OnClick(GameObject go) {
        if (UICamera.currentTouchID == -2) { //right button clicked
            Game.Level.ClearSelectedBuildings();
            return;
        }

        Vector2 mousePos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        LevelVO_Building building = Game.Level.FindNearestBuilding(mousePos);

        if (building == null) {
            Game.Level.ClearSelectedBuildings();
            return;
        }

        if (building != null && building.playerID == Game.Level.humanID) {
            if (building.Selected) {
                Game.Level.RemoveSelectedBuilding(building);
            } else {
                Game.Level.AddSelectedBuilding(building);
            }
        }
    }
    /// <summary>
    /// Double-clicking an own building sends every other selected building to it through Attack.
    /// Example: selection {A, B} and a double-click on B makes only A attack B, since B is skipped
    /// in the loop.
    /// </summary>
    void OnDoubleClick(GameObject go) {
        Vector2 mousePos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        LevelVO_Building building = Game.Level.FindNearestBuilding(mousePos);

        if (building != null && building.playerID == Game.Level.humanID && Game.Level.listOfSelectedBuildings.Count > 0) {
            // A selection holding only the clicked building has nothing to send, so it returns
            // before the loop.
            if (Game.Level.listOfSelectedBuildings.Count == 1 && building.Selected) {
                return;
            }

            bool hadAttack = false;
            for (int i = 0; i < Game.Level.listOfSelectedBuildings.Count; i++) {
                LevelVO_Building selected = Game.Level.listOfSelectedBuildings[i];
                if (selected == building) continue;
                if (Game.Level.Attack(selected, building)) hadAttack = true;
            }
            // As in OnPress, the selection is kept when no Attack call succeeded.
            if (hadAttack) {
                Game.Level.ClearSelectedBuildings();
            }
        }
    }
    void OnDragStart(GameObject go) {
    }
    /// <summary>
    /// Each drag step adds the own building under the pointer if not yet selected; it never removes
    /// one, so sweeping over several buildings builds up a group.
    /// </summary>
    void OnDrag(GameObject go, Vector2 delta) {
        Vector2 mousePos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        LevelVO_Building building = Game.Level.FindNearestBuilding(mousePos);

        if (building != null && building.playerID == Game.Level.humanID && !building.Selected) {
            Game.Level.AddSelectedBuilding(building);
        }
    }
    void OnDragOut(GameObject go) {
    }
    void OnDragOver(GameObject go) {
    }
    void OnDragEnd(GameObject go) {
    }

    /// <summary>
    /// Gameplay is the only layout that shows the main panel and runs the battle; every other
    /// layout, including Tutorial, Victory and Defeat dispatched from this class, hides it and sets
    /// battleIsPaused.
    /// </summary>
    void SwitchLayout(Layout_Name layout) {
        switch (layout) {
        case Layout_Name.Gameplay:
            view.ShowPanelMain();
            Game.Level.battleIsPaused = false;
            break;
        default:
            view.HidePanelMain();
            Game.Level.battleIsPaused = true;
            break;
        }
    }

    /// <summary>
    /// Pressing key 1 starts three weather effects from the view, each with the same Play
    /// arguments.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            view.fxWeather_WindGustEasy.Play(10, 100, 20);
            view.fxWeather_RainEasy    .Play(10, 100, 20);
            view.fxWeather_RainMiddle  .Play(10, 100, 20);
        }
    }

#endregion
}}
