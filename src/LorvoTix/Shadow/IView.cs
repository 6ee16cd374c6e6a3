/*
 * Declares view base types whose static Bind finds the first active TVIEW object in the scene and
 * adds a mediator of the requested type to it. It logs an error instead if one is already present,
 * and a warning if the view is missing.
 */
using System.Reflection;
using UnityEngine;

namespace LorvoTix.Shadow
{
	// Life time
	//*-*-*-*Awake--*-*-*Start--*-*-*Destroy

	public class IView : MonoBehaviour
	{
		// Common functions of Unity
		protected virtual void Awake() { }
		protected virtual void Start() { }
		protected virtual void OnDestroy() { }
	}

	public class View<TVIEW> : IView
		where TVIEW : View<TVIEW>
	{
		public View() { }

		// Binder: binds a concrete mediator with a view
		public static void Bind<TMEDIATOR>() where TMEDIATOR : Mediator<TVIEW>
		{
			var view = (TVIEW) FindObjectOfType(typeof(TVIEW));
			if (view != null)
			{
				TMEDIATOR mediatorCheck = view.gameObject.GetComponent<TMEDIATOR>();
				if (mediatorCheck)
				{
					ShadowDebug.LogError("View::Bind " + typeof(TVIEW).Name + " meadiator already exists!");
				}
				else
				{
					view.gameObject.AddComponent<TMEDIATOR>();
				}

				ShadowDebug.Log("View::Bind " + typeof(TVIEW).Name + " with " + typeof(TMEDIATOR).Name);
			}
			else
			{
				ShadowDebug.LogWarning("View::Bind " + typeof(TVIEW).Name + " not found!");
			}
		}

		// The Blitz contexts' name for Bind
		public static void Mediate<TMEDIATOR>() where TMEDIATOR : Mediator<TVIEW> { Bind<TMEDIATOR>(); }

		// Common functions of Unity
		protected sealed override void Awake() { }
		/// <summary>
		/// These methods are sealed and empty, so derived views cannot override Awake, Start or
		/// OnDestroy.
		/// </summary>
		protected sealed override void Start() { }
		protected sealed override void OnDestroy() { }
	}
}
