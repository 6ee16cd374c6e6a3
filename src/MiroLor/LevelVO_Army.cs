using System.Collections.Generic;
using UnityEngine;
using LorvoTix.BattleTime.Gameplay;

namespace MiroLor
{
    /// <summary>
    /// Units on the march from one building to another along a route of nodes.
    /// </summary>
    public class LevelVO_Army : Model_LevelItem_Army
    {
        public static List<SFSpriteset> spritesetInfantry, spritesetGuards, spritesetCavalry;

        public int playerID;
        public Type type;
        public float count, power, armor, speed;
        public LevelVO_Building target;
        public List<LevelVO_Node> trajectory;
        public int nextNode = 1;
        /// <summary>
        /// Walking direction in 16 steps, counterclockwise from east, for the sprite row.
        /// </summary>
        public int direction;
    }
}
