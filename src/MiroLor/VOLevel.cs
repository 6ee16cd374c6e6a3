using LorvoTix.BattleTime.Gameplay;

namespace MiroLor
{
    /// <summary>
    /// A drawable object of the battle that knows its level.
    /// </summary>
    public class VOLevel : Model_LevelItem
    {
        protected Model_Level _level;
    }
}
