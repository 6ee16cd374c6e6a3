/*
 * Sets the text of a single info label through infoText.
 */
using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{
	public class Item_MissionInfo : MonoBehaviour
	{
		public UILabel labelInfo;

		public string infoText { set { if (labelInfo) { labelInfo.text = value; } } }
	}
}
