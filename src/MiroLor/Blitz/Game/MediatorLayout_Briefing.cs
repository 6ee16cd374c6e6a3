/*
 * Runs the pre-mission briefing. Each time the help panel is about to show, it fills one toggle
 * and one label per difficulty from the mission's stored difficulty. When the Briefing layout is
 * selected, it picks which panel to show. On play, it copies the checked toggle into
 * Level.difficulty and then switches to gameplay.
 */
using UnityEngine;
using static MiroLor.Blitz.Game.Game;

namespace MiroLor.Blitz.Game
{
	public class MediatorLayout_Briefing : Mediator_Layout<ViewLayout_Briefing>
	{
		//
		// Mediator Lifecycle
		//

		protected override void OnRegister()
		{
			base.OnRegister();

			SetDelegate(view.buttonPlay, "OnClickButtonPlay");
			view.tweenedPanelHelp.Listener += TweenedPanelHelp;

			Common.SwitchLayout.Listener += SwitchLayout;
			Level.levelLoaded.Listener   += UpdateToolbarBlocker;
			UIEventListener.Get(view.toolbarBlocker.gameObject).onClick += OnClickBlocker;
		}
		
		protected override void OnRemove()
		{
			base.OnRemove();
			DelDelegate(view.buttonPlay);
			view.tweenedPanelHelp.Listener -= TweenedPanelHelp;
			
			Common.SwitchLayout.Listener -= SwitchLayout;
			Level.levelLoaded.Listener   -= UpdateToolbarBlocker;
			UIEventListener.Get(view.toolbarBlocker.gameObject).onClick -= OnClickBlocker;
		}

		//
		// Private lifecycle
		//

		private void UpdateToolbarBlocker()
		{
			string difficulty = Level.mission.GetDifficultyTitle(Level.difficulty);
			string message    = Localization.Get("LevelStatus_TapToPlay");
			// {0} gets the difficulty title and {1} the mission number.
			view.toolbarBlocker.label.text = string.Format(message, difficulty, Level.mission.num);
		}

		private void UpdateToolbarDifficulty()
		{
			UpdateToolbarDifficultyItem(view.toggleSimple, view.labelSimple, ModelItem_Mission.Difficulty.Simple);
			UpdateToolbarDifficultyItem(view.toggleNormal, view.labelNormal, ModelItem_Mission.Difficulty.Normal);
			UpdateToolbarDifficultyItem(view.toggleExpert, view.labelExpert, ModelItem_Mission.Difficulty.Expert);
			UpdateToolbarDifficultyItem(view.toggleBrutal, view.labelBrutal, ModelItem_Mission.Difficulty.Brutal);
			UpdateToolbarDifficultyItem(view.toggleUnreal, view.labelUnreal, ModelItem_Mission.Difficulty.Unreal);
		}
		
		private void UpdateToolbarDifficultyItem(UIToggle toggle, UILabel label, ModelItem_Mission.Difficulty difficulty)
		{
			if(toggle && toggle.activeSprite)
			{
				// The toggle is checked when the stored difficulty is exactly one below this row,
				// or on every row when it equals Unreal. OnClickButtonPlay keeps the last checked
				// toggle, so Unreal is chosen in that case.
				toggle.value = (Level.mission.sidDifficulty.value == (int)difficulty-1 || Level.mission.sidDifficulty.value == (int)ModelItem_Mission.Difficulty.Unreal);
				UISprite sprite = toggle.GetComponent<UISprite>();
				if(sprite)
				{
					// Rows at or below the stored difficulty turn green, the rest white.
					sprite.color = (Level.mission.sidDifficulty.value >= (int)difficulty) ? ShadowPalette.Green : ShadowPalette.White;
				}
			}

			if(label)
			{
				string stars = string.Empty;
				int star0 = (int)difficulty+1;
				int star1 = Level.mission.sidDifficulty.value+1;
				// Example: a row whose value is 3 with a stored value of 0 gives star0 4 and star1
				// 1, so the loop emits [Difficulty4][Difficulty3][Difficulty2]. A row at or below
				// the stored value gets only its own tag.
				if(star0 <= star1)
				{
					stars = string.Format("[Difficulty{0}]", star0);
				}
				else
				{
					for(int i = star0; i > star1; i--)
					{
						stars += string.Format("[Difficulty{0}]", i);
					}
				}
				int curCoins      = Level.mission.GetRewardCoins(difficulty);
				int curStars      = Level.mission.GetRewardStars(difficulty);
				string difficult  = Level.mission.GetDifficultyTitle(difficulty);
				string missStatus = Level.mission.GetMissionStatus(difficulty);
				label.text = string.Format(ModelItem_Mission.FormatItemMissionDetail, difficult, missStatus, stars, curCoins, curStars);
			}
		}
		
		//
		// Listeners
		//

		private void OnClickButtonPlay()
		{
			// The checks run in order and each one overwrites the last, so the highest checked
			// toggle wins. If none is checked, Level.difficulty keeps its previous value.
			if(view.toggleSimple.value) Level.difficulty = ModelItem_Mission.Difficulty.Simple;
			if(view.toggleNormal.value) Level.difficulty = ModelItem_Mission.Difficulty.Normal;
			if(view.toggleExpert.value) Level.difficulty = ModelItem_Mission.Difficulty.Expert;
			if(view.toggleBrutal.value) Level.difficulty = ModelItem_Mission.Difficulty.Brutal;
			if(view.toggleUnreal.value) Level.difficulty = ModelItem_Mission.Difficulty.Unreal;

			Common.SwitchLayout.Dispatch(Layout_Name.Gameplay);
		}

		private void OnClickBlocker(GameObject go)
		{
			// Starts gameplay with the current Level.difficulty without reading the toggles.
			Common.SwitchLayout.Dispatch(Layout_Name.Gameplay);
		}

		private void TweenedPanelHelp(Layout_TweenState state)
		{
			switch(state)
			{
				case Layout_TweenState.BeforeShow:
					UpdateToolbarDifficulty();
					break;
			}
		}

		private void SwitchLayout(Layout_Name layout)
		{
			switch (layout)
			{
				case Layout_Name.Briefing:
					// At or above MinDifficulty, the help panel, whose show tween fills the
					// difficulty rows, replaces the main panel. Any other layout hides both
					// panels.
					if(Level.mission.sidDifficulty.value >= ModelItem_Mission.MinDifficulty)
					{
						view.HidePanelMain();
						view.ShowPanelHelp();
					}
					else
					{
						view.ShowPanelMain();
						view.HidePanelHelp();
					}
					break;
				default:
					view.HidePanelMain();
					view.HidePanelHelp();
					break;
			}
		}
	}
}
