/*
 * Builds the battle field's view. Init numbers the three object layers, starts all five layers and
 * fills the static sprite-set lists of LevelVO_Army and LevelVO_Building from the objects atlas,
 * with one entry per colour index. Free frees the same five layers. Init has to run before the
 * battle draws, because armies and buildings look up their sprites in those lists by colour index.
 */
using System.Collections.Generic;
using UnityEngine;
using LorvoTix.Shadow;
using MiroLor;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The battle field: the input area, the ground, overlay and three object layers drawn from
    /// the battle, the HUD widgets (battle state, timer, war energy and war trophy) and the pause
    /// button.
    /// </summary>
    public class ViewPanel_LevelField : View_Panel<ViewPanel_LevelField>
    {
        public GameObject rootInput;
        public UIAtlas atlasObjects;
        public UIButton buttonPause;

        public GameLayer_Ground gameLayerGround;
        public GameLayer_GroundOverlay gameLayerGroundOverlay;
        public GameLayer_Objects gameLayerObjects0;
        public GameLayer_Objects gameLayerObjects1;
        public GameLayer_Objects gameLayerObjects2;

        public Widget_BattleState widgetBattleState;
        public Widget_BattleTimer widgetBattleTimer;
        public Widget_WarEnergy widgetWarEnergy;
        public Widget_WarTrophy widgetWarTrophy;

        /// <summary>
        /// Starts the layers and builds the battle's sprite sets from the objects atlas: per colour
        /// (neutral units wear red) 128 unit frames, 16 directions of 8, and 5 building levels.
        /// </summary>
        public void Init()
        {
            // The layer numbers 0, 1 and 2 are set before the Init loop below, so each object
            // layer already has its number when it starts.
            gameLayerObjects0.layer = 0;
            gameLayerObjects1.layer = 1;
            gameLayerObjects2.layer = 2;
            foreach (GameLayer layer in Layers()) layer.Init();

            // The static lists are replaced rather than cleared, so a second Init starts from
            // empty lists instead of appending a second copy of every colour.
            LevelVO_Army.spritesetInfantry = new List<SFSpriteset>();
            LevelVO_Army.spritesetGuards = new List<SFSpriteset>();
            LevelVO_Army.spritesetCavalry = new List<SFSpriteset>();
            LevelVO_Building.spritesetTown = new List<SFSpriteset>();
            LevelVO_Building.spritesetFort = new List<SFSpriteset>();
            LevelVO_Building.spritesetStable = new List<SFSpriteset>();
            LevelVO_Building.spritesetForge = new List<SFSpriteset>();
            LevelVO_Building.spritesetCannon = new List<SFSpriteset>();
            LevelVO_Building.spritesetOutpost = new List<SFSpriteset>();
            // A set's position in each list equals the colour index j, so set j always belongs to
            // colour j.
            for (int j = 0; j < LevelVO_Player.ColorNames.Length; j++)
            {
                // Index 0 borrows index 1's unit sprites, so neutral units wear colour 1.
                // Buildings keep their own colour name.
                string unit = "FBBZUnit_" + LevelVO_Player.ColorNames[j == 0 ? 1 : j], color = LevelVO_Player.ColorNames[j];
                // Frame i becomes direction i / 8 and step i % 8, two digits each: i = 19 gives
                // the suffix _02_03, and i = 127 gives _15_07.
                LevelVO_Army.spritesetInfantry.Add(Spriteset(unit + "_Infantry", 128, i => string.Format("_{0:00}_{1:00}", i / 8, i % 8)));
                LevelVO_Army.spritesetGuards.Add(Spriteset(unit + "_Guard", 128, i => string.Format("_{0:00}_{1:00}", i / 8, i % 8)));
                LevelVO_Army.spritesetCavalry.Add(Spriteset(unit + "_Cavalry", 128, i => string.Format("_{0:00}_{1:00}", i / 8, i % 8)));
                // Building frames are the colour name plus the level from 1 to 5, so i = 0 appends
                // 1 and i = 4 appends 5.
                LevelVO_Building.spritesetTown.Add(Spriteset("FBBZBuilding_Town", 5, i => color + (i + 1)));
                LevelVO_Building.spritesetFort.Add(Spriteset("FBBZBuilding_Fort", 5, i => color + (i + 1)));
                LevelVO_Building.spritesetStable.Add(Spriteset("FBBZBuilding_Stable", 5, i => color + (i + 1)));
                LevelVO_Building.spritesetForge.Add(Spriteset("FBBZBuilding_Forge", 5, i => color + (i + 1)));
                LevelVO_Building.spritesetCannon.Add(Spriteset("FBBZBuilding_Cannon", 5, i => color + (i + 1)));
                LevelVO_Building.spritesetOutpost.Add(Spriteset("FBBZBuilding_Outpost", 5, i => color + (i + 1)));
            }
        }

        public void Free()
        {
            foreach (GameLayer layer in Layers()) layer.Free();
        }

        GameLayer[] Layers()
        {
            return new GameLayer[] { gameLayerGround, gameLayerGroundOverlay, gameLayerObjects0, gameLayerObjects1, gameLayerObjects2 };
        }

        SFSpriteset Spriteset(string name, int count, System.Func<int, string> suffix)
        {
            var set = new SFSpriteset(name);
            // Each sprite name is the set name plus frame i's suffix. Sprites are added in frame
            // order, so index i in the set is frame i.
            for (int i = 0; i < count; i++) set.sprites.Add(atlasObjects.GetSprite(name + suffix(i)));
            return set;
        }
    }
}
