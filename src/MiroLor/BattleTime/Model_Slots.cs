using UnityEngine;

namespace MiroLor.BattleTime
{
    public class Model_Slots : Model
    {
        /// <summary>
        /// Represents symbols on slots
        /// </summary>
        public class SlotType
        {
            public string spriteName;
            public Vector2 spriteBaseSize;
            public double winProbability;
            public int reward;

            public SlotType(double winProbability, int reward, string spriteName, Vector2 spriteBaseSize)
            {
                this.winProbability = winProbability;
                this.spriteName = spriteName;
                this.spriteBaseSize = spriteBaseSize;
                this.reward = reward;
            }

            public override bool Equals(object obj)
            {
                // Equals is reference identity, while == compares sprite names, so two distinct
                // instances with the same sprite are == but not Equals.
                return (object)this == obj;
            }

            public override int GetHashCode()
            {
                // Hash uses spriteName, which must not be null or this throws.
                return spriteName.GetHashCode();
            }

            public static bool operator ==(SlotType a, SlotType b)
            {
                // Returns false when either side is null, even when both are null.
                if ((object)a != null && (object)b != null)
                {
                    return a.spriteName == b.spriteName;
                }
                return false;
            }

            public static bool operator !=(SlotType a, SlotType b)
            {
                return !(a == b);
            }
        }

        /// <summary>
        /// Grid is 3 columns by 4 rows; the center cell is (1, 1).
        /// </summary>
        public static int slotsX = 3;
        public static int slotsY = 4;

        public static int centerY = 1;
        public static int centerX = 1;
    }
}
