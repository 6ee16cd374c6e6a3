/*
 * Fills the campaign map with one mission button per Common.Missions record and reacts to their
 * clicks and toggles. InitGrid remembers the button of the current mission, and OnInit scrolls the
 * view by that button's offset. A click stores the mission number and loads the Gameplay scene.
 * The map layout shows the panel, and any other layout blurs it instead of hiding it.
 */
using LorvoTix.BattleTime.Campaign;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiroLor.BattleTime.Campaign
{
	public class MediatorPanel_Map : Mediator_Panel<ViewPanel_Map>
	{
		protected UICenterOnChild _centerOnChild;
		protected Transform _centerItem;
		protected override void OnBind()
		{
			base.OnBind();
			
			_centerOnChild = view.itemList.GetComponent<UICenterOnChild>();
            InitGrid();
			
			if (_centerOnChild) { _centerOnChild.onCenter += OnCenter; }

            Common.SwitchLayout.onSwitchLayout += OnSwitchLayout;
        }
        protected override void OnInit()
        {
            base.OnInit();
			
			// Moving by minus the item's local x brings it to the scroll origin; for example, an
			// item at x 600 shifts the content by -600. If no record matched the current mission,
			// _centerItem is null and the view stays put.
			if (view.scrollView && _centerItem) { view.scrollView.MoveRelative(new Vector3(-_centerItem.localPosition.x, 0, 0)); }
        }
        protected override void OnFree()
		{
			base.OnFree();
			FreeGrid();
			
			if (_centerOnChild) { _centerOnChild.onCenter -= OnCenter; }

            Common.SwitchLayout.onSwitchLayout -= OnSwitchLayout;
        }

		void InitGrid()
		{
			var records = Common.Missions.list;
			if (view.itemList && view.itemPrefab)
			{
                ShadowTools.DestroyAllChildren(view.itemList);

                // Availability is rechecked before any button is built, so each Init sees the
                // updated records.
                Common.Missions.RecheckAvailability();
				foreach (var record in records)
				{
					var itemGO = NGUITools.AddChild(view.itemList, view.itemPrefab);
					var item = itemGO.GetComponent<ItemButton_Mission>();

					item.Init(record);
					item.onClickButton += OnClickButtonMission;
                    item.onChangeToggle += OnClickToggleMission;

                    // Only the button whose number equals the current mission is kept for
                    // centering.
                    if (Common.Missions.currMissionNum == record.num) { _centerItem = item.transform; }
                }
			}
		}
		void FreeGrid()
		{
			if (view.itemList)
			{
				var items = view.itemList.GetComponentsInChildren<ItemButton_Mission>(true);
				foreach (var item in items)
				{
					item.Free();
					item.onClickButton -= OnClickButtonMission;
                    item.onChangeToggle -= OnClickToggleMission;
                }
			}
		}
        
		void OnCenter(GameObject centeredObject)
		{
		}
		
        void OnClickButtonMission(ModelItem_Mission info)
		{
			// The number is stored before the scene load, so the selection is in place when
			// Gameplay starts loading.
			Common.Missions.currMissionNum = info.num;
			SceneManager.LoadScene("Gameplay");
        }
        /// <summary>
        /// Accept opens the products layout; Reject does nothing.
        /// </summary>
        void OnButtonDialogLevelPack1(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    Common.SwitchLayout.Show(Layout_Name.Campaign_Products);
                    break;
                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }

        void OnClickToggleMission(ModelItem_Mission info, bool status)
        {
            // Only a toggle turning on changes the selection. Turning one off leaves the current
            // mission as it was.
            if (status) { Common.Missions.currMissionNum = info.num; }
        }
        
        void OnSwitchLayout(Layout_Name layout)
        {
            switch (layout)
            {
                case Layout_Name.Campaign_Map: { view.Show(); break; }
                default: { view.Blur(); break; }
            }
        }
    }
}
