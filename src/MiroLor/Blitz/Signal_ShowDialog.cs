/*
 * Lazily created single signal whose listeners receive three bools.
 * MediatorLayout_Dialog.ShowDialog has that shape and reads them as whether the accept, reject and
 * verify buttons appear.
 */
using strange.extensions.signal.impl;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class Signal_ShowDialog : Signal<bool, bool, bool>
{
// inner fields--------------------------------
private static Signal_ShowDialog _instance;

// inner properties----------------------------

// outer fields and properties-----------------

// override functions--------------------------
//--------------------------------------
public static Signal_ShowDialog instance {
  get {
    // Created on first access. Every later access returns the same signal, so listeners added
    // through one reference receive dispatches made through another.
    if (_instance == null) {
      _instance = new Signal_ShowDialog();
      ShadowDebug.Log("Signal_ShowDialog::instance was created");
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
