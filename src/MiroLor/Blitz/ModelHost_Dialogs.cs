/*
 * Holds the content of the single dialog to show: header, message, icon name and main color. It
 * also holds the onButton callback, which receives the pressed button. One shared instance is
 * created lazily on first access.
 */
using UnityEngine;

namespace MiroLor.Blitz
{
	public class ModelHost_Dialogs
	{
		public enum Buttons : int
		{
			Accept = 0,
			Reject,
			Verify,
		}

		private static ModelHost_Dialogs _instance;

		public ModelHost_Dialogs()
		{

        }

		public static ModelHost_Dialogs instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ModelHost_Dialogs();
					ShadowDebug.Log("ModelHost_Dialogs::instance was created");
				}
				return _instance;
			}
		}

		public System.Action<Buttons> onButton;

		public string header { get; set; }
		public string message { get; set; }
		public string iconName { get; set; }
		public Color32 mainColor { get; set; }

		public void FromJSON(JSONObject jo)
		{

		}

		public JSONObject ToJSON()
		{
			JSONObject jo = new JSONObject(JSONObject.Type.OBJECT);

			jo.Bake();
			return jo;
		}
	}
}
