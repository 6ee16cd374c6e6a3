/*
 * Holds a decor object, either placed from level JSON or, when flagged as a particle, moved along
 * a ballistic arc from its start position and velocity until its lifetime runs out and it removes
 * itself from the level.
 */
using UnityEngine;

/************************

    Level Object for Decor tiles

************************/

namespace MiroLor.BattleTime.Gameplay
{    
    public class LevelVO_Decor : VOLevel
    {    
        public string spriteName;
        public Color32 playerColor = new Color32(255, 255, 255, 255);
        public bool isParticle;
        
        public Vector2 startPosition = Vector2.zero;
        public Vector2 startVelocity = Vector2.zero;
        
        private float lifeTimer;
        public float lifeTime = 1;

        public LevelVO_Decor(Model_Level level)
        {    
            this._level = level;
            this.layer = 1; 
		}
        
        public LevelVO_Decor(Model_Level level, string sprite)
        {    
            this._level = level;
            this.spriteName = sprite;
            this.layer = 1; 
		}

        public void Parse(JSONObject jo)
        {
            this.layer = (int)jo["Layer"].f;
            // When the mission is flipped horizontally, the x coordinate is negated to mirror the
            // decor.
            this.position = new Vector2(this._level.mission.flipH ? -jo["Position"][0].f : jo["Position"][0].n, jo["Position"][1].f);
            this.spriteName = jo["SpriteName"].str;
        }

        public override void Update()
        {
            base.Update();
            
            if(isParticle)
            {
                // Once the accumulated time reaches lifeTime, the decor asks the level to remove
                // it and skips moving.
                if(lifeTimer >= lifeTime)
                {
                    _level.RemoveDecor(this);
                    return;
                }
                
                float t = lifeTimer;
                Vector2 gravity = new Vector2(0, 400);
                // Constant-acceleration motion pulling y down by 200*t*t; at t = 0.5 this gives
                // startPosition + startVelocity*0.5 minus (0, 50).
                position = startPosition + (startVelocity * t - gravity * t * t * 0.5f);
                // Time advances after positioning, so the first particle frame sits at
                // startPosition.
                lifeTimer += Time.deltaTime;
            }
        }
    }   
}
