/*
 * Generic base for panel mediators. Binding the mediator also binds its view. The helpers attach
 * callbacks to sliders, buttons and toggles by handler method name. Set variants replace a
 * widget's existing callbacks with one, Add variants append, and Del variants clear the whole
 * list. Every helper does nothing when the widget reference is missing.
 */
namespace MiroLor.BattleTime
{
    using UnityEngine;

    public class Mediator_Panel<TVIEWPANEL> : Mediator<TVIEWPANEL> where TVIEWPANEL : View_Panel<TVIEWPANEL>
    {
        #region SYSTEM

        public Mediator_Panel() : base()
        {
        }

        protected override void OnBind()
        {
            base.OnBind();
            // The view is bound after the base binding, so subclasses that call base.OnBind first
            // have a bound view before they wire their delegates.
            view.OnBind();
        }

        protected override void OnFree()
        {
            base.OnFree();
        }

        #endregion

        #region DELEGATES

        protected void SetDelegate(UISlider slider, string name)
        {
            // Unity's object truth test is false for both null and destroyed objects, so
            // unassigned widgets are skipped.
            if (slider)
            {
                // Clearing first means calling SetDelegate twice leaves one callback, whereas
                // calling AddDelegate twice leaves two.
                slider.onChange.Clear();
                slider.onChange.Add(new EventDelegate(this, name));
            }
        }

        protected void SetDelegate(UIButton button, string name)
        {
            if (button)
            {
                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(this, name));
            }
        }

        protected void SetDelegate(UIToggle toggle, string name)
        {
            if (toggle)
            {
                toggle.onChange.Clear();
                toggle.onChange.Add(new EventDelegate(this, name));
            }
        }

        protected void AddDelegate(UISlider slider, string name)
        {
            if (slider)
            {
                // Appends without clearing, so a name added twice runs twice per change.
                slider.onChange.Add(new EventDelegate(this, name));
            }
        }

        protected void AddDelegate(UIButton button, string name)
        {
            if (button)
            {
                button.onClick.Add(new EventDelegate(this, name));
            }
        }

        protected void AddDelegate(UIToggle toggle, string name)
        {
            if (toggle)
            {
                toggle.onChange.Add(new EventDelegate(this, name));
            }
        }

        protected void DelDelegate(UISlider slider)
        {
            if (slider)
            {
                // Clear removes every callback on the widget, including any added by other code,
                // not only this mediator's.
                slider.onChange.Clear();
            }
        }

        protected void DelDelegate(UIButton button)
        {
            if (button)
            {
                button.onClick.Clear();
            }
        }

        protected void DelDelegate(UIToggle toggle)
        {
            if (toggle)
            {
                toggle.onChange.Clear();
            }
        }

        #endregion
    }
}
