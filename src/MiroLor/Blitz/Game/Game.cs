/*
 * Holds static references to the level model and the building host, copied from their singleton
 * instances by Binding; both stay null until Binding is called.
 */
using LorvoTix.BattleTime.Gameplay;
namespace MiroLor.Blitz.Game {

    public static class Game {

        static public void Binding ()
        {
            Level = Model_Level.instance;
            Buildings = ModelHost_Buildings.instance;
        }

        static public Model_Level Level {get; private set;}
        static public ModelHost_Buildings Buildings {get; private set;}
	}
}
