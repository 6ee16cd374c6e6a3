using System;
using UnityEngine;
using LorvoTix.Shadow;
using MiroLor;
using MiroLor.BattleTime;
using MiroLor.BattleTime.Gameplay;
using Enum_Skills = MiroLor.Blitz.Enum_Skills;
using Enum_Boosts = MiroLor.Blitz.Enum_Boosts;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// Plays the battle on the field. It runs the battle every frame while the field layout is on
    /// (any other layout pauses it) and dresses the map when a level loads: decor sprites, ground
    /// textures, the horizontal flip, the hero skills and boosts of the human side. Input is the
    /// LowPoly field's: a click selects or drops an own building, a release over another side's
    /// building sends the selected ones there, a double click gathers them on an own building, a
    /// drag adds own buildings, the right button clears; Pause opens the options. The HUD shows
    /// the sides' shares and the time; the war meters charge with the human side's kills
    /// (energy) and captures (trophy), and a full meter lets one of its three boosts be used.
    /// </summary>
    public class MediatorPanel_LevelField : Mediator_Panel<ViewPanel_LevelField>
    {
        const float energyKills = 20, trophyCaptures = 2;
        float _energyUsed, _trophyUsed;

        Model_LevelHost level { get { return Model_LevelHost.instance; } }

        protected override void OnPrep()
        {
            base.OnPrep();
            view.Init();

            Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;
            level.levelLoaded.Listener += OnLevelLoaded;

            UIEventListener input = UIEventListener.Get(view.rootInput);
            input.onClick += OnClick;
            input.onDoubleClick += OnDoubleClick;
            input.onDrag += OnDrag;
            input.onPress += OnPress;

            SetDelegate(view.buttonPause, "OnClickButtonPause");
            foreach (Button_Boost boost in Boosts()) if (boost) SetDelegate(boost.button, "OnClickButtonBoost");

            view.widgetBattleState.player1Color = LevelVO_Player.Color32Values[1];
            view.widgetBattleState.player2Color = LevelVO_Player.Color32Values[2];
            view.widgetBattleState.player3Color = LevelVO_Player.Color32Values[3];
            view.widgetBattleState.player4Color = LevelVO_Player.Color32Values[4];
        }

        protected override void OnFree()
        {
            base.OnFree();

            Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;
            level.levelLoaded.Listener -= OnLevelLoaded;

            UIEventListener input = UIEventListener.Get(view.rootInput);
            input.onClick -= OnClick;
            input.onDoubleClick -= OnDoubleClick;
            input.onDrag -= OnDrag;
            input.onPress -= OnPress;

            DelDelegate(view.buttonPause);
            foreach (Button_Boost boost in Boosts()) if (boost) DelDelegate(boost.button);
            view.Free();
        }

        void OnLevelLoaded()
        {
            _energyUsed = _trophyUsed = 0;
            foreach (LevelVO_Decor decor in level.listOfDecors) decor.sprite = view.atlasObjects.GetSprite(decor.spriteName);

            view.gameLayerGround.levelTexture = level.mission.texture;
            view.gameLayerGroundOverlay.maskTexture = level.mission.texture;
            // The battle already mirrors the map's points; only the ground turns over.
            Vector3 scale = new Vector3(level.mission.flipH ? -1 : 1, 1, 1);
            view.gameLayerGround.transform.localScale = scale;
            view.gameLayerGroundOverlay.transform.localScale = scale;

            for (int i = 0; i < (int)Enum_Skills.Count; i++)
            {
                level.humanPlayer.skillValues[i] = Mathf.Max(1, ModelHost_Heroes.instance.GetSkillValue((Enum_Skills)i));
                level.humanPlayer.boostValues[i] = Mathf.Max(1, ModelHost_Heroes.instance.GetBoostValue((Enum_Boosts)i));
            }
        }

        void OnClickButtonPause()
        {
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Options);
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            bool field = layout == Layout_Name.Gameplay_Field;
            if (field) view.Show(); else view.Hide();
            level.battleIsPaused = !field;
        }

        #region Input

        Vector2 touched { get { return UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos); } }

        bool Own(LevelVO_Building building) { return building != null && building.playerID == level.humanID; }

        /// <summary>
        /// Sends every selected building (but the target) to the target; the selection stays when
        /// none could go.
        /// </summary>
        void SendSelected(LevelVO_Building target)
        {
            bool sent = false;
            foreach (LevelVO_Building from in level.listOfSelectedBuildings.ToArray())
            {
                if (from == target || !level.Attack(from, target)) continue;
                Command<Command_Network>.instance.Execute(from, target);
                sent = true;
            }
            if (sent) level.ClearSelectedBuildings();
        }

        void OnPress(GameObject go, bool state)
        {
            if (UICamera.currentTouchID == -2) { level.ClearSelectedBuildings(); return; }
            LevelVO_Building building = level.FindNearestBuilding(touched);
            if (!state && building != null && !Own(building) && level.listOfSelectedBuildings.Count > 0) SendSelected(building);
        }

        void OnClick(GameObject go)
        {
            if (UICamera.currentTouchID == -2) { level.ClearSelectedBuildings(); return; }
            LevelVO_Building building = level.FindNearestBuilding(touched);
            if (building == null) level.ClearSelectedBuildings();
            else if (Own(building) && building.Selected) level.RemoveSelectedBuilding(building);
            else if (Own(building)) level.AddSelectedBuilding(building);
        }

        void OnDoubleClick(GameObject go)
        {
            LevelVO_Building building = level.FindNearestBuilding(touched);
            if (Own(building) && level.listOfSelectedBuildings.Count > 0 && !(level.listOfSelectedBuildings.Count == 1 && building.Selected)) SendSelected(building);
        }

        void OnDrag(GameObject go, Vector2 delta)
        {
            LevelVO_Building building = level.FindNearestBuilding(touched);
            if (Own(building) && !building.Selected) level.AddSelectedBuilding(building);
        }

        #endregion
        #region War meters

        /// <summary>
        /// The six boost buttons in Enum_Boosts order: army boosts on the energy meter, building
        /// boosts on the trophy meter.
        /// </summary>
        Button_Boost[] Boosts()
        {
            Widget_WarEnergy energy = view.widgetWarEnergy;
            Widget_WarTrophy trophy = view.widgetWarTrophy;
            return new Button_Boost[] { energy.buttonBoostArmyArmor, energy.buttonBoostArmyPower, energy.buttonBoostArmySpeed,
                trophy.buttonBoostBuildingArmor, trophy.buttonBoostBuildingPower, trophy.buttonBoostBuildingSpeed };
        }

        float Charge(bool army)
        {
            return army ? (level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_All) - _energyUsed) / energyKills
                : (level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_All) - _trophyUsed) / trophyCaptures;
        }

        void OnClickButtonBoost()
        {
            int boost = Array.FindIndex(Boosts(), b => b && b.button == UIButton.current);
            bool army = boost < (int)Enum_Boosts.BuildingArmor;
            if (boost < 0 || Charge(army) < 1) return;
            level.humanPlayer.boostTimers[boost] += ModelHost_Heroes.instance.GetBoostDuration((Enum_Boosts)boost);
            if (army) { _energyUsed += energyKills; view.widgetWarEnergy.HideBoosts(); }
            else { _trophyUsed += trophyCaptures; view.widgetWarTrophy.HideBoosts(); }
        }

        #endregion

        void Update()
        {
            level.Update();
            if (level.battleIsPaused) return;

            float all = LevelVO_Player.allResources - level.Player(0).curResources;
            if (all > 0)
            {
                view.widgetBattleState.player1Balance = level.Player(1).curResources / all;
                view.widgetBattleState.player2Balance = level.Player(2).curResources / all;
                view.widgetBattleState.player3Balance = level.Player(3).curResources / all;
                view.widgetBattleState.player4Balance = level.Player(4).curResources / all;
            }
            view.widgetBattleTimer.timeText = level.stringLevelTime;

            float energy = Charge(true), trophy = Charge(false);
            view.widgetWarEnergy.progressBarValue = energy;
            view.widgetWarEnergy.buttonUseEnable = energy >= 1;
            view.widgetWarTrophy.progressBarValue = trophy;
            view.widgetWarTrophy.buttonUseEnable = trophy >= 1;
            Button_Boost[] boosts = Boosts();
            for (int i = 0; i < boosts.Length; i++) if (boosts[i]) boosts[i].button.isEnabled = (i < (int)Enum_Boosts.BuildingArmor ? energy : trophy) >= 1;
        }
    }
}
