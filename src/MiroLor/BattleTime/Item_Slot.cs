/*
 * Slot widget for one slot type. Assigning model stores it and copies its sprite name and reward
 * into the icon sprite and the coin label. Either copy is skipped if its widget is unset. A stop
 * flag is set by StopOnThisSlot, cleared by Reset and read through NeedsStop.
 */
using UnityEngine;

namespace MiroLor.BattleTime
{
	public class Item_Slot : MonoBehaviour
	{
		public UISprite spriteIcon;
		public UILabel labelReward;

		#region Setters & Getters
		public string icon
		{
			set
			{
				if(spriteIcon)
					spriteIcon.spriteName = value;
			}
		}

		public int reward
		{
			set
			{
				if(labelReward)
					labelReward.text = string.Format("[Currency_Coins]{0}", value);
			}
		}
		#endregion

		#region Common
		public Model_Slots.SlotType model
		{
			get { return _model; }
			set
			{	
				_model = value;
				icon = value.spriteName;
				reward = value.reward;
			}
		}

		public bool NeedsStop()
		{
			return _needsStop;
		}
		#endregion

		#region Public
		public void StopOnThisSlot()
		{
			_needsStop = true;
		}

		public void Reset()
		{
			_needsStop = false;
		}
		#endregion

		#region Private
		bool _needsStop;

		Model_Slots.SlotType _model;
		#endregion
	}
}
