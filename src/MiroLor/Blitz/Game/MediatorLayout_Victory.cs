/*
 * Drives the victory screen: on registration it wires the next button and subscribes to
 * level-passed, level-played, layout-switch and panel-tween events, and on removal it detaches the
 * same handlers. Level events fill the view's reward and stat fields. A layout switch to Victory
 * shows the main panel, while any other layout hides it. Tween states toggle the victory effects
 * and show sound, and pressing next loads a menu scene chosen by the current skin.
 */
using UnityEngine.SceneManagement;

namespace MiroLor.Blitz.Game
{
    public class MediatorLayout_Victory : Mediator_Layout<ViewLayout_Victory>
    {
        // CONSTRUCT:

        public MediatorLayout_Victory() {}

        // OVERRIDES:

        protected override void OnRegister()
        {
            base.OnRegister();
            SetDelegate(view.buttonNext, "OnClickButtonNext");
            Game.Level.levelPassed.Listener += UpdateToolbarStats;
            Game.Level.levelPlayed.Listener += UpdateToolbarRewards;
            Common.SwitchLayout.Listener += SwitchLayout;
            view.tweenedPanelMain.Listener += OnTweenPanelMain;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            // Each unsubscribe mirrors one in OnRegister; a handler left attached would stay
            // referenced by its event after the mediator is removed.
            DelDelegate(view.buttonNext);
            Game.Level.levelPassed.Listener -= UpdateToolbarStats;
            Game.Level.levelPlayed.Listener -= UpdateToolbarRewards;
            Common.SwitchLayout.Listener -= SwitchLayout;
            view.tweenedPanelMain.Listener -= OnTweenPanelMain;
        }

        // METHODS:

        private void UpdateToolbarRewards()
        {
            // Both rewards are looked up with the current difficulty, so the same mission can
            // yield different coins and stars.
            view.coins = Game.Level.mission.GetRewardCoins(Game.Level.difficulty);
            view.stars = Game.Level.mission.GetRewardStars(Game.Level.difficulty);
        }

        private void UpdateToolbarStats()
        {
            int kills = Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.KilledUnits_All);
            int grabs = Game.Level.humanPlayer.GetCounter(LevelVO_Player.Counters.CapturedBuildings_All);
            view.kills = kills.ToString();
            view.grabs = grabs.ToString();
            view.time = Game.Level.stringLevelTime;
        }

        private void OnClickButtonNext()
        {
            // The scene name is built by appending Common.skin to "Menu-", so each skin needs its
            // own menu scene.
            SceneManager.LoadScene("Menu-" + Common.skin);
        }

        private void OnTweenPanelMain(Layout_TweenState state)
        {
            // Tween states not listed here change nothing on the view.
            switch (state)
            {
                case Layout_TweenState.AfterHide:
                    view.fxVictoryPlay = false;
                    break;
                case Layout_TweenState.AfterShow:
                    view.fxVictoryPlay = true;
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
                case Layout_Name.Victory:
                    view.ShowPanelMain();
                    break;
                // Every layout other than Victory falls here, so switching anywhere else closes
                // the panel.
                default:
                    view.HidePanelMain();
                    break;
            }
        }
    }
}
