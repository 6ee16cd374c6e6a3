/*
 * Groups a name with a list of UISpriteData; the constructor sets only the name, and the list
 * starts empty.
 */
using System.Collections.Generic;

namespace LorvoTix.BattleTime.Gameplay
{
    public class SFSpriteset
    {
        #region Public Variables

        public string                  name;
        public List<UISpriteData>      sprites = new List<UISpriteData>();

        #endregion
        #region Constructor

        public SFSpriteset(string name)
        {
            this.name = name;
        }
        #endregion
    }
}
