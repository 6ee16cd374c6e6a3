/*
 * Builds the award list once at bind time, frees its items at free time, and toggles visibility on
 * each layout switch heard in between.
 */
using LorvoTix.BattleTime.Campaign;
using UnityEngine;

namespace MiroLor.BattleTime.Campaign
{
	/// <summary>
	/// Lists one Item_Award per award with its progress; shown on Campaign_Awards.
	/// </summary>
	public class MediatorPanel_Awards : Mediator_Panel<ViewPanel_Awards>
	{
		protected override void OnBind()
		{
			base.OnBind();
			if (view.itemList && view.itemPrefab)
			{
				// Clears items left from an earlier bind or placed in the prefab, so the list
				// holds only the items added below.
				ShadowTools.DestroyAllChildren(view.itemList);
				foreach (var record in MiroLor.Awards.valueCollection)
				{
					NGUITools.AddChild(view.itemList, view.itemPrefab).GetComponent<Item_Award>().Init(record);
				}
			}
			Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;
		}

		protected override void OnFree()
		{
			base.OnFree();
			if (view.itemList)
			{
				// The true argument reaches inactive items too, so hidden ones are freed as well.
				foreach (var item in view.itemList.GetComponentsInChildren<Item_Award>(true)) { item.Free(); }
			}
			Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;
		}

		void OnSwitchLayout(Layout_Name layout)
		{
			if (layout == Layout_Name.Campaign_Awards) { view.Show(); }
			else { view.Hide(); }
		}
	}
}
