/*
 * Loads the award definitions from a JSON resource into a dictionary keyed by award id. Game code
 * advances an award's counter by building that id from the application bundle identifier and the
 * counter name. The instance getter constructs the host lazily, and construction reads
 * Common.Localization, so localization must be bound first. The Social-platform callbacks copy
 * loaded achievement states onto matching awards and ignore ids not in the collection.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace MiroLor.Blitz
{
	public class ModelHost_Awards : Model
	{
		private static ModelHost_Awards _instance;
		/// <summary>
		/// Maps award id to award. It is filled once in the constructor, and duplicate ids in the
		/// JSON make Dictionary.Add throw.
		/// </summary>
		private Dictionary<string, ModelItem_Award> _collection = new Dictionary<string, ModelItem_Award>();

		public ModelHost_Awards()
		{
			_collection = new Dictionary<string, ModelItem_Award>();

			// The resource text is parsed and consumed by FromJSON, and the TextAsset is then
			// unloaded rather than kept.
			TextAsset ta = Resources.Load<TextAsset>("HostsJSON/FBBZHost_Awards");
			JSONObject jo = new JSONObject(ta.text);
			FromJSON(jo);
			Resources.UnloadAsset(ta);

			// Shared static text for every award, set after parsing.
			ModelItem_Award.AwardStatusPassed = Common.Localization.Get("AwardStatus_Passed");
		}

        public static ModelHost_Awards instance
		{
			get 
			{
				if(_instance == null)
				{
					_instance = new ModelHost_Awards();
                    ShadowDebug.Log("ModelHost_Awards::instance was created");
				}		
				return _instance;
			}
		}

		/// <summary>
		/// Reads only a top-level JSON object, and only its members keyed "Award" become awards.
		/// Other keys are skipped, and any other JSON type leaves the collection empty.
		/// </summary>
		private void FromJSON(JSONObject jo)
		{
			switch(jo.type)
			{
				case JSONObject.Type.OBJECT:
					for(int i = 0; i < jo.list.Count; i++)
					{
						if(jo.keys[i] == "Award")
						{
							ModelItem_Award achiev = new ModelItem_Award(jo.list[i]);
							_collection.Add(achiev.id, achiev);
						}
					}
					break;
				default:
					break;
			}
		}

		public void ToJSON()
		{

		}

		/// <summary>
		/// Live view of the dictionary values rather than a copy.
		/// </summary>
		public Dictionary<string, ModelItem_Award>.ValueCollection collection
		{
			get
			{
				return _collection.Values;
			}
		}

		/// <summary>
		/// The award id is the bundle identifier, a dot and the lowercased counter name; a counter
		/// with no matching award is ignored without error.
		/// </summary>
		public void IncCounter(ModelItem_Award.Counters counter, int value = 1)
		{
			string bundleId = Application.bundleIdentifier;
			bundleId += "." + counter.ToString().ToLower();
			ShadowDebug.Log(bundleId);
			if (_collection.ContainsKey(bundleId))
			{
				ModelItem_Award achiev = _collection[bundleId];
				achiev.IncCounter(value);
			}
		}
		#region GooglePlayServices

		// This function gets called when Authenticate completes
		// Note that if the operation is successful, Social.localUser will contain data from the server. 
		private void ProcessAuthentication(bool success)
		{
			if (success)
			{
				ShadowDebug.Log("Authenticated, checking achievements");
				// Request loaded achievements, and register a callback for processing them
				Social.LoadAchievements(ProcessLoadedAchievements);
			}
			else
			{
				ShadowDebug.Log("Failed to authenticate");
			}
		}

		// This function gets called when the LoadAchievement call completes
		private void ProcessLoadedAchievements(IAchievement[] achievements)
		{
			ShadowDebug.Log("Got " + achievements.Length + " achievements");

			if (achievements.Length == 0)
			{
				return;
			}

			// Server achievements are matched to local awards by id, and unknown ids are skipped.
			for (int i = 0; i < achievements.Length; i++)
			{
				if (_collection.ContainsKey(achievements[i].id))
				{
					_collection[achievements[i].id].SetAchievement(achievements[i]);
				}
			}
		}

		// This function gets called when the LoadAchievementDescriptions call completes
		private void ProcessLoadAchievementDescriptions(IAchievementDescription[] achievements)
		{
			ShadowDebug.Log("All " + achievements.Length + " achievements");

			if (achievements.Length == 0)
			{
				return;
			}
		}

		// This function gets called when the ResetAchievements function completes
		private void ProcessResetProgress(bool result)
		{
			if (Social.localUser.authenticated)
			{
				if (result)
				{
					ShadowDebug.Log("Successfully reseted achievement progress");
				}
				else
				{
					ShadowDebug.Log("Failed to resete achievement");
				}
			}
		}
#endregion

#region Interface
		public void ResetProgress()
		{
			if (Social.localUser.authenticated)
			{
			}
		}

		public void ShowAchievementsUI()
		{
			if (Social.localUser.authenticated)
			{
			}
		}

		public void ShowLeaderboardUI()
		{
			if (Social.localUser.authenticated)
			{
			}
		}
#endregion

	}
}
