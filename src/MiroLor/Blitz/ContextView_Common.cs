/*
 * Base MonoBehaviour that starts and drives a scene. Awake caps the frame rate, makes sure a
 * ShadowFPS component exists, logs a reload count and the heap size, then calls OnBinding and
 * OnLaunch in that order. Update polls input, refreshes internet status and forces a garbage
 * collection at intervals. Focus loss, pause and quit are broadcast through Common's signals and
 * save player prefs. Subclasses override OnBinding, OnLaunch and UpdateInput.
 */
using UnityEngine;
using System;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class ContextView_Common : MonoBehaviour
{
// inner fields--------------------------------
private ShadowFPS fps;

// inner properties----------------------------

// outer fields and properties-----------------

// override functions--------------------------
protected static int counter = 0;
//--------------------------------------
protected virtual void Awake()
{
  // set target fps
  Application.targetFrameRate = 60;
  
  // get or add fps component
  fps = gameObject.GetComponent<ShadowFPS>();
  // Reuses a ShadowFPS already on the object rather than adding a second one.
  if (fps == null) fps = gameObject.AddComponent<ShadowFPS>();
  
  // initial debug
  ShadowDebug.Log("Reload " + counter + " Heap " + GC.GetTotalMemory(true) + " Bytes");
  // The counter is static, so it keeps counting across scene reloads within one run.
  counter++;

  // call binding and launch
  OnBinding();
  // OnLaunch runs after OnBinding, so overrides of it see whatever OnBinding set up.
  OnLaunch();
}
//--------------------------------------
protected virtual void Start()
{
  StartCoroutine(Common.CheckInternetStatus());
}
//--------------------------------------
protected virtual void UpdateInputTest()
{
  // do core test
  if (Input.GetKeyDown(KeyCode.Space))
  for (var i = 0; i < 200; i++)
  UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

  // do awards test
  if (Input.GetKeyDown(KeyCode.Backspace)) {
    // Clears all stored prefs and writes the cleared state out before award progress is reset.
    Util_PlayerPrefs.DeleteAll();
    Util_PlayerPrefs.Save();
    Common.Awards.ResetProgress();
  }
}
//--------------------------------------
protected virtual void UpdateInput()
{
}
//--------------------------------------
protected virtual void Update()
{
  UpdateInput();
  Common.UpdateInternetStatus();

  // At the 60 fps target, this forces a collection about twice a second.
  if (Time.frameCount % 30 == 0)
  GC.Collect();
}
//--------------------------------------
protected virtual void OnLaunch()
{
}
//--------------------------------------
protected virtual void OnBinding()
{
  // binding at common level
  Common.Binding();

  // mediate at current level
  View<ViewLayout_Dialog>.Mediate<MediatorLayout_Dialog>();
}
//--------------------------------------
private void OnLevelWasLoaded(int level)
{
  // dispatch event
  Common.levelWasLoaded.Dispatch(level);
}
//--------------------------------------
private void OnApplicationFocus(bool focusStatus)
{
  // invoke
  Common.applicationFocus.Dispatch(focusStatus);
  // Prefs are written when focus is lost, not when it returns.
  if (!focusStatus) Util_PlayerPrefs.Save();
}
//--------------------------------------
private void OnApplicationPause(bool pauseStatus)
{
  // invoke
  Common.applicationPause.Dispatch(pauseStatus);
  if (pauseStatus) Util_PlayerPrefs.Save();
}
//--------------------------------------
private void OnApplicationQuit()
{
  // invoke
  Common.applicationQuit.Dispatch();
  // Quit always saves, whatever the focus and pause handlers did.
  Util_PlayerPrefs.Save();
}
//--------------------------------------
}
//--------------------------------------
}
