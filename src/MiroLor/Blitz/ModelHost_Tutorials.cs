/*
 * Lazily creates a single name-keyed dictionary of tutorials, filled once from a JSON resource. It
 * uses the LorvoTix.Shadow tutorial type through the Model_Tutorial alias. GetTutorial looks a
 * tutorial up by name and returns null for an unknown name.
 */
using Model_Tutorial = LorvoTix.Shadow.ModelItem_Tutorial;
using UnityEngine;
using System;
using System.Collections.Generic;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class ModelHost_Tutorials : Model
{
// inner fields--------------------------------
private static ModelHost_Tutorials _instance;

// inner properties----------------------------

// outer fields and properties-----------------
private Dictionary<string, Model_Tutorial> _collection = new Dictionary<string, Model_Tutorial>();
//--------------------------------------
private ModelHost_Tutorials()
{
  // get collection----------------------
  _collection = new Dictionary<string, Model_Tutorial>();
  // If the asset is absent, Load returns null and reading its text throws.
  TextAsset data1 = Resources.Load<TextAsset>("HostsJSON/FBBZHost_Tutorials");
  JSONObject json1 = new JSONObject(data1.text);
  FromJSON(json1);
  Resources.UnloadAsset(data1);
}
//--------------------------------------
public static ModelHost_Tutorials instance {
  get {
    // The first access performs the load.
    if (_instance == null) {
       _instance = new ModelHost_Tutorials();
       ShadowDebug.Log("ModelHost_Tutorials::instance was created");
    }

    return _instance;
  }
}
//--------------------------------------
private void FromJSON(JSONObject jo)
{
  // create items
  if (jo.type == JSONObject.Type.OBJECT) {
    for (int i = 0; i < jo.list.Count; i++) {
      // Only top-level entries keyed "Tutorial" are read; a repeated tutorial name makes Add throw
      // ArgumentException.
      if (jo.keys[i] == "Tutorial")  {
        var result = new Model_Tutorial(jo.list[i]);
        _collection.Add(result.name, result);
      }
    }
  }
} 
//--------------------------------------
public void ToJSON()
{
}
//--------------------------------------
public Model_Tutorial GetTutorial(string name)
{
  // initial condition
  if (_collection.ContainsKey(name) == false) return null;

  // main action
  return _collection[name];
}
//--------------------------------------
}
//--------------------------------------
}
