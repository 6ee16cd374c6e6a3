/*
 * Holds player event flags and profile strings in one lazily created shared instance. Each value
 * object gets this model as owner, a key made of "Player." and an enum name, and a default value.
 * Flags start at 0 and strings start empty. Event flags use ClientIData, and the email and
 * nickname use ServerSData.
 */
namespace MiroLor.BattleTime
{
    /// <summary>
    /// Player progress info
    /// </summary>
    public class Model_Player : Model
    {
        private static Model_Player _instance;

        /// <summary>
        /// The member names become key suffixes, so renaming a member changes the key passed to its
        /// data object.
        /// </summary>
        public enum Prefs
        {
            Event_FirstLaunch,
            EventSpecialPackSale,
            EventSpecialPackHelp,
            EventPlayerEmail,
            EventPlayerNickname,
            EventSpecialV110,
            EventInstallV110,
        }

        //runtime resources
        //local with sync deltas
        public ClientIData sidEventFirstLaunch;
        public ClientIData sidEventSpecialPackSale;
        public ClientIData sidEventSpecialPackHelp;
        public ClientIData sidEventSpecialV110;
        public ClientIData sidEventInstallV110;
        //from server
        public ServerSData ssdPlayerEmail;
        public ServerSData ssdPlayerNickname;

        /// <summary>
        /// Private, so the instance property is the only way to get a model.
        /// </summary>
        private Model_Player()
        {
            // For example, Event_FirstLaunch yields the key "Player.Event_FirstLaunch".
            sidEventFirstLaunch = new ClientIData(this, "Player." + Prefs.Event_FirstLaunch.ToString(), 0);
            sidEventSpecialPackSale = new ClientIData(this, "Player." + Prefs.EventSpecialPackSale.ToString(), 0);
            sidEventSpecialPackHelp = new ClientIData(this, "Player." + Prefs.EventSpecialPackHelp.ToString(), 0);
            sidEventSpecialV110 = new ClientIData(this, "Player." + Prefs.EventSpecialV110.ToString(), 0);
            sidEventInstallV110 = new ClientIData(this, "Player." + Prefs.EventInstallV110.ToString(), 0);
            ssdPlayerEmail = new ServerSData(this, "Player." + Prefs.EventPlayerEmail.ToString(), string.Empty);
            ssdPlayerNickname = new ServerSData(this, "Player." + Prefs.EventPlayerNickname.ToString(), string.Empty);
        }

        public static Model_Player instance
        {
            get
            {
                // Built on the first read and reused after that, so the log line runs once per
                // created instance.
                if (_instance == null)
                {
                    _instance = new Model_Player();
                    ShadowDebug.Log("Model_Player::instance was created");
                }
                return _instance;
            }
        }
    }
}
