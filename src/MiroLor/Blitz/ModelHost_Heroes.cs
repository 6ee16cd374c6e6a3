/*
 * Lazily creates a single store of hero definitions read from a JSON resource and answers queries
 * about them. Construction parses the file, which sets the shared colours on ModelItem_Hero, reads
 * the default hero name and fills a dictionary keyed by hero name. Only then is the stored
 * current-hero name created, using that default. The other methods look heroes up by name, map
 * levels to palette colours, and sum current skill or boost values across all heroes to build
 * localized text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class ModelHost_Heroes : Model
{
//-----------------------------------------------
public enum Prefs
{
  /// <summary>
  /// Its name forms the key suffix of the stored current-hero value, giving
  /// "Heroes.CurrentHeroName".
  /// </summary>
  CurrentHeroName
}

// inner fields--------------------------------
private static ModelHost_Heroes _instance;

// inner properties----------------------------

// outer fields and properties-----------------
private string _defaultHeroName;
/// <summary>
/// Holds the name of the selected hero; currentHero resolves it through the dictionary.
/// </summary>
public ClientSData ssdCurrentHeroName;

/// <summary>
/// Keyed by each hero's name as read from the JSON.
/// </summary>
private Dictionary<string, ModelItem_Hero> _collection = new Dictionary<string, ModelItem_Hero>();
//--------------------------------------
private ModelHost_Heroes()
{
  // get collection----------------------
  _collection = new Dictionary<string, ModelItem_Hero>();
  // If the asset is absent, Resources.Load returns null and reading its text on the next line
  // throws, so this model cannot be built without the file.
  TextAsset data1 = Resources.Load<TextAsset>("HostsJSON/FBBZHost_Heroes");
  JSONObject json1 = new JSONObject(data1.text);
  FromJSON(json1);
  // The TextAsset is released once parsing is done.
  Resources.UnloadAsset(data1);

  // get prefs---------------------------
  ssdCurrentHeroName = new ClientSData(this, "Heroes." + Prefs.CurrentHeroName.ToString(), _defaultHeroName);
}
//--------------------------------------
public static ModelHost_Heroes instance {
  // The first access builds and loads everything; later accesses return that same object.
  get {
    if (_instance == null) {
       _instance = new ModelHost_Heroes();
       ShadowDebug.Log("ModelHost_Heroes::instance was created");
    }

    return _instance;
  }
}
//--------------------------------------
private void FromJSON(JSONObject jo)
{
  // create colors
  ModelItem_Hero.SkillArmyArmorColor =    new Color32((byte)jo["SkillArmyArmorColor"][0].f,    (byte)jo["SkillArmyArmorColor"][1].f,    (byte)jo["SkillArmyArmorColor"][2].f,    (byte)jo["SkillArmyArmorColor"][3].f);
  // Each colour is a four-element array of red, green, blue and alpha numbers, each cast to byte.
  // For example, [255, 128, 0, 255] gives an orange with full alpha. All twelve colours are static
  // on ModelItem_Hero, so a load sets them for every hero at once.
  ModelItem_Hero.SkillArmyPowerColor =    new Color32((byte)jo["SkillArmyPowerColor"][0].f,    (byte)jo["SkillArmyPowerColor"][1].f,    (byte)jo["SkillArmyPowerColor"][2].f,    (byte)jo["SkillArmyPowerColor"][3].f);
  ModelItem_Hero.SkillArmySpeedColor =    new Color32((byte)jo["SkillArmySpeedColor"][0].f,    (byte)jo["SkillArmySpeedColor"][1].f,    (byte)jo["SkillArmySpeedColor"][2].f,    (byte)jo["SkillArmySpeedColor"][3].f);
  ModelItem_Hero.SkillBuildingArmorColor = new Color32((byte)jo["SkillBuildingArmorColor"][0].f, (byte)jo["SkillBuildingArmorColor"][1].f, (byte)jo["SkillBuildingArmorColor"][2].f, (byte)jo["SkillBuildingArmorColor"][3].f);
  ModelItem_Hero.SkillBuildingPowerColor = new Color32((byte)jo["SkillBuildingPowerColor"][0].f, (byte)jo["SkillBuildingPowerColor"][1].f, (byte)jo["SkillBuildingPowerColor"][2].f, (byte)jo["SkillBuildingPowerColor"][3].f);
  ModelItem_Hero.SkillBuildingSpeedColor = new Color32((byte)jo["SkillBuildingSpeedColor"][0].f, (byte)jo["SkillBuildingSpeedColor"][1].f, (byte)jo["SkillBuildingSpeedColor"][2].f, (byte)jo["SkillBuildingSpeedColor"][3].f);
  ModelItem_Hero.BoostArmyArmorColor =    new Color32((byte)jo["BoostArmyArmorColor"][0].f,    (byte)jo["BoostArmyArmorColor"][1].f,    (byte)jo["BoostArmyArmorColor"][2].f,    (byte)jo["BoostArmyArmorColor"][3].f);
  ModelItem_Hero.BoostArmyPowerColor =    new Color32((byte)jo["BoostArmyPowerColor"][0].f,    (byte)jo["BoostArmyPowerColor"][1].f,    (byte)jo["BoostArmyPowerColor"][2].f,    (byte)jo["BoostArmyPowerColor"][3].f);
  ModelItem_Hero.BoostArmySpeedColor =    new Color32((byte)jo["BoostArmySpeedColor"][0].f,    (byte)jo["BoostArmySpeedColor"][1].f,    (byte)jo["BoostArmySpeedColor"][2].f,    (byte)jo["BoostArmySpeedColor"][3].f);
  ModelItem_Hero.BoostBuildingArmorColor = new Color32((byte)jo["BoostBuildingArmorColor"][0].f, (byte)jo["BoostBuildingArmorColor"][1].f, (byte)jo["BoostBuildingArmorColor"][2].f, (byte)jo["BoostBuildingArmorColor"][3].f);
  ModelItem_Hero.BoostBuildingPowerColor = new Color32((byte)jo["BoostBuildingPowerColor"][0].f, (byte)jo["BoostBuildingPowerColor"][1].f, (byte)jo["BoostBuildingPowerColor"][2].f, (byte)jo["BoostBuildingPowerColor"][3].f);
  ModelItem_Hero.BoostBuildingSpeedColor = new Color32((byte)jo["BoostBuildingSpeedColor"][0].f, (byte)jo["BoostBuildingSpeedColor"][1].f, (byte)jo["BoostBuildingSpeedColor"][2].f, (byte)jo["BoostBuildingSpeedColor"][3].f);
  // Read here so the constructor can pass it as the default when it creates ssdCurrentHeroName
  // after FromJSON returns.
  _defaultHeroName = jo["DefaultHeroName"].str;
  
  // create items
  if (jo.type == JSONObject.Type.OBJECT) {
    // keys and list run in parallel, one entry per top-level field. Only entries keyed exactly
    // "Hero" become heroes, so the colour and default-name fields are skipped.
    for (int i = 0; i < jo.list.Count; i++) {
      if (jo.keys[i] == "Hero")  {
        var result = new ModelItem_Hero(jo.list[i]);
        // Two heroes with the same name make Add throw ArgumentException, which ends the load.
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
public void OnChange()
{  
}
//--------------------------------------
public Dictionary<string, ModelItem_Hero>.ValueCollection collection {
  get {
    // Returns the dictionary's live value view rather than a new list; Dictionary does not
    // guarantee its enumeration order.
    return _collection.Values;
  }
}
//--------------------------------------
public ModelItem_Hero currentHero {
  get {
    // do it
    if (_collection.ContainsKey(ssdCurrentHeroName.value)) return _collection[ssdCurrentHeroName.value];
    // Null when the stored name matches no loaded hero.
    return null;
  }
}
//--------------------------------------
public ModelItem_Hero GetHero(string name)
{
  // initial condition
  if (_collection.ContainsKey(name) == false) return null;

  // main action
  return _collection[name];
}
//--------------------------------------
public Color32 GetLevelColor(int level)
{
  // do it
  if (level >= 70) return ShadowPalette.CC7;
  // Thresholds are checked from the top down and the first one met wins. Level 35 fails 70 through
  // 40, meets 30 and gets CC3. Any level of 70 or more gets CC7, and only negative levels reach
  // White.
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
public string GetSkillHeader(Enum_Skills skill)
{
  // main action
  return Localization.Get("Skill_Header_" + skill.ToString());
}
//--------------------------------------
public string GetSkillParams(Enum_Skills skill)
{
    // initial action
    float value = GetSkillValue(skill) - 1;

  // main action
  return string.Format(Localization.Get("Skill_Params"), skill, value);
}
//--------------------------------------
public float GetSkillValue(Enum_Skills skill)
{
  // initial actions
  float result = 0;

  // main actions
  foreach (ModelItem_Hero hero in collection)
  if (hero.skill == skill)
  result += hero.skillCurrValue;

  // return result
  return result;
}
//--------------------------------------
public string GetBoostHeader(Enum_Boosts boost)
{
  // main action
  return Localization.Get("Boost_Header_" + boost.ToString());
}
//--------------------------------------
public string GetBoostParams(Enum_Boosts boost)
{
  // initial actions
  float value = GetBoostValue(boost) - 1;
  // GetBoostValue and GetBoostDuration each sum over every hero with this boost. With two such
  // heroes at 1.1 and 1.2, the value shown is 2.3 - 1 = 1.3, within float rounding. With no such
  // hero, the value is -1 and the duration 0.
  float duration = GetBoostDuration(boost);

  // main action
  return string.Format(Localization.Get("Boost_Params"), boost.ToString(), value, duration);
}
//--------------------------------------
public float GetBoostValue(Enum_Boosts boost)
{
  // initial actions
  float result = 0;

  // main actions
  foreach (ModelItem_Hero hero in collection)
  if (hero.boost == boost)
  result += hero.boostCurrValue;

  // return result
  return result;
}
//--------------------------------------
public float GetBoostDuration(Enum_Boosts boost)
{
  // initial actions
  float result = 0;

  // main actions
  foreach (ModelItem_Hero hero in collection)
  if (hero.boost == boost)
  result += hero.boostCurrDuration;

  // return result
  return result;
}
//--------------------------------------
}
//--------------------------------------
}
