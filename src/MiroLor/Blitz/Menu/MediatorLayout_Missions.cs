using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiroLor.Blitz.Menu {
	/// <summary>
	/// One button per mission; the chosen mission becomes the current one and is played.
	/// </summary>
	public class MediatorLayout_Missions : Mediator_Layout<ViewLayout_Missions> {

		protected override void OnRegister(){
			base.OnRegister();

			InitGrid();

			Common.SwitchLayout.Listener += SwitchLayout;
		}

		protected override void OnRemove(){
			base.OnRemove();

			FreeGrid();

			Common.SwitchLayout.Listener -= SwitchLayout;
		}

		void InitGrid() {
			if(view.grid && view.itemPrefab) {
				ShadowTools.DestroyAllChildren(view.grid.gameObject);

				foreach(var mission in Common.Missions.collection) {
					var item = NGUITools.AddChild(view.grid.gameObject, view.itemPrefab).GetComponent<Item_Mission>();
					item.Init(mission);
					item.onClickButton += OnClickButtonMission;
				}

				view.grid.Reposition();
			}
		}

		void FreeGrid() {
			if(view.grid) {
				foreach(var item in view.grid.GetComponentsInChildren<Item_Mission>(true)) {
					item.Free();
					item.onClickButton -= OnClickButtonMission;
				}
			}
		}

		void OnClickButtonMission(ModelItem_Mission mission) {
			// The choice is stored before the battle's scene is asked for, which reads it.
			Common.Missions.sidCurrentMissionNum.SetValue(mission.num);
			SceneManager.LoadScene("Game-" + Common.skin);
		}

		void SwitchLayout(Layout_Name layout) {
			switch(layout) {
				case Layout_Name.Missions:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}

	}
}
