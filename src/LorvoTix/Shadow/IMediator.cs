/*
 * Pairs a mediator component with a view of type TVIEW on the same GameObject. Awake looks up the
 * view, and the OnPrep/OnBind, OnInit and OnFree hooks run only if it was found.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class IMediator : MonoBehaviour
	{
		public IMediator() { }
		protected virtual void Awake() { }
		protected virtual void Start() { }
		protected virtual void OnDestroy() { }
	}

	// Life time
	//*-*-*-*Awake-*-*-*Start*-*-Destroy

	public class Mediator<TVIEW> : IMediator
		where TVIEW : View<TVIEW>
	{
		public Mediator() { }

		// Allows safe access to the associated view component
		public TVIEW view { get; private set; }

		// Common functions of Unity
		protected sealed override void Awake()
		{
			view = gameObject.GetComponent<TVIEW>();
			// If no TVIEW is on this GameObject, none of the hooks ever run, OnFree included.
			if (view != null) OnPrep();
		}
		protected sealed override void Start() { if (view != null) OnInit(); }
		protected sealed override void OnDestroy() { if (view != null) OnFree(); }

		// Extended functions
		protected virtual void OnPrep() { OnBind(); }
		protected virtual void OnBind() { }
		protected virtual void OnInit() { }
		protected virtual void OnFree() { }
	}
}
