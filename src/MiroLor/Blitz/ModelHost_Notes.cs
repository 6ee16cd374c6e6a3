/*
 * Lazily creates a single list of notes read once from a JSON resource. It offers two filtered
 * views of that list, by whether each note's name contains "Menu" or "Game".
 */
using System.Collections.Generic;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class ModelHost_Notes : Model
{
// inner fields--------------------------------
private static ModelHost_Notes _instance;

// inner properties----------------------------

// outer fields and properties-----------------
private List<ModelItem_Note> _collection = new List<ModelItem_Note>();
//--------------------------------------
private ModelHost_Notes()
{
  // get collection----------------------
  _collection = new List<ModelItem_Note>();
  // If the asset is absent, Load returns null and reading its text throws.
  UnityEngine.TextAsset data1 = UnityEngine.Resources.Load<UnityEngine.TextAsset>("HostsJSON/FBBZHost_Notes");
  JSONObject json1 = new JSONObject(data1.text);
  FromJSON(json1);
  UnityEngine.Resources.UnloadAsset(data1);
}
//--------------------------------------
public static ModelHost_Notes instance {
  get {
    // Built on first access and reused after that.
    if (_instance == null) {
      _instance = new ModelHost_Notes();
      ShadowDebug.Log("ModelHost_Notes::instance was created");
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
      // Only top-level entries keyed "Note" become notes, kept in file order.
      if (jo.keys[i] == "Note")  {
        var result = new ModelItem_Note(jo.list[i]);
        _collection.Add(result);
      }
    }
  }
} 
//--------------------------------------
public void ToJSON()
{
}
//--------------------------------------
public List<ModelItem_Note> collectionMenu {
  get {
    // A new list is built on every access, so callers may change it freely, but each read repeats
    // the scan. The match is case-sensitive, and a name containing both words appears in both
    // views.
    var result = new List<ModelItem_Note>();
    
    foreach (var item in _collection)
    if (item.name.Contains("Menu"))
    result.Add(item);
    
    return result;
  }
}
//--------------------------------------
public List<ModelItem_Note> collectionGame {
  get {
    var result = new List<ModelItem_Note>();
    
    foreach (var item in _collection)
    if (item.name.Contains("Game"))
    result.Add(item);
    
    return result;
  }
}
//--------------------------------------
}
//--------------------------------------
}
