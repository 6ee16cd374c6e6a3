/*
 * Shows an award's icons, texts and level progress, and refreshes every field whenever the model's
 * counter changes. When the model raises onRewardProgressComplete, the singleton
 * Command_PurchaseProduct's Execute runs, because it is subscribed directly to that event. OnFree
 * undoes both subscriptions, and only when a model is still set.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{
	public class Item_Award : Item<ModelItem_Award>
	{
		public UISprite iconAward;
		public UISprite iconDifficulty;

		public UILabel labelHeader;
		public UILabel labelReward;
		public UILabel labelDescription;

		public UISlider sliderLevelProgress;

		public string iconAwardName { set { if (iconAward) { iconAward.spriteName = value; } } }
		public string iconDifficultyName { set { if (iconDifficulty) { iconDifficulty.spriteName = value; } } }

		public string header { set { if (labelHeader) { labelHeader.text = value; } } }
		public string reward { set { if (labelReward) { labelReward.text = value; } } }
		public string description { set { if (labelDescription) { labelDescription.text = value; } } }
		public float sliderLevelProgressValue { set { if (sliderLevelProgress) { sliderLevelProgress.value = value; } } }

		protected override void OnInit()
		{
			base.OnInit();

			// Execute is subscribed as it stands, so the event's arguments pass straight to the
			// command.
			_model.onRewardProgressComplete += Command<Command_PurchaseProduct>.instance.Execute;
			_model.sidCounter.onChange += OnChangeCounter;
			// Called once so the fields are filled before the first counter change.
			OnChangeCounter(_model.sidCounter.value);
		}
		
		protected override void OnFree()
		{
			base.OnFree();

			if (_model != null)
			{
				_model.onRewardProgressComplete -= Command<Command_PurchaseProduct>.instance.Execute;
				_model.sidCounter.onChange -= OnChangeCounter;
			}
		}

		private void OnChangeCounter(int value)
		{
			iconAwardName = _model.iconName;
			iconDifficultyName = _model.iconDifficulty;

			header = _model.headerText;
			reward = _model.stringCurrentReward;
			description = _model.descriptionText;
			// The percentage is scaled to the slider's 0–1 range, so 45 becomes 0.45.
			sliderLevelProgressValue = _model.levelPercentCompleted * 0.01f;
		}

		private void OnClickTest(GameObject go)
		{
			if (_model != null)
			{
				_model.IncCounter(Mathf.Max(1, _model.finish / 10));
			}
		}
	}
}
