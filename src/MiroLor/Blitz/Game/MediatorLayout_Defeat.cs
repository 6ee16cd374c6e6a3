/*
 * Runs the defeat screen. When the level fails, it copies the human player's kill and capture
 * counters and the level time into the view. It shows its main panel only for the Defeat layout,
 * and sends the player back to the game or menu scene named after the current skin.
 */
using UnityEngine.SceneManagement;
using static MiroLor.Blitz.Game.Game;

namespace MiroLor.Blitz.Game
{
	public class MediatorLayout_Defeat : Mediator_Layout<ViewLayout_Defeat>
	{
		//
		// Mediator Lifecycle
		//

		protected override void OnRegister()
		{
			base.OnRegister();

			SetDelegate(view.buttonReplay, "OnClickButtonReplay");
			SetDelegate(view.buttonNext, "OnClickButtonNext");
			Level.levelFailed.Listener += UpdateToolbarStats;
			Common.SwitchLayout.Listener += SwitchLayout;
			view.tweenedPanelMain.Listener += OnTweenPanelMain;
		}

		protected override void OnRemove()
		{
			base.OnRemove();
			
			DelDelegate(view.buttonReplay);
			DelDelegate(view.buttonNext);
			Level.levelFailed.Listener -= UpdateToolbarStats;
			Common.SwitchLayout.Listener -= SwitchLayout;
			view.tweenedPanelMain.Listener -= OnTweenPanelMain;
		}

		//
		// Private lifecycle
		//

		private void UpdateToolbarStats()
		{
			int statKills = Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_All);
			int statGrabs = Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_All);

			view.kills	= statKills.ToString();
			view.grabs	= statGrabs.ToString();
			view.time	= Level.stringLevelTime;
			// No coins or stars are shown on defeat; both are reset to zero here.
			view.coins	= 0;
			view.stars	= 0;
		}

		//
		// Listeners
		//

		private void OnClickButtonReplay()
		{
			SceneManager.LoadScene("Game-"+Common.skin);
			// The counter is incremented after LoadScene is called; Unity completes the load in a
			// later frame, so this line still runs.
			Common.Player.sidEventSpecialPackHelp.value ++;
		}

		private void OnClickButtonNext()
		{
			SceneManager.LoadScene("Menu-"+Common.skin);
		}

		private void OnTweenPanelMain(Layout_TweenState state)
		{
			switch (state)
			{
				// The defeat effect is turned off once the panel is hidden and turned on only
				// after it is fully shown. The show sound starts before the tween.
				case Layout_TweenState.AfterHide:
					view.fxDefeatPlay = false;
					break;

				case Layout_TweenState.AfterShow:
					view.fxDefeatPlay = true;
					break;

				case Layout_TweenState.BeforeShow:
					view.sfxShowPlay = true;
					break;
			}
		}

		private void SwitchLayout(Layout_Name layout)
		{
			switch (layout)
			{
				// Any other layout hides the panel, so dispatching a different layout is enough to
				// dismiss it.
				case Layout_Name.Defeat:
					view.ShowPanelMain();
					break;
				default:
					view.HidePanelMain();
					break;
			}
		}
	}
}
