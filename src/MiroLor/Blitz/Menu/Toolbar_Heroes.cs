/*
 * Extends Toolbar with six public Button_Hero fields, one for each hero.
 */
namespace MiroLor.Blitz.Menu
{
    public class Toolbar_Heroes:Toolbar
    {
        public Button_Hero buttonHeroWarrior;
		public Button_Hero buttonHeroNecromancer;
		public Button_Hero buttonHeroWizard;
		public Button_Hero buttonHeroDruid;
        public Button_Hero buttonHeroArcher;
        public Button_Hero buttonHeroPriest;
    }
}
