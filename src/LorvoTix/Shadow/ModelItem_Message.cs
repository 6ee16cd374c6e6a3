using System;
using System.Globalization;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// A backend message: the type ("@class", e.g. ".NewHighScoreMessage"), its ID and summary, and
	/// the public fields and properties of the subclass filled from the JSON keys of the same name.
	/// </summary>
	public class ModelItem_Message : ModelItem<ModelItem_Message>
	{
		public string messageType;
		public string summary;

		public ModelItem_Message() {}

		public virtual string headerText { get { return summary; } }
		public virtual string descriptionText { get { return summary; } }
		public virtual string iconName { get { return "Icon_Yellow_Message_" + (messageType ?? "").Trim('.').Replace("Message", ""); } }

		public override void FromJSON(ShadowJSON jo)
		{
			FillByName(this, jo);
			messageType = jo["@class"] ? jo["@class"].str : null;
			ID = jo["messageId"] ? jo["messageId"].str : null;
			name = messageType;
		}

		/// <summary>
		/// Sets each public field or writable property of target named like a key of jo.
		/// </summary>
		public static void FillByName(object target, ShadowJSON jo)
		{
			var type = target.GetType();
			for (int i = 0; jo.keys != null && i < jo.keys.Count; i++)
			{
				var field = type.GetField(jo.keys[i]);
				var property = field == null ? type.GetProperty(jo.keys[i]) : null;
				var valueType = field != null ? field.FieldType : property != null && property.CanWrite ? property.PropertyType : null;
				var json = jo.list[i];
				if (valueType == null || !json) continue;
				object value;
				if (valueType == typeof(string)) value = json.type == ShadowJSON.Type.STRING ? json.str : json.ToString();
				else if (valueType == typeof(bool)) value = json.b;
				else if (json.type == ShadowJSON.Type.NUMBER && valueType.IsPrimitive) value = Convert.ChangeType(double.Parse(json.ToString(), CultureInfo.InvariantCulture), valueType, CultureInfo.InvariantCulture);
				else continue;
				if (field != null) field.SetValue(target, value); else property.SetValue(target, value);
			}
		}
	}
}
