/*
 * Ties a UI item to a model item. Init subscribes to the model's remove and change events, names
 * the GameObject after the model ID and draws it once. When the model is removed, the item asks a
 * parent NGUI grid or table to reposition and then destroys its GameObject.
 */
using UnityEngine;

namespace LorvoTix.Shadow
{
	public class Item<TMODELITEM> : MonoBehaviour
		where TMODELITEM : ModelItem<TMODELITEM>
	{

		protected TMODELITEM _model;

		public Item() { }

		public void Init(TMODELITEM model)
		{
			if (model != null)
			{
				_model = model;
				_model.onRemove += OnRemove;
				_model.onChange += OnChange;
				name = model.ID;
				
			}
			OnInit();
			// Runs after OnInit so the first draw sees the derived setup; it is skipped when no
			// model was given.
			if (_model != null) OnChange();
		}

		/// <summary>
		/// Calls OnDestroy directly; a later Unity OnDestroy calls OnFree again, but _model is
		/// already null then.
		/// </summary>
		public void Free() { OnDestroy(); }

		// Common functions
		protected virtual void OnInit() { }
		protected virtual void OnFree() { }
		protected virtual void OnChange() { }

		// OnRemove

		protected virtual void OnRemove()
		{
			// Requires the item to have a parent transform.
			UIGrid grid = transform.parent.GetComponent<UIGrid>();
			if (grid)
			{
				grid.repositionNow = true;
			};

			UITable table = transform.parent.GetComponent<UITable>();
			if (table)
			{
				table.repositionNow = true;
			};

			NGUITools.Destroy(gameObject);
		}

		// Destroy

		protected virtual void OnDestroy()
		{
			OnFree();
			if (_model != null)
			{
				_model.onRemove -= OnRemove;
				_model.onChange -= OnChange;
				_model = null;
			}
		}
	}
}
