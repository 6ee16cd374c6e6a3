using UnityEngine;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// The level end's score and the coins and stars it credited.
    /// </summary>
    public class Item_LevelEnd_Score : MonoBehaviour
    {
        public UILabel labelScore;
        public UILabel labelCoins;
        public UILabel labelStars;

        public int score { set { if (labelScore) labelScore.text = value.ToString(); } }
        public int coins { set { if (labelCoins) labelCoins.text = "+" + value + "[Currency_Coins]"; } }
        public int stars { set { if (labelStars) labelStars.text = "+" + value + "[Currency_Stars]"; } }
    }
}
