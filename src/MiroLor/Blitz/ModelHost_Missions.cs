/*
 * Lazily creates a single list of missions read from a JSON resource in file order, and treats
 * mission numbers as 1-based positions in it. The constructor also fills ModelItem_Mission's
 * shared localized titles and formats. It then creates server-backed current mission and crusade
 * numbers that default to 1. currentMission and GetMission turn a number into a list entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class ModelHost_Missions : Model
{
//-----------------------------------------------
public enum Prefs
{
  /// <summary>
  /// Enum names become key suffixes, giving "Missions.CurrentMissionNum" and
  /// "Missions.CurrentCrusadeNum".
  /// </summary>
  CurrentMissionNum,
  CurrentCrusadeNum
}

// inner fields--------------------------------
private static ModelHost_Missions _instance;

// inner properties----------------------------

// outer fields and properties-----------------
public ServerIData sidCurrentMissionNum;
public ServerIData sidCurrentCrusadeNum;

private List<ModelItem_Mission> _collection = new List<ModelItem_Mission>();
/// <summary>
/// Numbers are 1-based, so the default 1 means the first list entry.
/// </summary>
private int _defaultMissionNum = 1;
private int _defaultCrusadeNum = 1;
//--------------------------------------
private ModelHost_Missions()
{
  // get collection----------------------
  _collection = new List<ModelItem_Mission>();
  // If the asset is absent, Load returns null and the next line throws.
  TextAsset data1 = Resources.Load<TextAsset>("HostsJSON/FBBZHost_LowPoly_Missions");
  JSONObject json1 = new JSONObject(data1.text);
  FromJSON(json1);
  Resources.UnloadAsset(data1);

  // get localization--------------------
  ModelItem_Mission.DifficultyTitleSimple = Localization.Get("DifficultyTitle_Simple");
  // These static strings are read from Localization once, when the instance is first created;
  // nothing here refreshes them afterwards.
  ModelItem_Mission.DifficultyTitleNormal = Localization.Get("DifficultyTitle_Normal");
  ModelItem_Mission.DifficultyTitleExpert = Localization.Get("DifficultyTitle_Expert");
  ModelItem_Mission.DifficultyTitleBrutal = Localization.Get("DifficultyTitle_Brutal");
  ModelItem_Mission.DifficultyTitleUnreal = Localization.Get("DifficultyTitle_Unreal");
  ModelItem_Mission.MissionStatusActive =   Localization.Get("MissionStatus_Active");
  ModelItem_Mission.MissionStatusPassed =   Localization.Get("MissionStatus_Passed");
  ModelItem_Mission.FormatItemMissionHeader = Localization.Get("FormatItemMission_Header");
  ModelItem_Mission.FormatItemMissionReward = Localization.Get("FormatItemMission_Reward");
  ModelItem_Mission.FormatItemMissionDetail = Localization.Get("FormatItemMission_Detail");

  // get prefs---------------------------
  sidCurrentMissionNum = new ServerIData(this, "Missions." + Prefs.CurrentMissionNum.ToString(), _defaultMissionNum);
  sidCurrentCrusadeNum = new ServerIData(this, "Missions." + Prefs.CurrentCrusadeNum.ToString(), _defaultCrusadeNum);
}
//--------------------------------------
public static ModelHost_Missions instance {
  get {
    // The first access builds and loads everything; later ones reuse it.
    if (_instance == null) {
      _instance = new ModelHost_Missions();
      ShadowDebug.Log("ModelHost_Missions::instance was created");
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
      // Only top-level entries keyed "Mission" are kept, appended in file order, which fixes each
      // mission's number.
      if (jo.keys[i] == "Mission") {
        var result = new ModelItem_Mission(jo.list[i]);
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
public List<ModelItem_Mission> collection {
  get {
   // The list itself is returned, so changes made by callers change this model.
   return _collection;
  }
}
//--------------------------------------
public ModelItem_Mission currentMission {
  get {
    // do it
    if (sidCurrentMissionNum.value > 0 && sidCurrentMissionNum.value <= _collection.Count) return _collection[sidCurrentMissionNum.value - 1];
    // An out-of-range stored number, such as 0 or Count + 1, falls back to the first mission. With
    // an empty list, this index throws ArgumentOutOfRangeException.
    return _collection[_defaultMissionNum - 1];
  }
}
//--------------------------------------
public ModelItem_Mission GetMission(int num)
{
  // do it
  if (num > 0 && num <= _collection.Count) return _collection[num - 1];
  // With 10 missions, num 3 gives index 2 and num 11 gives null.
  return null;
}
//--------------------------------------
public Color32 GetLevelColor(int level)
{
  // do it
  if (level >= 70) return ShadowPalette.CC7;
  // Same top-down thresholds as in the heroes model: level 15 gets CC1, level 0 gets CC0 and
  // negatives get White.
  if (level >= 60) return ShadowPalette.CC6;
  if (level >= 50) return ShadowPalette.CC5;
  if (level >= 40) return ShadowPalette.CC4;
  if (level >= 30) return ShadowPalette.CC3;
  if (level >= 20) return ShadowPalette.CC2;
  if (level >= 10) return ShadowPalette.CC1;
  if (level >= 0)  return ShadowPalette.CC0;
                   return ShadowPalette.White;
}
//--------------------------------------
}
//--------------------------------------
}
