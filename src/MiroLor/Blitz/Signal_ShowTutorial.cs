/*
 * Lazily created single signal that carries one tutorial of the aliased LorvoTix.Shadow type. This
 * is the type ModelHost_Tutorials.GetTutorial returns, which is null for an unknown name.
 */
using Model_Tutorial = LorvoTix.Shadow.ModelItem_Tutorial;
using strange.extensions.signal.impl;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class Signal_ShowTutorial : Signal<Model_Tutorial>
{
// inner fields--------------------------------
private static Signal_ShowTutorial _instance;

// inner properties----------------------------

// outer fields and properties-----------------

// override functions--------------------------
//--------------------------------------
public static Signal_ShowTutorial instance {
  get {
    // Created on first access, so all callers share one set of listeners.
    if (_instance == null) {
      _instance = new Signal_ShowTutorial();
      ShadowDebug.Log("Signal_ShowTutorial::instance was created");
    }

    return _instance;
  }
}
}
//--------------------------------------

// main functions------------------------------
// constructors--------------------------------
// operators-----------------------------------
// event functions-----------------------------
// get/set functions---------------------------

}
