using LorvoTix.Shadow;
using MiroLor.BattleTime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvoTix.BattleTime.Gameplay
{
    /// <summary>
    /// Pre-mission panel. It has five difficulty toggles, a shared reward and status label, and
    /// back and play buttons. It is visible only for the Gameplay_Start layout.
    /// </summary>
    public class MediatorPanel_LevelStart : Mediator_Panel<ViewPanel_LevelStart>
    {
        #region Mediator

        protected override void OnPrep()
        {
            base.OnPrep();

            SetDelegate(view.buttonBack    , "OnClickButtonBack");
            SetDelegate(view.buttonPlay    , "OnClickButtonPlay");

            // UIToggle
            AddDelegate(view.toggleSimple , "OnChangeSimple");
            AddDelegate(view.toggleNormal , "OnChangeNormal");
            AddDelegate(view.toggleExpert , "OnChangeExpert");
            AddDelegate(view.toggleBrutal , "OnChangeBrutal");
            AddDelegate(view.toggleUnreal , "OnChangeUnreal");

            // Animation Event
            view.onStartAnimationClip += OnStartAnimation;

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;

            // LevelStart
            Model_LevelHost.instance.levelLoaded.Listener += UpdateItemDifficulties;
            Model_LevelHost.instance.levelLoaded.Listener += UpdateLabelHeader;
        }
        protected override void OnFree()
        {
            base.OnFree();

            DelDelegate(view.buttonBack);
            DelDelegate(view.buttonPlay);

            // UIToggle
            DelDelegate(view.toggleSimple);
            DelDelegate(view.toggleNormal);
            DelDelegate(view.toggleExpert);
            DelDelegate(view.toggleBrutal);
            DelDelegate(view.toggleUnreal);

            // Animation Event
            view.onStartAnimationClip -= OnStartAnimation;

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;

            // LevelStart
            Model_LevelHost.instance.levelLoaded.Listener -= UpdateItemDifficulties;
            Model_LevelHost.instance.levelLoaded.Listener -= UpdateLabelHeader;
        }
        #endregion
        #region Callback

        void UpdateItemDifficulties()
        {
            // Preselects the toggle one past sidDifficulty. For example, -1 gives Simple and 1
            // gives Expert. Values of 3 and above all land on Unreal, and values below -1 select
            // none.
            view.toggleSimple.value = Model_LevelHost.instance.mission.sidDifficulty.value + 1 == 0;
            view.toggleNormal.value = Model_LevelHost.instance.mission.sidDifficulty.value + 1 == 1;
            view.toggleExpert.value = Model_LevelHost.instance.mission.sidDifficulty.value + 1 == 2;
            view.toggleBrutal.value = Model_LevelHost.instance.mission.sidDifficulty.value + 1 == 3;
            view.toggleUnreal.value = Model_LevelHost.instance.mission.sidDifficulty.value + 1 >= 4;
        }
        void UpdateLabelHeader()
        {
            // HEADER: "{BRIEFING} #{NUM}"
            if (view.labelHeader)
            {
                view.labelHeader.text = string.Format("{0} #{1}", 
                    IServiceLocalization_Local.instance.Get("Label_Briefing"),
                    Model_LevelHost.instance.mission.num);
            }
        }

        /// <summary>
        /// Runs from each toggle's change event, so it fires both for the toggle turning off and
        /// the one turning on. The sprite is refreshed either way. The early return stops the
        /// deselected toggle from overwriting the shared label.
        /// </summary>
        void UpdateLabelStatus(UIToggle toggle, UILabel label, ModelItem_Mission.Difficulty difficulty)
        {
            // owned ?
            if (toggle)
            {
                UISprite sprite = toggle.tween.GetComponent<UISprite>();
                if (sprite)
                {
                    // A difficulty counts as owned once sidDifficulty has reached its index.
                    bool owned = Model_LevelHost.instance.mission.sidDifficulty.value >= (int)difficulty;
                    sprite.spriteName = owned ? "Button_Restart" : "Button_Missions";
                }
            }

            // selected
            if (!toggle.value)
            {
                return;
            }

            if (label)
            {
                // complexity
                string complexity = "";

                int  diff = (int)difficulty + 1;
                int  curr = Model_LevelHost.instance.mission.sidDifficulty.value + 1;

                // A reachable difficulty gets one tag. Otherwise there is one tag for each step
                // from curr+1 up to diff, in ascending order. For example, curr 1 and diff 4 give
                // "[Difficulty_2][Difficulty_3][Difficulty_4]".
                if (diff <= curr)
                {
                    complexity = string.Format("[Difficulty_{0}]", diff);
                }
                else
                {
                    for (int i = diff; i > curr; i--)
                    {
                        complexity = string.Format("[Difficulty_{0}]", i) + complexity;
                    }
                }

                int    coins      = Model_LevelHost.instance.mission.GetRewardCoins(difficulty);
                int    stars      = Model_LevelHost.instance.mission.GetRewardStars(difficulty);
                string strTitle   = Model_LevelHost.instance.mission.GetDifficultyTitle(difficulty);
                string strStatus  = Model_LevelHost.instance.mission.GetMissionStatus(difficulty);

                label.text = string.Format(ModelItem_Mission.FormatItemMissionDetail, strTitle, strStatus, complexity, coins, stars);
            }
        }

        void OnChangeSimple()
        {
            UpdateLabelStatus(UIToggle.current, view.labelStatus, ModelItem_Mission.Difficulty.Simple);
        }
        void OnChangeNormal()
        {
            UpdateLabelStatus(UIToggle.current, view.labelStatus, ModelItem_Mission.Difficulty.Normal);
        }
        void OnChangeExpert()
        {
            UpdateLabelStatus(UIToggle.current, view.labelStatus, ModelItem_Mission.Difficulty.Expert);
        }
        void OnChangeBrutal()
        {
            UpdateLabelStatus(UIToggle.current, view.labelStatus, ModelItem_Mission.Difficulty.Brutal);
        }
        void OnChangeUnreal()
        {
            UpdateLabelStatus(UIToggle.current, view.labelStatus, ModelItem_Mission.Difficulty.Unreal);
        }
        
        #endregion
        #region Delegates

        void OnClickButtonBack()
        {
            // Leaves the briefing by loading the Campaign scene directly.
            SceneManager.LoadScene("Campaign");
        }

        /// <summary>
        /// If several toggles are on, the last one checked below wins. If none is on,
        /// currDifficulty keeps its previous value.
        /// </summary>
        void OnClickButtonPlay()
        {
            // game difficulty
            if (view.toggleSimple.value)
            {
                Model_LevelHost.instance.currDifficulty = ModelItem_Mission.Difficulty.Simple;
            }
            if (view.toggleNormal.value)
            {
                Model_LevelHost.instance.currDifficulty = ModelItem_Mission.Difficulty.Normal;
            }
            if (view.toggleExpert.value)
            {
                Model_LevelHost.instance.currDifficulty = ModelItem_Mission.Difficulty.Expert;
            }
            if (view.toggleBrutal.value)
            {
                Model_LevelHost.instance.currDifficulty = ModelItem_Mission.Difficulty.Brutal;
            }
            if (view.toggleUnreal.value)
            {
                Model_LevelHost.instance.currDifficulty = ModelItem_Mission.Difficulty.Unreal;
            }

            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Field);
        }

        void OnClickBlocker(GameObject go)
        {
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Field);
        }

        void OnStartAnimation(int state)
        {
            switch (state)
            {
                case 1 :
                {   
                    break;
                }
            }
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            if (layout == Layout_Name.Gameplay_Start)
            {
                view.Show();
            }
            else
            {
                view.Hide();
            }
        }
        #endregion
    }
}
