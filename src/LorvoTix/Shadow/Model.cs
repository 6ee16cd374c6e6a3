using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// Base of the flat models; its prefs fields raise onChange when they change.
	/// </summary>
	public class Model
	{
		public Action onChange;
	}

	/// <summary>
	/// Base of every model item: an ID, a name and the JSON it is built from.
	/// </summary>
	public class ModelItem<TMODELITEM> : Model where TMODELITEM : ModelItem<TMODELITEM>
	{
		public Action onRemove;

		public string ID { get; protected set; }
		public string name { get; protected set; }

		public ModelItem() { }

		/// <summary>
		/// Reads "Name", and "ID" when there is one; the ID is the name otherwise.
		/// </summary>
		public virtual void FromJSON(ShadowJSON jo)
		{
			name = jo["Name"] ? jo["Name"].str : null;
			ID = jo["ID"] ? jo["ID"].str : name;
		}

		public void OnChange()
		{
			if (onChange != null) onChange();
		}
	}

	/// <summary>
	/// Singleton host of a keyed item collection, parsed from Resources "HostsJSON/&lt;host type&gt;":
	/// each object entry of the document is an item.
	/// </summary>
	public class ModelHost<THOST, TITEM> : Model
		where THOST : ModelHost<THOST, TITEM>, new()
		where TITEM : ModelItem<TITEM>, new()
	{
		private static THOST _instance;
		protected Dictionary<string, TITEM> _dictionary = new Dictionary<string, TITEM>();

		public static THOST instance
		{
			get { return Instantiate(); }
		}

		public static THOST Instantiate()
		{
			if (_instance == null)
			{
				_instance = new THOST();
				var ta = Resources.Load<TextAsset>("HostsJSON/" + typeof(THOST).Name);
				if (ta != null)
				{
					_instance.Parse(new JSONObject(ta.text));
					Resources.UnloadAsset(ta);
				}
				ShadowDebug.Log(typeof(THOST).Name + "::instance was created");
			}
			return _instance;
		}

		protected virtual void Parse(JSONObject jo)
		{
			for (int i = 0; jo.type == JSONObject.Type.OBJECT && i < jo.list.Count; i++)
			{
				if (jo.list[i].type != JSONObject.Type.OBJECT) continue;
				var item = new TITEM();
				item.FromJSON(jo.list[i]);
				Add(item);
			}
		}

		public Dictionary<string, TITEM>.ValueCollection valueCollection
		{
			get { return _dictionary.Values; }
		}

		public TITEM GetItem(string id)
		{
			TITEM item;
			return id != null && _dictionary.TryGetValue(id, out item) ? item : null;
		}

		public void Add(TITEM item)
		{
			_dictionary[item.ID] = item;
			if (onChange != null) onChange();
		}

		/// <summary>
		/// The item's onRemove tells its views to go.
		/// </summary>
		public void Remove(string id)
		{
			var item = GetItem(id);
			if (item == null) return;
			_dictionary.Remove(id);
			if (item.onRemove != null) item.onRemove();
			if (onChange != null) onChange();
		}
	}
}
