/*
 * Dialog view holding an icon sprite, header and message labels, and three buttons. These are
 * exposed through write-only properties that MediatorLayout_Dialog sets before showing the panel.
 */
using UnityEngine;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class ViewLayout_Dialog : View_Layout<ViewLayout_Dialog>
{
// inner fields--------------------------------

// inner properties----------------------------

// outer fields and properties-----------------
public UISprite spriteIcon;
public UILabel labelHeader;
public UILabel labelMessage;
public UIButton buttonAccept;
public UIButton buttonReject;
public UIButton buttonVerify;

// override functions--------------------------

// main functions------------------------------
// constructors--------------------------------
// operators-----------------------------------
// event functions-----------------------------
// get/set functions---------------------------
//--------------------------------------
public Color32 mainColor {
  // Each setter first tests its widget with Unity's object truth check, so an unassigned or
  // destroyed widget is skipped instead of throwing. The colour tints both labels.
  set {
    if (labelHeader)
    labelHeader.color = value;
    if (labelMessage)
    labelMessage.color = value;
  }
}
//--------------------------------------
public string iconName {
  set {
    if (spriteIcon) {
      // MakePixelPerfect resizes the sprite to the new sprite's own pixel size once the name has
      // changed.
      spriteIcon.spriteName = value;
      spriteIcon.MakePixelPerfect();
    }
	}
}
//--------------------------------------
public string header {
  set {
    if (labelHeader)
    labelHeader.text = value;
  }
}
//--------------------------------------
public string message {
  set {
    if (labelMessage)
    labelMessage.text = value;
  }
}
//--------------------------------------
public bool accept {
  // Showing or hiding a button activates or deactivates its whole GameObject.
  set {
    if (buttonAccept)
    NGUITools.SetActiveSelf(buttonAccept.gameObject, value);
  }
}
//--------------------------------------
public bool reject {
  set {
    if (buttonReject)
    NGUITools.SetActiveSelf(buttonReject.gameObject, value);
  }
}
//--------------------------------------
public bool verify {
  set {
    if (buttonVerify)
    NGUITools.SetActiveSelf(buttonVerify.gameObject, value);
  }
}
}
//--------------------------------------
}
