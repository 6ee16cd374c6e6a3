/*
 * Map panel with item prefab, list and scroll view, plus Blur, which switches its animator to the
 * Blurred status.
 */
using UnityEngine;

namespace MiroLor.BattleTime.Campaign
{
	public class ViewPanel_Map : View_Panel<ViewPanel_Map>
	{
		public GameObject itemPrefab;
		public GameObject itemList;
		public UIScrollView scrollView;

		public virtual void Blur()
		{
			SetAnimatorState((int)Status.Blurred);
		}
	}
}
