using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.impl;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class Command_LocalizeProducts : Command<Command_LocalizeProducts>
{
// inner fields--------------------------------
// inner properties----------------------------

// override functions--------------------------
//--------------------------------------
public Command_LocalizeProducts()
{
}
//--------------------------------------
protected override void OnInstance()
{
  // invoke base
  base.OnInstance();

  // attach listeners
  Common.Store.onLocalizeProducts += Execute;
}
//--------------------------------------

// main functions------------------------------
//--------------------------------------
public void Execute(string id, string header, string description)
{
  // main action
  Common.Products.SetProductLocal(id, header, description);
}
//--------------------------------------
}
//--------------------------------------
}
