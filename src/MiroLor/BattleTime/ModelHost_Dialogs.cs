/*
 * Holds the state of one shared dialog, namely header, message, icon name, color, the layout to
 * open next and a button callback, as a lazily created singleton.
 */
namespace MiroLor.BattleTime
{
    using System;
    using UnityEngine;

    public class ModelHost_Dialogs
    {
        private static ModelHost_Dialogs _instance;
        public Layout_Name nextLayout;
        public Action<Buttons> onButton;

        public void FromJSON(JSONObject jo)
        {
        }

        public JSONObject ToJSON()
        {
            JSONObject jo = new JSONObject(JSONObject.Type.OBJECT);
            jo.Bake();
            return jo;
        }

        public static ModelHost_Dialogs instance
        {
            get
            {
                // The first access creates the instance, sets white as its main color and logs the
                // creation; later accesses return that same object.
                if (_instance == null)
                {
                    _instance = new ModelHost_Dialogs();
                    _instance.mainColor = ShadowPalette.White;
                    ShadowDebug.Log("ModelHost_Dialogs::instance was created");
                }
                return _instance;
            }
        }

        public string header { get; set; }

        public string message { get; set; }

        public string iconName { get; set; }

        public Color32 mainColor { get; set; }

        public enum Buttons
        {
            Accept,
            Reject,
            Verify,
            Connect,
            DontShow
        }
    }
}
