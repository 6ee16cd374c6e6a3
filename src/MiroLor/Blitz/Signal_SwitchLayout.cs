/*
 * Lazily created single signal that carries a Layout_Name value to its listeners.
 */
using strange.extensions.signal.impl;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class Signal_SwitchLayout : Signal<Layout_Name>
{
// inner fields--------------------------------
private static Signal_SwitchLayout _instance;

// inner properties----------------------------

// outer fields and properties-----------------

// override functions--------------------------
//--------------------------------------
public static Signal_SwitchLayout instance {
  get {
    // Built on first access and logged once. Every later access returns the same object, so a
    // listener added anywhere hears every dispatch.
    if (_instance == null) {
      _instance = new Signal_SwitchLayout();
      ShadowDebug.Log("Signal_SwitchLayout::instance was created");
    }

    return _instance;
  }
}
//--------------------------------------

// main functions------------------------------
// constructors--------------------------------
// operators-----------------------------------
// event functions-----------------------------
// get/set functions---------------------------
}
//--------------------------------------
}
