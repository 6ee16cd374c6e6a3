using UnityEngine;
using MiroLor;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// One standings row of the level end: its header and a value per side (1 to 4) in the side's
    /// colour; a side shown as -1 took no part and is hidden.
    /// </summary>
    public class Item_StandingsPlayers : MonoBehaviour
    {
        public UILabel labelHeader;
        public UILabel[] labelPlayers;

        public void Init(string header, int[] values)
        {
            if (labelHeader) labelHeader.text = header;
            for (int i = 0; labelPlayers != null && i < labelPlayers.Length; i++)
            {
                if (!labelPlayers[i]) continue;
                bool shown = i < values.Length && values[i] >= 0;
                NGUITools.SetActiveSelf(labelPlayers[i].gameObject, shown);
                if (!shown) continue;
                labelPlayers[i].text = values[i].ToString();
                labelPlayers[i].color = LevelVO_Player.ColorValues[i + 1];
            }
        }
    }
}
