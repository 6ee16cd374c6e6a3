/*
 * Places a mission marker at the model's point with its number and forwards button clicks and
 * toggle changes to callbacks set by the owner. OnInit subscribes to the model's availability and
 * difficulty signals and to the mission host's current-mission signal, applying each current value
 * at once so the marker is correct before any change fires. OnFree removes those subscriptions and
 * clears the widget delegates, so every init must be paired with a free. This class only ever
 * switches the toggle on, never off.
 */
using LorvoTix.Shadow;
using MiroLor.BattleTime;
using System;
using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{

	public class ItemButton_Mission : Item<ModelItem_Mission>
	{
		public UISprite sprite;
		public UIButton button;
		public UIToggle toggle;
		public UILabel label;

		/// <summary>
		/// Set by the owner; each is invoked only when non-null and receives this item's model.
		/// </summary>
		public Action<ModelItem_Mission> onClickButton;
		public Action<ModelItem_Mission, bool> onChangeToggle;

		// ///////////////////////////////////////////////////////////// //

		public string spriteName { set { if (sprite) { sprite.spriteName = value; } } }

		// ///////////////////////////////////////////////////////////// //

		protected override void OnInit()
		{
			base.OnInit();

			// The model's y is negated, so a point (120, 40) is placed at local (120, -40, 0).
			transform.localPosition = new Vector3(_model.point.x, -_model.point.y);
			label.text = _model.num.ToString();

			if (button)//если кнопка, то назначим обработчики
			{
				// NGUI finds the handler by its method name, so renaming OnClickButton silently
				// breaks the click.
				button.onClick.Add(new EventDelegate(this, "OnClickButton"));
			}

			if (toggle)
			{
				if (ModelHost<ModelHost_Missions, ModelItem_Mission>.instance.currMissionNum == _model.num)
				{
					toggle.value = true;
				}

				toggle.onChange.Add(new EventDelegate(this, "OnChangeToggle"));
			}

			// Subscribing and then calling the handler once shows the current state without
			// waiting for a change.
			_model.sidAvailability.onChange += OnChangeAvailability;
			OnChangeAvailability(_model.sidAvailability.value);

			_model.sidDifficulty.onChange += OnChangeDifficulty;
			// The handler ignores its argument and reads the sprite name from the model, so the
			// value passed here does not change the result.
			OnChangeDifficulty(_model.sidAvailability.value);

			// The host is reached through a static instance, so this handler must be removed in
			// OnFree or the host keeps calling a freed item.
			ModelHost<ModelHost_Missions, ModelItem_Mission>.instance.sidCurrentMissionNum.onChange += OnChangeCurrentMissionNum;
		}

		protected override void OnFree()
		{
			base.OnFree();

			if (button)
			{
				// Clear drops every delegate on the widget, not only the one this item added.
				button.onClick.Clear();
			}

			if (toggle)
			{
				toggle.onChange.Clear();
			}

			if (_model != null)
			{
				_model.sidAvailability.onChange -= OnChangeAvailability;
				_model.sidDifficulty.onChange -= OnChangeDifficulty;
			}

			ModelHost<ModelHost_Missions, ModelItem_Mission>.instance.sidCurrentMissionNum.onChange -= OnChangeCurrentMissionNum;
		}
		
		private void OnChangeDifficulty(int value)
		{
			spriteName = _model.nextSpriteDifficultyName;
		}

		private void OnChangeAvailability(int value)
		{
			// The marker is hidden while availability is zero or negative.
			NGUITools.SetActiveSelf(gameObject, _model.sidAvailability.value > 0);
		}

		private void OnChangeCurrentMissionNum(int value)
		{
			if (toggle)
			{
				if (ModelHost<ModelHost_Missions, ModelItem_Mission>.instance.currMissionNum == _model.num)
				{
					toggle.value = true;
				}
			}
		}

		private void OnClickButton()
		{
			if (onClickButton != null)
			{
				onClickButton(_model);
			}
		}

		private void OnChangeToggle()
		{
			if (onChangeToggle != null)
			{
				// UIToggle.current is the toggle raising this callback, so its value is the new
				// state.
				onChangeToggle(_model, UIToggle.current.value);
			}
		}
	}
}
