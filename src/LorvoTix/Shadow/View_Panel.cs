using System;
using UnityEngine;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// Base of the panel views: its status drives the animator's "Status" and whether the panel's
	/// widgets are shown (panelMain, which holds them, or else the children of its object). A
	/// panel starts hidden when it is bound.
	/// </summary>
	public class View_Panel<TVIEWPANEL> : View<TVIEWPANEL> where TVIEWPANEL : View_Panel<TVIEWPANEL>
	{
		public enum Status
		{
			Hidden,
			Shown,
			Blurred
		}

		public GameObject panelMain;
		public Action<int> onStartAnimationClip = (state) => { };
		private int _status = -1;

		public View_Panel() : base() { }

		public bool activeCurrent
		{
			get { return _status == (int)Status.Shown; }
		}

		public virtual void OnBind()
		{
			Apply((int)Status.Hidden);
		}

		public void Show()
		{
			SetAnimatorState((int)Status.Shown);
		}

		public void Hide()
		{
			SetAnimatorState((int)Status.Hidden);
		}

		protected void SetAnimatorState(int state)
		{
			if (state == _status) return;
			Apply(state);
			onStartAnimationClip(state);
		}

		public void PlayAnimatorState(string state)
		{
			var animator = GetComponent<Animator>();
			if (animator) animator.Play(state);
		}

		private void Apply(int state)
		{
			_status = state;
			var animator = GetComponent<Animator>();
			if (animator) animator.SetInteger("Status", state);
			if (panelMain)
			{
				panelMain.SetActive(state != (int)Status.Hidden);
				return;
			}
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(state != (int)Status.Hidden);
			}
		}
	}
}
