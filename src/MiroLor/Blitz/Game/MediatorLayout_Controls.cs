using UnityEngine;
using MiroLor.BattleTime;
using static MiroLor.Blitz.Game.Game;

namespace MiroLor.Blitz.Game
{
	public class MediatorLayout_Controls : Mediator_Layout<ViewLayout_Controls>
	{
		//
		// Vars
		//

		private Item_Boost[] _boosts;

		//
		// Mediator Lifecycle
		//

		protected override void OnRegister()
		{
			base.OnRegister();
			InitGrid();

			view.lineRed.rightAnchor.relative = 0.25f;
			view.lineBlue.leftAnchor.relative = 0.25f;
			view.lineBlue.rightAnchor.relative = 0.50f;
			view.lineGreen.leftAnchor.relative = 0.50f;
			view.lineGreen.rightAnchor.relative = 0.75f;
			view.lineYellow.leftAnchor.relative = 0.75f;

			view.labelTimer.text = Level.stringLevelTime;
			view.labelStars.text = "[star]"+Common.Wallet.sidCashStars.value;

			SetDelegate(view.buttonBoosts, "OnClickButtonBoosts");
			SetDelegate(view.buttonExit, "OnClickButtonExit");
			SetDelegate(view.buttonOptions, "OnClickButtonOptions");
			SetDelegate(view.buttonHelp, "OnClickButtonHelp");
			SetDelegate(view.buttonReplay, "OnClickButtonReplay");

			if(view.tweenBlocker)
			{
				view.tweenBlocker.SetOnFinished(new EventDelegate(this, "OnFinishedTweenBlocker"));
			}

			_boosts = view.gridBoosts.GetComponentsInChildren<Item_Boost>();
			foreach(Item_Boost child in _boosts)
			{
				child.Init();
				child.onClickButtonUse += OnClickButtonUse;
			}

			Common.applicationFocus.Listener += OnFocus;
			Common.applicationPause.Listener += OnPause;
			Common.SwitchLayout.Listener     += SwitchLayout;
			Common.Wallet.onChange           += OnChangeWallet;
			Level.levelLoaded.Listener       += UpdateToolbarBlocker;
			UIEventListener.Get(view.tweenBlocker.gameObject).onClick += OnClickBlocker;
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			FreeGrid();

			DelDelegate(view.buttonBoosts);
			DelDelegate(view.buttonExit);
			DelDelegate(view.buttonOptions);
			DelDelegate(view.buttonHelp);
			DelDelegate(view.buttonReplay);

			if(view.tweenBlocker)
			{
				view.tweenBlocker.RemoveOnFinished(new EventDelegate(this, "OnFinishedTweenBlocker"));
			}

			if(view.gridBoosts)
			{
				_boosts = view.gridBoosts.GetComponentsInChildren<Item_Boost>();
				foreach(Item_Boost child in _boosts)
				{
					child.Free();
					child.onClickButtonUse -= OnClickButtonUse; 
				}
			}

			Common.applicationFocus.Listener -= OnFocus;
			Common.applicationPause.Listener -= OnPause;
			Common.SwitchLayout.Listener     -= SwitchLayout;
			Common.Wallet.onChange           -= OnChangeWallet;
			Level.levelLoaded.Listener       -= UpdateToolbarBlocker;
			UIEventListener.Get(view.tweenBlocker.gameObject).onClick -= OnClickBlocker;
		}

		//
		// Private lifecycle
		//

		private void InitGrid()
		{
			var collection = Common.Notes.collectionGame;
			if(view.gridNotes && view.itemNotePrefab)
			{
				ShadowTools.DestroyAllChildren(view.gridNotes.gameObject);
				foreach(ModelItem_Note child in collection)
				{
					int order              = 0; 
					GameObject go          = NGUITools.AddChild(view.gridNotes.gameObject, view.itemNotePrefab);
					Item_Note item         = go.GetComponent<Item_Note>();
					    item.Init(child);
					    item.rootPanel.depth = view.rootPanel.depth - 1;
					    item.transform.localPosition = ShadowTools.RoundToInt(item.transform.localPosition);
					    item.onPressBegin += (state) => 
						{
						    item.rootPanel.depth = state ? ((++order) + item.rootPanel.depth) : view.rootPanel.depth - 1;
						};

					#if UNITY_5_4_OR_NEWER
					    item.transform.localScale = Vector3.one;
					#endif
				}
				view.gridNotes.Reposition();
			}
		}
		private void FreeGrid()
		{
			if(view.gridNotes)
			{
				var list = view.gridNotes.GetComponentsInChildren<Item_Note>();
				foreach(var child in list) child.Free();
			}
		}

		private void UpdateToolbarBlocker()
		{
			string difficulty = Level.mission.GetDifficultyTitle(Level.difficulty);
			string message    = Localization.Get("LevelStatus_TapToContinue");
			view.toolbarBlocker.label.text = string.Format(message, difficulty, Level.mission.num);
		}

		//
		// Listeners
		//

		private void OnFocus(bool focus)
		{
			if(focus) return;
			if(Level.battleIsPaused) return;
			if(!view.gridOptions || !view.tweenBlocker) return;
			
			UITweener optionsTweens = view.gridOptions.GetComponent<UITweener>();
			          optionsTweens.PlayForward();

			Level.battleIsPaused = true;
			NGUITools.SetActive(view.tweenBlocker.gameObject, true);
			view.tweenBlocker.PlayForward();
			view.buttonOptions.normalSprite = "FBBZUI_Button_PlayAlt";
		}

		private void OnPause(bool pause)
		{
			if(!pause) return;
			if(Level.battleIsPaused) return;
			if(!view.gridOptions || !view.tweenBlocker) return;

			UITweener optionsTweens = view.gridOptions.GetComponent<UITweener>();
			          optionsTweens.PlayForward();

			Level.battleIsPaused = true;
			NGUITools.SetActive(view.tweenBlocker.gameObject, true);
			view.tweenBlocker.PlayForward();
			view.buttonOptions.normalSprite = "FBBZUI_Button_PlayAlt";
		}

		private void OnChangeWallet()
		{
			if(view.labelStars)
			{
				view.labelStars.text = "[star]"+Common.Wallet.sidCashStars.value;
			}
		}

		private void OnClickBlocker(GameObject go)
		{
			if(!view.gridOptions || !view.tweenBlocker) return;

			UITweener optionsTweens = view.gridOptions.GetComponent<UITweener>();
			          optionsTweens.PlayReverse();

			Level.battleIsPaused = false;
			view.tweenBlocker.PlayReverse();
			view.buttonOptions.normalSprite = "FBBZUI_Button_Pause";
			view.HidePanelHelp();
		}

		private void OnClickButtonUse(Enum_Boosts boost)
		{
			if(Common.Wallet.sidCashStars.value >= 1)
			{
				Common.Wallet.sidCashStars.DecValue(1);
				Level.humanPlayer.boostTimers[(int)boost] += Common.Heroes.GetBoostDuration(boost);

				if(!view.gridBoosts || !view.tweenBlocker) return;

				UITweener boostsTween = view.gridBoosts.GetComponent<UITweener>();
				          boostsTween.PlayReverse();
            }
		}

		private void OnClickButtonBoosts()
		{
			if(!view.gridBoosts || !view.tweenBlocker) return;
			
			UITweener boostsTween = view.gridBoosts.GetComponent<UITweener>();
			          boostsTween.Toggle();
		}

		private void OnClickButtonReplay()
		{
			Common.Dialogs.header     = Localization.Get("DialogBox_Header_LevelRestart");
			Common.Dialogs.message    = Localization.Get("DialogBox_Message_LevelRestart");
			Common.Dialogs.mainColor  = ShadowPalette.White;
			Common.Dialogs.iconName   = "FBBZUI_Button_Restart";
			Common.Dialogs.onButton   = OnButtonLevelRestart;
			Common.ShowDialog.Dispatch(true, true, false);
		}

		private void OnButtonLevelRestart(ModelHost_Dialogs.Buttons button)
		{
			switch(button)
			{
				case ModelHost_Dialogs.Buttons.Accept:
					UnityEngine.SceneManagement.SceneManager.LoadScene("Game-"+Common.skin);
					Common.Player.sidEventSpecialPackHelp.value ++;
					break;

				case ModelHost_Dialogs.Buttons.Reject:
					break;
			}
		}

		private void OnClickButtonExit()
		{
			Common.Dialogs.header     = Localization.Get("DialogBox_Header_LevelExit");
			Common.Dialogs.message    = Localization.Get("DialogBox_Message_LevelExit");
			Common.Dialogs.mainColor  = ShadowPalette.White;
			Common.Dialogs.iconName   = "FBBZUI_Button_Login";
			Common.Dialogs.onButton   = OnButtonLevelExit;
			Common.ShowDialog.Dispatch(true, true, false);
		}

		private void OnButtonLevelExit(ModelHost_Dialogs.Buttons button)
		{
			switch(button)
			{
				case ModelHost_Dialogs.Buttons.Accept:
					UnityEngine.SceneManagement.SceneManager.LoadScene("Menu-"+Common.skin);
					break;

				case ModelHost_Dialogs.Buttons.Reject:
					break;
			}
		}

		private void OnClickButtonHelp()
		{
			Common.SwitchLayout.Dispatch(Layout_Name.Tutorial);
		}

		private void OnClickButtonOptions()
		{
			if(!view.gridOptions || !view.tweenBlocker) return;
		 
			UITweener optionsTweens = view.gridOptions.GetComponent<UITweener>();
			          optionsTweens.Toggle();

			Level.battleIsPaused = (optionsTweens.direction == AnimationOrTween.Direction.Forward);
			if(optionsTweens.direction == AnimationOrTween.Direction.Forward)
			{
				NGUITools.SetActive(view.tweenBlocker.gameObject, true);
				view.tweenBlocker.PlayForward();
				view.buttonOptions.normalSprite = "FBBZUI_Button_PlayAlt";
				view.ShowPanelHelp();
			}
			else
			{
				view.tweenBlocker.PlayReverse();
				view.buttonOptions.normalSprite = "FBBZUI_Button_Pause";
				view.HidePanelHelp();
			}
		}

		private void OnFinishedTweenBlocker()
		{
			if(UITweener.current.direction == AnimationOrTween.Direction.Forward)
			{
			}
			else if(UITweener.current.direction == AnimationOrTween.Direction.Reverse)
			{
				NGUITools.SetActiveSelf(view.tweenBlocker.gameObject, false);
			}
		}

		private void SwitchLayout(Layout_Name layout)
		{
			switch (layout)
			{
				default:
					break;
			}
		}

		//
		// Update
		//

		private void Update()
		{
			if(view.lineRed && view.lineBlue && view.lineGreen && view.lineYellow && !Level.battleIsPaused)
			{
				float summResources = LevelVO_Player.allResources - Level.Player(0).curResources;
				view.lineRed.enabled    = Level.Player(1).curResources > 0;
				view.lineBlue.enabled   = Level.Player(2).curResources > 0;
				view.lineGreen.enabled  = Level.Player(3).curResources > 0;
				view.lineYellow.enabled = Level.Player(4).curResources > 0;
				
				if(summResources > 0)
				{
					float value = Level.Player(1).curResources/summResources;
					view.lineRed.rightAnchor.relative  = value;
					view.lineBlue.leftAnchor.relative  = value;
					
					value += Level.Player(2).curResources/summResources;
					view.lineBlue.rightAnchor.relative = value;
					view.lineGreen.leftAnchor.relative = value;

					value += Level.Player(3).curResources/summResources;
					view.lineGreen.rightAnchor.relative = value;
					view.lineYellow.leftAnchor.relative = value;
				}
			}

			if(view.labelTimer)
			{
				view.labelTimer.text = Level.stringLevelTime;
			}
		}
	}
}
