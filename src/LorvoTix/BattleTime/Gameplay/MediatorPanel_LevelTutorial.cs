/*
 * Drives the tutorial panel. It becomes visible only for the Gameplay_Tutorial layout, fills
 * itself when Signal_ShowTutorial delivers a ModelItem_Tutorial, and its close button returns to
 * Gameplay_Field. OnFree removes the subscriptions made in OnPrep.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using UnityEngine.SceneManagement;

namespace LorvoTix.BattleTime.Gameplay
{
    public class MediatorPanel_LevelTutorial : Mediator_Panel<ViewPanel_LevelTutorial>
    {
        #region Mediator

        protected override void OnPrep()
        {
            base.OnPrep();

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;

            // Signal_ShowTutorial
            Signal_ShowTutorial.instance.Listener += ShowTutorial;
            
            SetDelegate(view.buttonClose, "OnClickButtonClose");

            // Only when both are assigned, the cursor is hidden and the hand shown.
            if (view.cursor && view.hand)
            {
                NGUITools.SetActiveSelf(view.cursor.gameObject, false);
                NGUITools.SetActiveSelf(view.hand.gameObject, true);
            }
        }
        protected override void OnFree()
        {
            base.OnFree();

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;

            // Signal_ShowTutorial
            Signal_ShowTutorial.instance.Listener -= ShowTutorial;

            DelDelegate(view.buttonClose);
        }
        #endregion
        #region Delegates

        void OnClickButtonClose()
        {
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Field);
        }

        #endregion
        #region Callback

        void ShowTutorial(ModelItem_Tutorial tutorial)
        {
            // Marks the tutorial through sidCompleted.MaxValue(1) before playing its animator
            // state and showing its text; the panel becomes visible only through the layout
            // switch.
            tutorial.sidCompleted.MaxValue(1);
            view.PlayAnimatorState(tutorial.animationName);
            view.text.text = tutorial.stringText;
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            if (layout == Layout_Name.Gameplay_Tutorial)
            {
                view.Show();
            }
            else
            {
                view.Hide();
            }
        }
        #endregion
        #region Unity API

        void Update()
        {
        }

        #endregion
    }
}
