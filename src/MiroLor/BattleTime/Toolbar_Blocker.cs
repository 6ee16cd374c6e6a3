/*
 * A toolbar variant that adds only a label reference.
 */
namespace MiroLor.BattleTime
{
    using UnityEngine;

    public class Toolbar_Blocker : Toolbar
    {
        public UILabel label;
    }
}
