/*
 * Hero card that loads a 3D model prefab named after the hero into widgetModel and fills in the
 * colour, title, skill and boost names and sprites. It links the close, skill-up and boost-up
 * buttons to callbacks set by the owner. It also keeps the skill and boost lines in step with the
 * model's signals. The upgrade buttons are disabled and the price shows "-" once the model reports
 * the maximum level. OnFree clears the two upgrade buttons and unsubscribes from the model.
 */
using LorvoTix.Shadow;
using System;
using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{

	public class Item_Hero : Item<ModelItem_Hero>
	{
		public UIWidget widgetModel;

		public UILabel labelHeader;
		public UILabel labelSkillName;
		public UILabel labelBoostName;
		public UILabel labelSkillLevel;
		public UILabel labelBoostLevel;
		public UILabel labelSkillPrice;
		public UILabel labelBoostPrice;

		public UISprite spriteSkill;
		public UISprite spriteBoost;

		public UIButton buttonClose;
		public UIButton buttonSkillUp;
		public UIButton buttonBoostUp;

		public Action onClickButtonClose;
		public Action<ModelItem_Hero> onClickButtonSkillUp;
		public Action<ModelItem_Hero> onClickButtonBoostUp;

		// ///////////////////////////////////////////////////////////// //

		public Color colorHero { set { if (labelHeader) { labelHeader.color = value; } if (labelSkillName) { labelSkillName.color = value; } if (labelBoostName) { labelBoostName.color = value; } if (labelSkillLevel) { labelSkillLevel.color = value; } if (labelBoostLevel) { labelBoostLevel.color = value; } if (labelSkillPrice) { labelSkillPrice.color = value; } if (labelBoostPrice) { labelBoostPrice.color = value; } } }

		public string headerText { set { if (labelHeader) { labelHeader.text = value; } } }
		public string skillLevelText { set { if (labelSkillLevel) { labelSkillLevel.text = value; } } }
		public string boostLevelText { set { if (labelBoostLevel) { labelBoostLevel.text = value; } } }
		public string skillPriceText { set { if (labelSkillPrice) { labelSkillPrice.text = value; } } }
		public string boostPriceText { set { if (labelBoostPrice) { labelBoostPrice.text = value; } } }

		public string skillName { set { if (labelSkillName) { labelSkillName.text = value; } } }
		public string boostName { set { if (labelBoostName) { labelBoostName.text = value; } } }
		public string skillSpriteName { set { if (spriteSkill) { spriteSkill.spriteName = value; } } }
		public string boostSpriteName { set { if (spriteBoost) { spriteBoost.spriteName = value; } } }

		// ///////////////////////////////////////////////////////////// //

		protected override void OnInit()
		{
			base.OnInit();

			//подгружаем 3д модель
			if (widgetModel)
			{
				// The name is appended with no separator, so a hero named "Knight" loads
				// "Prefabs/Item_ModelKnight".
				var asset = Resources.Load<GameObject>("Prefabs/Item_Model" + _model.name);

				// If no prefab exists at that path, the card shows no model and the rest of setup
				// goes on.
				if (asset)
				{
					var item = NGUITools.AddChild(widgetModel.gameObject, asset);
					// Gives the instance a fixed name that does not depend on which hero was
					// loaded.
					item.name = "Item_Model";
					item.transform.localPosition = new Vector3(0f, -90f, -100f);
					// Turned half a turn about Y and offset back and down inside the widget.
					item.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
					
					// Passing true also collects renderers on inactive children.
					var renderers = item.GetComponentsInChildren<SkinnedMeshRenderer>(true);

					UIPanel panel = NGUITools.FindInParents<UIPanel> (gameObject);

					foreach (var r in renderers)
					{
						// Each skinned mesh gets a sorting order 10 above the enclosing panel's,
						// so it sorts after that panel within the same sorting layer.
						r.sortingOrder = panel.sortingOrder + 10;
					}
				}
			}

			//иконки
			colorHero = _model.color;
			headerText = _model.title;
			skillName = _model.skillHeader;
			boostName = _model.boostHeader;
			skillSpriteName = _model.skillSpriteName;
			boostSpriteName = _model.boostSpriteName;

			//кнопки
			if (buttonClose)
			{
				// Clearing before adding stops a reused item from stacking a second handler on
				// each init.
				buttonClose.onClick.Clear();
				buttonClose.onClick.Add(new EventDelegate(this, "OnClickButtonClose"));
			}
			if (buttonSkillUp)
			{
				buttonSkillUp.onClick.Clear();
				buttonSkillUp.onClick.Add(new EventDelegate(this, "OnClickButtonSkillUp"));
			}
			if (buttonBoostUp)
			{
				buttonBoostUp.onClick.Clear();
				buttonBoostUp.onClick.Add(new EventDelegate(this, "OnClickButtonBoostUp"));
			}

			//параметры
			_model.sidCurrentSkill.onChange += OnChangeSkill;
			// Applies the current skill value once so the labels are filled before the first
			// change.
			OnChangeSkill(_model.sidCurrentSkill.value);

			_model.sidCurrentBoost.onChange += OnChangeBoost;
			OnChangeBoost(_model.sidCurrentBoost.value);
		}

		protected override void OnFree()
		{
			base.OnFree();

			if (buttonSkillUp) { buttonSkillUp.onClick.Clear(); }
			if (buttonBoostUp) { buttonBoostUp.onClick.Clear(); }

			if (_model != null)
			{
				_model.sidCurrentSkill.onChange -= OnChangeSkill;
				_model.sidCurrentBoost.onChange -= OnChangeBoost;
			}
		}

		private void OnChangeSkill(int value)
		{
			// The name label shows the header, then the current parameters on a second line.
			skillName = string.Format("{0}\n{1}", _model.skillHeader, _model.skillCurrParams);
			skillLevelText = _model.skillLevelHeader;
			// At the maximum level the price is replaced by "-" and the button below is disabled,
			// so no further upgrade click can reach the callback.
			skillPriceText = _model.IsSkillMax() ? "-" : _model.skillPriceParams;
			buttonSkillUp.isEnabled = !_model.IsSkillMax();
		}

		private void OnChangeBoost(int value)
		{
			boostName = string.Format("{0}\n{1}", _model.boostHeader, _model.boostCurrParams);
			boostLevelText = _model.boostLevelHeader;
			// The same maximum-level rule as for the skill: the price shows "-" and the boost
			// button is disabled.
			boostPriceText = _model.IsBoostMax() ? "-" : _model.boostPriceParams;
			buttonBoostUp.isEnabled = !_model.IsBoostMax();
		}

		private void OnClickButtonClose()
		{
			if (onClickButtonClose != null) { onClickButtonClose(); }
		}

		private void OnClickButtonSkillUp()
		{
			// The callback receives the model; this card does not change the level itself, and it
			// redraws when the model's signal fires.
			if (onClickButtonSkillUp != null) { onClickButtonSkillUp(_model); }
		}

		private void OnClickButtonBoostUp()
		{
			if (onClickButtonBoostUp != null) { onClickButtonBoostUp(_model); }
		}
	}
}
