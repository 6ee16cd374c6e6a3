/*
 * Defines slot-machine symbols with odds, reward and sprite data. Draw picks one symbol at random
 * by walking the cumulative odds in the types table. The grid size and center indices are static
 * settings that Draw does not read.
 */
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

            /// <summary>
            /// Equals compares references, while == compares sprite names. Two distinct objects
            /// with the same sprite are therefore == but not Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                return (object)this == obj;
            }

            public override int GetHashCode()
            {
                return spriteName.GetHashCode();
            }

            public static bool operator ==(SlotType a, SlotType b)
            {
                // Any null operand yields false, even when both are null, so a null check on
                // SlotType needs an (object) cast.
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

        public static int slotsX = 3;
        public static int slotsY = 4;

        public static int centerY = 1;
        public static int centerX = 1;

        /// <summary>
        /// The symbols with their odds, which add up to 1.
        /// </summary>
        public static SlotType[] types =
        {
            new SlotType(0.6, 100, "Button_CoinsPack_1", new Vector2(80, 80)),
            new SlotType(0.3, 500, "Button_CoinsPack_2", new Vector2(80, 80)),
            new SlotType(0.1, 2500, "Button_CoinsPack_3", new Vector2(80, 80)),
        };

        /// <summary>
        /// Draws one symbol by its odds.
        /// </summary>
        public static SlotType Draw()
        {
            double r = ShadowMath.RandomRange(0f, 1f);
            foreach (var type in types)
            {
                // Subtracts each symbol's odds until r drops below zero. For r = 0.75, it leaves
                // 0.15 after the first symbol and -0.15 after the second, so the 500-reward symbol
                // is returned.
                if ((r -= type.winProbability) < 0) return type;
            }
            // Reached when floating-point rounding leaves r non-negative after every subtraction,
            // so the last symbol is returned.
            return types[types.Length - 1];
        }
    }
}
