/*
 * Drives the in-level navigation bar and level-wide audio. OnPrep binds five buttons, application
 * focus and pause signals, layout switches, level pass and fail events and both volume options,
 * and starts a randomly chosen map track; OnFree removes each of these subscriptions. Campaign,
 * Restart and Escape each fill the shared ModelHost_Dialogs fields, dispatch Signal_ShowDialog and
 * switch to Gameplay_Navigator, and their callbacks act only on Accept. Losing focus or pausing
 * during an unpaused battle opens Common_Options. The buttons are hidden in gameplay layouts and
 * shown in Notes and Options.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvoTix.BattleTime.Gameplay
{
    public class MediatorPanel_Navigator : Mediator_Panel<ViewPanel_Navigator>
    {
        #region Mediator

        protected override void OnPrep()
        {
            base.OnPrep();

            SetDelegate(view.buttonCampaign, "OnClickButtonCampaign");
            SetDelegate(view.buttonManual  , "OnClickButtonManual");
            SetDelegate(view.buttonOptions , "OnClickButtonOptions");
            SetDelegate(view.buttonRestart , "OnClickButtonRestart");
            SetDelegate(view.buttonPlay    , "OnClickButtonPlay");

            Signaller<Signaller_ApplicationFocus, bool>.instance.AddListener(OnFocus);
            Signaller<Signaller_ApplicationPause, bool>.instance.AddListener(OnPause);

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout += OnSwitchLayout;

            // LevelStart
            Model_LevelHost.instance.levelPassed.Listener += OnVictory;
            Model_LevelHost.instance.levelFailed.Listener += OnDefeat;

            // Options
            ModelHost_Options.instance.soundVolume.onChange += OnChangeOptionsSoundVolume;
            ModelHost_Options.instance.musicVolume.onChange += OnChangeOptionsMusicVolume;

            // music : random
            view.audioSourceMusic = GetComponent<AudioSource>();
            if ( view.audioSourceMusic )
            {
                // Only results 0, 1 and 2 are matched, and a result whose clip is unassigned
                // starts no track here.
                int i = ShadowMath.RandomValue(3);
                if (i == 0 && view.musicMap1)
                {
                    view.audioSourceMusic.clip = view.musicMap1;
                    view.audioSourceMusic.PlayDelayed(0.5f);
                }
                if (i == 1 && view.musicMap2)
                {
                    view.audioSourceMusic.clip = view.musicMap2;
                    view.audioSourceMusic.PlayDelayed(0.5f);
                }
                if (i == 2 && view.musicMap3)
                {
                    view.audioSourceMusic.clip = view.musicMap3;
                    view.audioSourceMusic.PlayDelayed(0.5f);
                }
            }

            // level sound level
            if (view.audioSourceMusic)
            {
                // With ignoreListenerVolume set, this source ignores AudioListener.volume, so the
                // sound option scales everything else and only the music option sets music volume.
                view.audioSourceMusic.ignoreListenerVolume = true;
                view.audioSourceMusic.volume = ModelHost_Options.instance.musicVolume.value;
            }
            AudioListener.volume = ModelHost_Options.instance.soundVolume.value;
        }
        protected override void OnFree()
        {
            base.OnFree();

            DelDelegate(view.buttonCampaign);
            DelDelegate(view.buttonManual);
            DelDelegate(view.buttonOptions);
            DelDelegate(view.buttonRestart);
            DelDelegate(view.buttonPlay);

            Signaller<Signaller_ApplicationFocus, bool>.instance.RemoveListener(OnFocus);
            Signaller<Signaller_ApplicationPause, bool>.instance.RemoveListener(OnPause);

            // Layout switching
            Command<Command_SwitchLayout>.instance.onSwitchLayout -= OnSwitchLayout;

            // LevelStart
            Model_LevelHost.instance.levelPassed.Listener -= OnVictory;
            Model_LevelHost.instance.levelFailed.Listener -= OnDefeat;

            // Options
            ModelHost_Options.instance.soundVolume.onChange -= OnChangeOptionsSoundVolume;
            ModelHost_Options.instance.musicVolume.onChange -= OnChangeOptionsMusicVolume;
        }
        #endregion
        #region Callback

        void OnChangeOptionsSoundVolume(float value)
        {
            // AudioListener.volume is global, so this scales every source except the music source
            // that ignores it.
            AudioListener.volume = value;
        }

        void OnChangeOptionsMusicVolume(float value)
        {
            if (view.audioSourceMusic) view.audioSourceMusic.volume = value;
        }
        #endregion
        #region Delegates

        void OnClickButtonManual()
        {
            // Manual, Options and Play only switch layouts; Common_Options is the layout
            // MediatorPanel_LevelPause shows itself for.
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Notes);
        }
        void OnClickButtonOptions()
        {
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Options);
        }
        void OnClickButtonPlay()
        {
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Field);
        }

        void OnClickButtonCampaign()
        {
            // Dialog Box
            ModelHost_Dialogs.instance.header      = IServiceLocalization_Local.instance.Get("DialogBox_Header_LevelExit");
            ModelHost_Dialogs.instance.message     = IServiceLocalization_Local.instance.Get("DialogBox_Message_LevelExit");
            ModelHost_Dialogs.instance.mainColor   = ShadowPalette.White;
            ModelHost_Dialogs.instance.iconName    = "Button_Login";
            ModelHost_Dialogs.instance.onButton    = OnButtonLevelExit;
            ModelHost_Dialogs.instance.nextLayout  = Layout_Name.Common_Options;
            Signal_ShowDialog.instance.Dispatch(true, true, false);

            // Navigate
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
        }

        void OnButtonLevelExit(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    SceneManager.LoadScene("Campaign");
                    break;

                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }

        void OnClickButtonRestart()
        {
            // Dialog Box
            ModelHost_Dialogs.instance.header      = IServiceLocalization_Local.instance.Get("DialogBox_Header_LevelRestart");
            ModelHost_Dialogs.instance.message     = IServiceLocalization_Local.instance.Get("DialogBox_Message_LevelRestart");
            ModelHost_Dialogs.instance.mainColor   = ShadowPalette.White;
            ModelHost_Dialogs.instance.iconName    = "Button_Restart";
            ModelHost_Dialogs.instance.onButton    = OnButtonLevelRestart;
            ModelHost_Dialogs.instance.nextLayout  = Layout_Name.Common_Options;
            Signal_ShowDialog.instance.Dispatch(true, true, false);

            // Navigate
            Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
        }

        void OnButtonLevelRestart(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    // Reloads the Gameplay scene and then increments sidEventSpecialPackHelp by 1;
                    // Unity completes LoadScene on a later frame, so the increment still runs.
                    SceneManager.LoadScene("Gameplay");
                    Model_Player.instance.sidEventSpecialPackHelp.IncValue(1);
                    break;

                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }

        void OnCallbackDialogGameExit(ModelHost_Dialogs.Buttons button)
        {
            switch (button)
            {
                case ModelHost_Dialogs.Buttons.Accept:
                    // Reached from the Escape dialog in Update.
                    Application.Quit();
                    break;

                case ModelHost_Dialogs.Buttons.Reject:
                    break;
            }
        }

        void OnVictory()
        {
            if (view.audioSourceMusic)
            {
                // Stops the current track and starts the victory clip after 0.5 s; OnDefeat does
                // the same with the defeat clip.
                view.audioSourceMusic.Stop();
                view.audioSourceMusic.clip = view.musicVictory;
                view.audioSourceMusic.PlayDelayed(0.5f);
            }
        }
        void OnDefeat()
        {
            if (view.audioSourceMusic)
            {
                view.audioSourceMusic.Stop();
                view.audioSourceMusic.clip = view.musicDefeat;
                view.audioSourceMusic.PlayDelayed(0.5f);
            }
        }

        void OnFocus(bool focus)
        {
            // Opens Common_Options only when focus is lost while the battle is not already paused;
            // regaining focus or an already paused battle changes nothing.
            if (focus || Model_LevelHost.instance.battleIsPaused)
            {
            }
            else
            {
                Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Options);
            }
        }

        void OnPause(bool pause)
        {
            // Same rule for the pause signal: only pause = true during an unpaused battle opens
            // Common_Options.
            if (!pause || Model_LevelHost.instance.battleIsPaused)
            {
            }
            else
            {
                Command<Command_SwitchLayout>.instance.Show(Layout_Name.Common_Options);
            }
        }

        void OnSwitchLayout(Layout_Name layout)
        {
            // Layouts in neither group, such as Gameplay_Navigator, leave the five buttons as they
            // are.
            switch (layout)
            {
                case Layout_Name.Gameplay_Start:
                case Layout_Name.Gameplay_Defeat:
                case Layout_Name.Gameplay_Victory:
                case Layout_Name.Gameplay_Tutorial:
                case Layout_Name.Gameplay_Field:
                {
                    // Hidden for the field, start, result and tutorial layouts, then shown again
                    // for Notes and Options.
                    NGUITools.SetActiveSelf(view.buttonCampaign.gameObject, false);
                    NGUITools.SetActiveSelf(view.buttonManual.gameObject  , false);
                    NGUITools.SetActiveSelf(view.buttonOptions.gameObject , false);
                    NGUITools.SetActiveSelf(view.buttonRestart.gameObject , false);
                    NGUITools.SetActiveSelf(view.buttonPlay.gameObject    , false);

                    break;
                }

                case Layout_Name.Common_Notes:
                case Layout_Name.Common_Options:
                {
                    NGUITools.SetActiveSelf(view.buttonCampaign.gameObject, true);
                    NGUITools.SetActiveSelf(view.buttonManual.gameObject  , true);
                    NGUITools.SetActiveSelf(view.buttonOptions.gameObject , true);
                    NGUITools.SetActiveSelf(view.buttonRestart.gameObject , true);
                    NGUITools.SetActiveSelf(view.buttonPlay.gameObject    , true);

                    break;
                }
            }
        }
        #endregion
        #region Unity API

        void Update()
        {
            // Each Escape press opens the game-exit dialog, whose Accept quits the application,
            // and switches to Gameplay_Navigator.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ModelHost_Dialogs.instance.header     = IServiceLocalization_Local.instance.Get("DialogBox_Header_GameExit");
                ModelHost_Dialogs.instance.message    = IServiceLocalization_Local.instance.Get("DialogBox_Message_GameExit");
                ModelHost_Dialogs.instance.mainColor  = ShadowPalette.White;
                ModelHost_Dialogs.instance.iconName   = "Button_Login";
                ModelHost_Dialogs.instance.onButton   = OnCallbackDialogGameExit;
                ModelHost_Dialogs.instance.nextLayout = Layout_Name.Common_Options;
                Signal_ShowDialog.instance.Dispatch(true, true, false);

                Command<Command_SwitchLayout>.instance.Show(Layout_Name.Gameplay_Navigator);
            }
        }

        #endregion
    }
}
