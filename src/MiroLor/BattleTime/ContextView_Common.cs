/*
 * Base MonoBehaviour for a scene's context object. Awake sets the frame rate to 30, adds a
 * ShadowFPS component if none is attached, and logs the reload count and heap size. It then runs
 * OnBinding before OnLaunch, so subclass launch code can use the singletons that Common.Binding
 * stored. Update calls UpdateInput every frame and forces a garbage collection every 30th frame.
 * The focus, pause and quit handlers call the matching MiroLor callbacks when they are set, then
 * save player prefs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MiroLor.BattleTime
{
	public class ContextView_Common : MonoBehaviour
	{
		#region Variables
		/// <summary>
		/// Static, so it keeps counting Awake calls across scene reloads and the log shows each
		/// reload's number.
		/// </summary>
		static protected int counter = 0;

		ShadowFPS fps;
		#endregion

		#region MonoBehaviour
		protected virtual void Awake()
		{
			// The once-per-second collection in Update relies on this 30 fps target.
			Application.targetFrameRate = 30;
			fps = gameObject.GetComponent<ShadowFPS>();
			if(!fps)
				fps = gameObject.AddComponent<ShadowFPS>();
			// GetTotalMemory(true) runs a collection before measuring, so the logged heap excludes
			// garbage.
			ShadowDebug.Log("Reload " + counter.ToString() + " Heap " + GC.GetTotalMemory(true).ToString() + " Bytes");
			counter++;
			OnBinding();
			OnLaunch();
		}

		protected virtual void Start()
		{
			StartCoroutine(MiroLor.CheckInternetStatus());
		}

		protected virtual void UpdateInputTest()
		{
			if(Input.GetKeyDown(KeyCode.Space))
			{
				for(int i = 0; i < 200; ++i)
					SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			}

			if(Input.GetKeyDown(KeyCode.Backspace))
			{
				Util_PlayerPrefs.DeleteAll();
				Util_PlayerPrefs.Save();
				MiroLor.Social.ResetProgress();
			}
		}

		protected virtual void UpdateInput()
		{
		}

		protected virtual void Update()
		{
			UpdateInput();

			// NOTE: G.C. collecting once per second
			if(Time.frameCount % 30 == 0)
				System.GC.Collect();
		}

		protected virtual void OnBinding()
		{
			Common.Binding();
			View<ViewPanel_DialogBox>.Bind<MediatorPanel_DialogBox>();
		}

		protected virtual void OnLaunch() { }

		void OnApplicationFocus(bool focusStatus)
		{
			if(MiroLor.applicationFocus != null)
				MiroLor.applicationFocus(focusStatus);
			// Prefs are saved when focus is lost, not when it returns.
			if(!focusStatus)
				Util_PlayerPrefs.Save();
		}

		void OnApplicationPause(bool pauseStatus)
		{
			if(MiroLor.applicationPause != null)
				MiroLor.applicationPause(pauseStatus);
			// Saves only on entering pause; resuming does not save.
			if(pauseStatus)
				Util_PlayerPrefs.Save();
		}

		void OnApplicationQuit()
		{
			if(MiroLor.applicationQuit != null)
				MiroLor.applicationQuit();
			Util_PlayerPrefs.Save();
		}
		#endregion
	}
}
