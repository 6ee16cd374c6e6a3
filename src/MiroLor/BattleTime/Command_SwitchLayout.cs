/*
 * Tracks layout navigation as a three-slot history: the current layout plus one step back and one
 * step forward. Show and ShowMain move the current layout into prev and clear next, while ShowPrev
 * and ShowNext step through the slots and empty the slot they came from. Each switch that happens
 * passes the new current layout to onSwitchLayout; a request whose target is Undefine does
 * nothing.
 */
namespace MiroLor.BattleTime
{
    using System;

    public class Command_SwitchLayout : Command<Command_SwitchLayout>
    {
        public Action<Layout_Name> onSwitchLayout;
        public Layout_Name mainLayout;
        public Layout_Name currLayout;
        public Layout_Name prevLayout;
        public Layout_Name nextLayout;

        protected override void OnInstance()
        {
            base.OnInstance();
        }

        public void Show(Layout_Name layout)
        {
            if (layout != Layout_Name.Undefine)
            {
                this.nextLayout = Layout_Name.Undefine;
                this.prevLayout = this.currLayout;
                this.currLayout = layout;
                if (this.onSwitchLayout != null)
                {
                    this.onSwitchLayout(this.currLayout);
                }
            }
        }

        public void ShowMain()
        {
            if (this.mainLayout != Layout_Name.Undefine)
            {
                this.nextLayout = Layout_Name.Undefine;
                this.prevLayout = this.currLayout;
                this.currLayout = this.mainLayout;
                if (this.onSwitchLayout != null)
                {
                    this.onSwitchLayout(this.currLayout);
                }
            }
        }

        public void ShowPrev()
        {
            if (this.prevLayout != Layout_Name.Undefine)
            {
                // Example: with prev A and curr B, ShowPrev leaves curr A, next B and prev
                // Undefine, so a second ShowPrev does nothing until another Show.
                this.nextLayout = this.currLayout;
                this.currLayout = this.prevLayout;
                this.prevLayout = Layout_Name.Undefine;
                if (this.onSwitchLayout != null)
                {
                    this.onSwitchLayout(this.currLayout);
                }
            }
        }

        public void ShowNext()
        {
            if (this.nextLayout != Layout_Name.Undefine)
            {
                this.prevLayout = this.currLayout;
                this.currLayout = this.nextLayout;
                this.nextLayout = Layout_Name.Undefine;
                if (this.onSwitchLayout != null)
                {
                    this.onSwitchLayout(this.currLayout);
                }
            }
        }
    }
}
