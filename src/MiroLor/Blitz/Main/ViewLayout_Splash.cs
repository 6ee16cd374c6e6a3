/*
 * Splash layout view with a version label and an Animator taken from this object in Init. After
 * its main panel finishes hiding, AfterHide_PanelMain loads the next scene, whose name is a prefix
 * joined to Common.skin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiroLor.Blitz.Main
{
    public class ViewLayout_Splash : View_Layout<ViewLayout_Splash>
    {
        public UILabel labelVersion;

        // Child
        public Animator animator;

        #region Parameters
        public string version
        {
            set { if (labelVersion) labelVersion.text = value; }
        }

        #endregion
        #region Framework
        // *********************************************
        //   Функции класса MonoBehaviour, 3d окружение
        // *********************************************

        // Public

        public override void Init()
        {
            base.Init();

            animator = GetComponent<Animator>();
        }
        #endregion
        #region Private
        // Обработка событий

        public void AfterShow_PanelMain()
        {
        }
        public void AfterHide_PanelMain()
        {
            // Loads the Menu scene when sidEventSpecialV110 is 0 or sidEventFirstLaunch is 1, and
            // the Game scene otherwise.
            if (Common.Player.sidEventSpecialV110.value == 0 || Common.Player.sidEventFirstLaunch.value == 1)
                SceneManager.LoadScene("Menu-" + Common.skin);
            else
                SceneManager.LoadScene("Game-" + Common.skin);
        }
        #endregion
    }
}
