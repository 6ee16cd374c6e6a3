/*
 * Heroes panel references: item prefab, item list container, scroll view and scroll bar.
 */
using UnityEngine;

namespace MiroLor.BattleTime.Campaign
{
	public class ViewPanel_Heroes : View_Panel<ViewPanel_Heroes>
	{
		public GameObject itemPrefab;
		public GameObject itemList;
		public UIScrollView scrollView;
		public UIScrollBar scrollBar;
	}
}
