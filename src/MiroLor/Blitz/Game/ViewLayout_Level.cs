/*
 * Sets up and drives the level view. Init initialises the ground, route and three object layers,
 * fills the static spriteset lists of LevelVO_Army and LevelVO_Building from one atlas, and binds
 * the music source and nine positional sound channels. Each frame, Update recomputes the channel
 * volumes from the level's distance, pan and volume factors and then advances Game.Level, so
 * Game.Binding must have run before the first frame. Free releases the layers in the same order
 * Init set them up. DrawRoute labels route nodes on screen with their indices.
 */
using UnityEngine;
using System.Collections.Generic;
using LorvoTix.BattleTime.Gameplay;

namespace MiroLor.Blitz.Game
{
    /// <summary>
    /// The attribute guarantees an AudioSource on this object, so the GetComponent call in Init
    /// that replaces audioSourceMusic finds one.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class ViewLayout_Level : View_Layout<ViewLayout_Level> {

        /// <summary>
        /// Values run row by row (far, middle, near), each with left, centre and right, so a
        /// channel's index is row times three plus column; for example, MiddleRight is 1*3+2 = 5.
        /// </summary>
        public enum ChannelsSet
        {
            FarLeft, FarCenter, FarRight,
            MiddleLeft, MiddleCenter, MiddleRight,
            NearLeft, NearCenter, NearRight,
            
            /// <summary>
            /// Count is a sentinel equal to the number of channels (9); it sizes listOfDynamicAS
            /// and ends the channel loop in Init.
            /// </summary>
            Count
        }

        public GameObject rootInput;
        
        [Range(1, 320)]
        public int missionNum;

        public UIAtlas atlasObjects;
        
        public AudioSource audioSourceMusic;
        public AudioClip musicMap1;
        public AudioClip musicMap2;
        public AudioClip musicMap3;
        public AudioClip musicVictory;
        public AudioClip musicDefeat;

        public GameLayer_Weather fxWeather_RainEasy;
        public GameLayer_Weather fxWeather_RainMiddle;
        public GameLayer_Weather fxWeather_RainHeavy;
        public GameLayer_Weather fxWeather_SnowfallEasy;
        public GameLayer_Weather fxWeather_SnowfallMiddle;
        public GameLayer_Weather fxWeather_SnowfallHeavy;
        public GameLayer_Weather fxWeather_WindGustEasy;
        public GameLayer_Weather fxWeather_WindGustMiddle;
        public GameLayer_Weather fxWeather_WindGustHeavy;

        /// <summary>
        /// Indexed by (int)ChannelsSet; Init overwrites every slot, and a slot is null when its
        /// child object or AudioSource is absent.
        /// </summary>
        public AudioSource[] listOfDynamicAS = new AudioSource[(int)ChannelsSet.Count];
        
        public GameLayer_Ground      gameLayerGround;
        public GameLayer_Route       gameLayerRoute;
        public GameLayer_Objects     gameLayerObjects0;
        public GameLayer_Objects     gameLayerObjects1;
        public GameLayer_Objects     gameLayerObjects2;
        
        public override void Init ()
        {
            base.Init ();
                
            gameLayerGround.Init();
            gameLayerRoute.Init();
            gameLayerObjects0.Init();
            gameLayerObjects1.Init();
            gameLayerObjects2.Init();
            
            // These lists are static and shared by all army objects; each Init replaces them, so
            // any sprites from an earlier Init are dropped.
            LevelVO_Army.spritesetInfantry = new List<SFSpriteset>();
            LevelVO_Army.spritesetGuards = new List<SFSpriteset>();
            LevelVO_Army.spritesetCavalry = new List<SFSpriteset>();
            
            for (int j = 0; j < 5; j++)
            {
                string spritesetName;
                // Slot 0 uses the name from ColorNames[1], so slots 0 and 1 load the same unit
                // sprites, while the building loop below uses ColorNames[j] for every slot.
                if (j == 0)
                {
                    spritesetName = LevelVO_Player.ColorNames[1];
                }
                else
                {
                    spritesetName = LevelVO_Player.ColorNames[j];
                }
                
                LevelVO_Army.spritesetInfantry.Add(new SFSpriteset("FBBZUnit_" + spritesetName + "_Infantry"));
                LevelVO_Army.spritesetGuards.Add(new SFSpriteset("FBBZUnit_" + spritesetName + "_Guard"));
                LevelVO_Army.spritesetCavalry.Add(new SFSpriteset("FBBZUnit_" + spritesetName + "_Cavalry"));
                
                // Each unit spriteset gets 128 sprites named with two two-digit fields, i / 8 and
                // i % 8; for example, i = 13 gives the suffix "_01_05". A name the atlas lacks
                // still adds an entry, so list positions stay aligned with i.
                for (int i = 0; i < 128; i++)
                {
                    string index = string.Format("{0}_{1:00}_{2:00}", LevelVO_Army.spritesetInfantry[j].name, i / 8, i % 8);
                    UISpriteData sprite = atlasObjects.GetSprite(index);
                    LevelVO_Army.spritesetInfantry[j].sprites.Add(sprite);
                    
                    index = string.Format("{0}_{1:00}_{2:00}", LevelVO_Army.spritesetGuards[j].name, i / 8, i % 8);
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Army.spritesetGuards[j].sprites.Add(sprite);
                    
                    index = string.Format("{0}_{1:00}_{2:00}", LevelVO_Army.spritesetCavalry[j].name, i / 8, i % 8);
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Army.spritesetCavalry[j].sprites.Add(sprite);                                    
                }                                
            }
            
            LevelVO_Building.spritesetCannon = new List<SFSpriteset>();
            LevelVO_Building.spritesetForge = new List<SFSpriteset>();
            LevelVO_Building.spritesetFort = new List<SFSpriteset>();
            LevelVO_Building.spritesetOutpost = new List<SFSpriteset>();
            LevelVO_Building.spritesetStable = new List<SFSpriteset>();
            LevelVO_Building.spritesetTown = new List<SFSpriteset>();
            
            // Each of the five slots gets its own spriteset objects with the same base name; only
            // the colour part of the sprite names differs per slot.
            for (int j = 0; j < 5; j++)
            {
                LevelVO_Building.spritesetCannon.Add(new SFSpriteset("FBBZBuilding_Cannon"));
                LevelVO_Building.spritesetForge.Add(new SFSpriteset("FBBZBuilding_Forge"));
                LevelVO_Building.spritesetFort.Add(new SFSpriteset("FBBZBuilding_Fort"));
                LevelVO_Building.spritesetOutpost.Add(new SFSpriteset("FBBZBuilding_Outpost"));
                LevelVO_Building.spritesetStable.Add(new SFSpriteset("FBBZBuilding_Stable"));
                LevelVO_Building.spritesetTown.Add(new SFSpriteset("FBBZBuilding_Town"));
                
                for (int i = 0; i < 5; i++)
                {
                    // The sprite name is base name + colour + a level from 1 to 5, for example
                    // "FBBZBuilding_Cannon" + ColorNames[j] + "3" when i = 2. This needs
                    // ColorNames to have at least five entries.
                    string index = LevelVO_Building.spritesetCannon[j].name + LevelVO_Player.ColorNames[j] + (i + 1).ToString();
                    UISpriteData sprite = atlasObjects.GetSprite(index);
                    LevelVO_Building.spritesetCannon[j].sprites.Add(sprite);
                   
                    index = LevelVO_Building.spritesetForge[j].name + LevelVO_Player.ColorNames[j] + (i + 1).ToString();
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Building.spritesetForge[j].sprites.Add(sprite); 
                    
                    index = LevelVO_Building.spritesetFort[j].name + LevelVO_Player.ColorNames[j] + (i + 1).ToString();
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Building.spritesetFort[j].sprites.Add(sprite); 
                    
                    index = LevelVO_Building.spritesetOutpost[j].name + LevelVO_Player.ColorNames[j] + (i + 1).ToString();
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Building.spritesetOutpost[j].sprites.Add(sprite); 
                    
                    index = LevelVO_Building.spritesetStable[j].name + LevelVO_Player.ColorNames[j] + (i + 1).ToString();
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Building.spritesetStable[j].sprites.Add(sprite); 
                    
                    index = LevelVO_Building.spritesetTown[j].name + LevelVO_Player.ColorNames[j] + (i + 1).ToString();
                    sprite = atlasObjects.GetSprite(index);
                    LevelVO_Building.spritesetTown[j].sprites.Add(sprite);
                }
            }
            
            audioSourceMusic = GetComponent<AudioSource>();
            // Music ignores the AudioListener volume, so changes to the global listener volume do
            // not affect it.
            audioSourceMusic.ignoreListenerVolume = true;
            
            for (ChannelsSet channelSet = ChannelsSet.FarLeft; channelSet < ChannelsSet.Count; channelSet ++)
            {
                // Looks up children named "RootSFX.SFX_FarLeft" through "RootSFX.SFX_NearRight"
                // from the enum names. The null-conditional leaves a slot null when the child is
                // missing, and UpdateChannel skips null slots.
                listOfDynamicAS[(int)channelSet] = ShadowTools.GetChildByPath(gameObject, "RootSFX.SFX_" + channelSet.ToString ())?.GetComponent<AudioSource>();
            }
        }

        public override void Free ()
        {
            base.Free();
            
            gameLayerGround.Free ();
            gameLayerRoute.Free ();
            gameLayerObjects0.Free ();
            gameLayerObjects1.Free ();
            gameLayerObjects2.Free ();
        }
        
        void UpdateChannel (AudioSource channel, float volume, ulong delay)
        {
            // Unity's bool conversion is false for null or destroyed sources, so missing channels
            // are ignored.
            if (channel)
            {
                // The delay takes effect only when the channel starts; after that, only the volume
                // changes each frame. The sample count is turned into seconds, so 500 samples is
                // about 0.0113 s.
                if (!channel.isPlaying)
                {
                    channel.PlayDelayed(delay / 44100f);
                }
                
                channel.volume = volume;
            }
        }
        
        void UpdateSFX ()
        {
            // Each row weight is a triangle 200 units wide on each side of its peak: 270 for far,
            // 40 for middle, -230 for near. With distanceFactor 170, far = 1 - 100/200 = 0.5,
            // middle = 1 - 130/200 = 0.35, and near clamps to 0.
            float farVolume    = Mathf.Clamp(1.0f - (Mathf.Abs(Game.Level.distanceFactor - 270) / 200), 0, 1);
            float middleVolume = Mathf.Clamp(1.0f - (Mathf.Abs(Game.Level.distanceFactor - 40)  / 200), 0, 1);
            float nearVolume   = Mathf.Clamp(1.0f - (Mathf.Abs(Game.Level.distanceFactor + 230) / 200), 0, 1);
            
            // Pan weights peak at -350, 0 and 350 and fall to 0 over 350 units. With panFactor
            // 175, left clamps to 0 (|525|/350 > 1), centre = 0.5 and right = 0.5.
            float leftPan    = Mathf.Clamp(1.0f - (Mathf.Abs(Game.Level.panFactor + 350) / 350), 0, 1);
            float centerPan  = Mathf.Clamp(1.0f - (Mathf.Abs(Game.Level.panFactor - 0)   / 350), 0, 1);
            float rightPan   = Mathf.Clamp(1.0f - (Mathf.Abs(Game.Level.panFactor - 350) / 350), 0, 1);
                                    
            // Each channel's volume is volumeFactor × its pan weight × its distance weight. The
            // left, centre and right columns get increasing start delays of 0, 500 and 1000 samples
            // at 44.1 kHz.
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.FarLeft],    Game.Level.volumeFactor * leftPan   * farVolume,      0);
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.MiddleLeft], Game.Level.volumeFactor * leftPan   * middleVolume,  0);
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.NearLeft],   Game.Level.volumeFactor * leftPan   * nearVolume,    0);
            
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.FarCenter],    Game.Level.volumeFactor * centerPan   * farVolume,     500);
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.MiddleCenter], Game.Level.volumeFactor * centerPan   * middleVolume, 500);
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.NearCenter],   Game.Level.volumeFactor * centerPan   * nearVolume,   500);
            
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.FarRight],    Game.Level.volumeFactor * rightPan   * farVolume,       1000);
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.MiddleRight], Game.Level.volumeFactor * rightPan   * middleVolume,   1000);
            UpdateChannel(listOfDynamicAS[(int)ChannelsSet.NearRight],   Game.Level.volumeFactor * rightPan   * nearVolume,     1000);            
        }
        
        protected void Update ()
        {
            // Volumes are computed from the level's factors as they stand before this frame's
            // Level.Update runs.
            UpdateSFX ();
            Game.Level.Update();
        }

        void DrawRoute(LevelVO_Building.Route route, Color color)
        {
            // A null route draws nothing; a route with an empty trajectory also draws nothing.
            if (route == null)
                return;
            
            for (int j = 0; j < route.trajectory.Count; j++)
            {
                List<LevelVO_Node> nodes = route.trajectory;

                Vector3 screenPosition = Camera.main.WorldToScreenPoint(new Vector3(nodes[j].position.x, nodes[j].position.y, 0f));                
                GUI.color = color;
                // The y value is flipped because WorldToScreenPoint measures from the bottom of
                // the screen, while GUI rectangles measure from the top. Each label is 24 by 24
                // pixels and shows the node's index in the trajectory.
                GUI.Label(new Rect(screenPosition.x, Camera.main.pixelHeight - screenPosition.y, 24, 24), j.ToString());
            }
        }
    }
}
