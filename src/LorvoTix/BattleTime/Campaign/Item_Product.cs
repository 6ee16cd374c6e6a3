/*
 * Shop entry that shows a product's header, description and icon and forwards Buy clicks with the
 * model to a callback set by the owner. The text is filled at init and again whenever the model
 * raises onInitialized. On every counter change the entry hides itself once the product is
 * purchased and makes the enclosing wrap list lay itself out again.
 */
using LorvoTix.Shadow;
using System;
using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{
	public class Item_Product : Item<ModelItem_Product>
	{
		public UILabel labelHeader;
		public UILabel labelDescription;
		public UISprite spriteProduct;
		public UIButton buttonBuy;

		public Action<ModelItem_Product> onClickButtonBuy;

		public string headerText { set { if (labelHeader) { labelHeader.text = value; } } }
		public string descriptionText { set { if (labelDescription) { labelDescription.text = value; } } }
		public string productSpriteName { set { if (spriteProduct) { spriteProduct.spriteName = value; } } }

		protected override void OnInit()
		{
			base.OnInit();

			if (buttonBuy)
			{
				buttonBuy.onClick.Clear();
				buttonBuy.onClick.Add(new EventDelegate(this, "OnClickButtonBuy"));
			}

			_model.onInitialized += OnInitialized;
			// Called once right away so the text appears even if the model finished initializing
			// earlier.
			OnInitialized();

			_model.sidCounter.onChange += OnChangeCounter;
			OnChangeCounter(_model.sidCounter.value);
		}

		protected override void OnFree()
		{
			base.OnFree();

			if (buttonBuy) { buttonBuy.onClick.Clear(); }

			if (_model != null)
			{
				_model.onInitialized -= OnInitialized;
				_model.sidCounter.onChange -= OnChangeCounter;
			}
		}

		private void OnInitialized()
		{
			headerText = _model.headerText;
			descriptionText =_model.descriptionText;
			productSpriteName = _model.spriteIconName;
		}

		private void OnChangeCounter(int value)
		{
			// A purchased product is deactivated, so it leaves the list.
			NGUITools.SetActive(gameObject, !_model.purchased);

			var wrapContent = NGUITools.FindInParents<UIWrapContent>(gameObject);
			if (wrapContent)
			{
				// The enclosing UIWrapContent re-sorts and re-wraps its children, so the remaining
				// entries are laid out again after this one changes visibility.
				wrapContent.SortBasedOnScrollMovement();
				wrapContent.WrapContent();
			}
		}

		private void OnClickButtonBuy()
		{
			if (onClickButtonBuy != null) { onClickButtonBuy(_model); }
		}
	}
}
