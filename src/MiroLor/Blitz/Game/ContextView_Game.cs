using UnityEngine;

namespace MiroLor.Blitz.Game
{
    /// <summary>
    /// Game context (scene Game-LowPoly): Game.Binding, the seven Game screens, then the current
    /// mission loads into the battle, with the hero skills and boosts for the human side, and the
    /// Briefing shows.
    /// </summary>
    public class ContextView_Game : ContextView_Common
    {
        protected override void OnBinding()
        {
            base.OnBinding();

            // Before the screens: Controls reads Game.Level as it registers.
            Game.Binding();

            View<ViewLayout_Level>.Mediate<MediatorLayout_Level>();
            View<ViewLayout_LevelUI>.Mediate<MediatorLayout_LevelUI>();
            View<ViewLayout_Controls>.Mediate<MediatorLayout_Controls>();
            View<ViewLayout_Briefing>.Mediate<MediatorLayout_Briefing>();
            View<ViewLayout_Tutorial>.Mediate<MediatorLayout_Tutorial>();
            View<ViewLayout_Victory>.Mediate<MediatorLayout_Victory>();
            View<ViewLayout_Defeat>.Mediate<MediatorLayout_Defeat>();
        }

        protected override void OnLaunch()
        {
            base.OnLaunch();

            Game.Level.Load(Common.Missions.currentMission);
            for (int i = 0; i < (int)Enum_Skills.Count; i++)
            {
                Game.Level.humanPlayer.skillValues[i] = Mathf.Max(1, Common.Heroes.GetSkillValue((Enum_Skills)i));
                Game.Level.humanPlayer.boostValues[i] = Mathf.Max(1, Common.Heroes.GetBoostValue((Enum_Boosts)i));
            }
            Common.SwitchLayout.Dispatch(Layout_Name.Briefing);
        }
    }
}
