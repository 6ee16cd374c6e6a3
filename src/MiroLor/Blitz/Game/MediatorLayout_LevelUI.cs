using UnityEngine;
using UnityEngine.SceneManagement;
using static MiroLor.Blitz.Game.Game;

namespace MiroLor.Blitz.Game
{
	public class MediatorLayout_LevelUI : Mediator_Layout<ViewLayout_LevelUI>
	{
		//
		// Mediator Lifecycle
		//

		protected override void OnRegister()
		{
			base.OnRegister();

			Common.SwitchLayout.Listener += OnSwitchLayout;
			Level.levelLoaded.Listener   += OnLoadedMap;
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			Common.SwitchLayout.Listener -= OnSwitchLayout;
			Level.levelLoaded.Listener   -= OnLoadedMap;
		}

		//
		// Listeners
		//

		private void OnLoadedMap()
		{
			GameObject prefab = view.itemPrefab;
			GameObject binder = view.root.gameObject;
			if(binder && prefab)
			{
				ShadowTools.DestroyAllChildren(binder);
				foreach(LevelVO_Building data in Level.listOfBuildings)
				{
					GameObject      go  = NGUITools.AddChild(binder, prefab);
					Item_Building   item = go.GetComponent<Item_Building>();
					                item.Init(data);
									item.fxBuildingSelect = view.fxBuildingSelect;
									item.fxBuildingRadius = view.fxBuildingRadius;
					                item.transform.localPosition = data.position;
					#if UNITY_5_4_OR_NEWER
					                item.transform.localScale = Vector3.one;
					#endif
				}
			}
		}

		private void OnSwitchLayout(Layout_Name layout)
		{
			switch (layout)
			{
				case Layout_Name.Gameplay:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}
	}
}
