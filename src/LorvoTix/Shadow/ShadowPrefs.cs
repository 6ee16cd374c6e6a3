using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// Persisted prefs: each value is kept in PlayerPrefs beside a hash salted with one of the
	/// keys, so a value edited outside the game reads as its default. Changes of synced fields
	/// are buffered per merge rule for the backend.
	/// </summary>
	public static class ShadowPrefs
	{
		public static string[] keys = new string[0];

		public static void Save()
		{
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Drops every stored value and every change not yet synced, and sets each field back to its
		/// default.
		/// </summary>
		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			foreach (var field in Field.fields.ToArray()) field.Reset();
			Field.maxValueBuffer.Clear();
			Field.minValueBuffer.Clear();
			Field.setValueBuffer.Clear();
		}

		static string Hash(string key, string value)
		{
			var salt = keys.Length > 0 ? keys[(key.Length + key[0]) % keys.Length] : "";
			return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(salt + key + value)));
		}

		public abstract class Field
		{
			public enum ChangeType
			{
				None,
				Set,
				Max,
				Min
			}

			// Changes since the last sync, and the full state, per merge rule.
			public static Dictionary<string, object> maxValueBuffer = new Dictionary<string, object>();
			public static Dictionary<string, object> minValueBuffer = new Dictionary<string, object>();
			public static Dictionary<string, object> setValueBuffer = new Dictionary<string, object>();
			public static Dictionary<string, object> maxValueList = new Dictionary<string, object>();
			public static Dictionary<string, object> minValueList = new Dictionary<string, object>();
			public static Dictionary<string, object> setValueList = new Dictionary<string, object>();
			// Every field, several of one key too (each edition's models name some keys alike).
			internal static readonly List<Field> fields = new List<Field>();

			public readonly string key;
			public readonly ChangeType changeType;
			readonly Model _owner;

			protected Field(Model owner, string key, ChangeType changeType)
			{
				_owner = owner;
				this.key = key;
				this.changeType = changeType;
				fields.Add(this);
			}

			/// <summary>
			/// The full state of every synced field, whatever its merge rule.
			/// </summary>
			public static Dictionary<string, object> AllValues()
			{
				var all = new Dictionary<string, object>(setValueList);
				foreach (var pair in maxValueList) all[pair.Key] = pair.Value;
				foreach (var pair in minValueList) all[pair.Key] = pair.Value;
				return all;
			}

			/// <summary>
			/// The backend's merged values after a sync.
			/// </summary>
			public static void Sync(Dictionary<string, object> prefs)
			{
				object value;
				if (prefs == null) return;
				foreach (var field in fields.ToArray())
				{
					if (prefs.TryGetValue(field.key, out value) && value != null) field.Take(value);
				}
			}

			/// <summary>
			/// The values the backend holds, received after a send.
			/// </summary>
			public static void Recv(Dictionary<string, object> prefs)
			{
				Sync(prefs);
			}

			protected abstract string stored { get; }
			protected abstract object boxed { get; }
			protected abstract void Take(object value);
			internal abstract void Reset();

			protected bool Load(out string value)
			{
				value = PlayerPrefs.GetString(key, null);
				return value != null && PlayerPrefs.GetString(key + ".#", "") == Hash(key, value);
			}

			protected void Changed(bool buffer)
			{
				PlayerPrefs.SetString(key, stored);
				PlayerPrefs.SetString(key + ".#", Hash(key, stored));
				var list = List(changeType, true);
				if (list != null) list[key] = boxed;
				var changes = List(changeType, false);
				if (buffer && changes != null) changes[key] = boxed;
				if (_owner != null && _owner.onChange != null) _owner.onChange();
			}

			protected void Listed()
			{
				List(changeType, true)?.TryAdd(key, boxed);
			}

			static Dictionary<string, object> List(ChangeType type, bool full)
			{
				switch (type)
				{
					case ChangeType.Max: return full ? maxValueList : maxValueBuffer;
					case ChangeType.Min: return full ? minValueList : minValueBuffer;
					case ChangeType.Set: return full ? setValueList : setValueBuffer;
					default: return null;
				}
			}
		}

		/// <summary>
		/// A field of one value type: it reads its stored text once and writes it on every change.
		/// </summary>
		public abstract class Field<T> : Field
		{
			public Action<T> onChange = (value) => { };
			readonly T _default;
			protected T _value;

			protected Field(Model owner, string key, T defaultValue, ChangeType changeType) : base(owner, key, changeType)
			{
				_default = defaultValue;
				string text;
				_value = Load(out text) && Parse(text, out var v) ? v : defaultValue;
				Listed();
			}

			protected abstract bool Parse(string text, out T value);

			public T value
			{
				get { return _value; }
				set { SetValue(value); }
			}

			public void SetValue(T value) { Set(value, true); }

			protected void Set(T value, bool buffer)
			{
				if (EqualityComparer<T>.Default.Equals(value, _value)) return;
				_value = value;
				Changed(buffer);
				onChange(value);
			}

			protected override object boxed { get { return _value; } }
			internal override void Reset() { Set(_default, false); }
		}

		public class FieldInt : Field<int>
		{
			public FieldInt(Model owner, string key, int defaultValue, ChangeType changeType) : base(owner, key, defaultValue, changeType) { }

			public static FieldInt Register(string key, int defaultValue, ChangeType changeType)
			{
				return new FieldInt(null, key, defaultValue, changeType);
			}

			public void MaxValue(int value) { SetValue(Math.Max(_value, value)); }
			public void IncValue(int value) { SetValue(_value + value); }
			public void DecValue(int value) { SetValue(_value - value); }

			protected override bool Parse(string text, out int value) { return int.TryParse(text, out value); }
			protected override string stored { get { return _value.ToString(); } }
			protected override void Take(object value) { Set(Convert.ToInt32(value), false); }
		}

		public class FieldFloat : Field<float>
		{
			public FieldFloat(Model owner, string key, float defaultValue, ChangeType changeType) : base(owner, key, defaultValue, changeType) { }

			protected override bool Parse(string text, out float value) { return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value); }
			protected override string stored { get { return _value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); } }
			protected override void Take(object value) { Set(Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture), false); }
		}

		public class FieldString : Field<string>
		{
			public FieldString(Model owner, string key, string defaultValue, ChangeType changeType) : base(owner, key, defaultValue, changeType) { }

			protected override bool Parse(string text, out string value) { value = text; return true; }
			protected override string stored { get { return _value ?? ""; } }
			protected override void Take(object value) { Set(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), false); }
		}
	}
}
