/*
 * Spawns a laser effect on a repeating timer, aimed from this object's local position to a point
 * 150 units to the right with a random vertical offset between -100 and 100.
 */
using UnityEngine;

namespace MiroLor.BattleTime.Gameplay
{
    public class Util_Cannon : MonoBehaviour
    {
        public VFX_FireBall prefabFireBall;
        public VFX_Laser prefabLaser;

        public float shotDelay = 0.5f;

        private float timer = 0;

        void Start()
        {

        }

        void Update()
        {
            if (timer >= shotDelay)
            {
                // Subtracting keeps the overshoot: with a timer of 0.6 and a delay of 0.5, 0.1
                // carries into the next interval.
                timer -= shotDelay;
                if (prefabLaser)
                {
                    var fb = Instantiate(prefabLaser);
                    fb.name = "FireBall";
                    fb.from = transform.localPosition;
                    fb.to = fb.from + new Vector2(150, ShadowMath.RandomRange(-100f, 100f));
                }
            }
            timer += Time.deltaTime;
        }
    }
}
