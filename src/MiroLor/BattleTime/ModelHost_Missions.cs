/*
 * Holds the campaign missions parsed from JSON and the server-stored numbers of the current
 * mission and crusade. Parse must run first: it loads the localized strings into static fields of
 * ModelItem_Mission, lets the base fill _dictionary, copies its values into _list and creates both
 * ServerIData values. Missions are addressed by 1-based number mapped to list index num - 1.
 * Setting currMissionNum clamps the value and notifies listeners. RecheckAvailability unlocks
 * completed missions and their neighbors.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace MiroLor.BattleTime
{
	public class ModelHost_Missions : ModelHost<ModelHost_Missions, ModelItem_Mission>
	{
		public enum Prefs
		{
			CurrentMissionNum,
			CurrentCrusadeNum
		}

		protected override void Parse(JSONObject jo)
		{
			ModelItem_Mission.DifficultyTitleSimple = MiroLor.Local.Get("DifficultyTitle_Simple");
			ModelItem_Mission.DifficultyTitleNormal = MiroLor.Local.Get("DifficultyTitle_Normal");
			ModelItem_Mission.DifficultyTitleExpert = MiroLor.Local.Get("DifficultyTitle_Expert");
			ModelItem_Mission.DifficultyTitleBrutal = MiroLor.Local.Get("DifficultyTitle_Brutal");
			ModelItem_Mission.DifficultyTitleUnreal = MiroLor.Local.Get("DifficultyTitle_Unreal");
			ModelItem_Mission.MissionStatusActive	= MiroLor.Local.Get("MissionStatus_Active");
			ModelItem_Mission.MissionStatusPassed	= MiroLor.Local.Get("MissionStatus_Passed");
			ModelItem_Mission.FormatItemMissionHeader = MiroLor.Local.Get("FormatItemMission_Header");
			ModelItem_Mission.FormatItemMissionReward = MiroLor.Local.Get("FormatItemMission_Reward");
			ModelItem_Mission.FormatItemMissionDetail = MiroLor.Local.Get("FormatItemMission_Detail");
			base.Parse(jo);
			// GetMission and currentMission index this list by num - 1, so they rely on the
			// dictionary's value order matching mission numbers.
			_list = _dictionary.Values.ToList();
			sidCurrentMissionNum = new ServerIData(this, "Missions." + Prefs.CurrentMissionNum.ToString(), _defaultMissionNum);
			sidCurrentCrusadeNum = new ServerIData(this, "Missions." + Prefs.CurrentCrusadeNum.ToString(), _defaultCrusadeNum);
		}

		#region Public
		public List<ModelItem_Mission> list
		{
			get { return _list; }
		}

		public int currMissionNum
		{
			get { return sidCurrentMissionNum.value; }
			set
			{
				// Clamped to 1..Count, e.g. with 10 missions 0 stores 1 and 15 stores 10. The
				// callback then fires even if the value did not change.
				sidCurrentMissionNum.SetValue(Mathf.Clamp(value, 1, _list.Count));
				if(onChangeCurrentMission != null)
					onChangeCurrentMission(currentMission);
			}
		}

		public int lastMissionNum
		{
			get
			{
				// Returns the num of the last completed mission in list order, not the highest
				// one, or 1 if none is completed.
				int value = 1;
				foreach(ModelItem_Mission item in _list)
				{
					if(item.completed)
						value = item.num;
				}
				return value;
			}
		}

		public ModelItem_Mission currentMission
		{
			// Not bounds-checked; it depends on the stored number lying in 1..Count.
			get { return _list[currMissionNum - 1]; }
		}

		public ModelItem_Mission GetMission(int num)
		{
			// Numbers outside 1..Count, such as 0 or Count+1, give null instead of throwing.
			if(num > 0 && num <= _list.Count)
				return _list[num - 1];
			return null;
		}

		public ModelItem_Mission GetNextMission()
		{
			foreach(ModelItem_Mission item in _list)
			{
				// Returns the first mission in list order whose availability value is positive and
				// difficulty value is negative; null if none matches.
				if(item.sidAvailability.value > 0 && item.sidDifficulty.value < 0)
					return item;
			}
			return null;
		}

		public void RecheckAvailability()
		{
			foreach(ModelItem_Mission item in _list)
			{
				// One pass only: a completed mission and each neighbor that GetMission resolves
				// get MaxValue(1) if not yet available. Neighbor numbers that do not resolve are
				// skipped.
				if(item.completed)
				{
					if(!item.availability)
						item.sidAvailability.MaxValue(1);
					foreach(int neighborNum in item.neighbors)
					{
						ModelItem_Mission neighbor = GetMission(neighborNum);
						if(neighbor == null)
							continue;
						if(!neighbor.availability)
							neighbor.sidAvailability.MaxValue(1);
					}
				}
			}
		}
		#endregion

		#region Variables
		/// <summary>
		/// Invoked with the new current mission after each assignment to currMissionNum.
		/// </summary>
		public System.Action<ModelItem_Mission> onChangeCurrentMission;
		List<ModelItem_Mission> _list = new List<ModelItem_Mission>();
		public ServerIData sidCurrentMissionNum;
		ServerIData sidCurrentCrusadeNum;
		/// <summary>
		/// Initial values passed to the ServerIData objects created in Parse.
		/// </summary>
		int _defaultMissionNum = 1;
		int _defaultCrusadeNum = 1;
		#endregion
	}
}
