using UnityEngine;

namespace MiroLor.BattleTime {
    public partial class ViewPanel_Profile : View_Panel<ViewPanel_Profile> {
		public UILabel labelHeader;
		public UIButton buttonReset;
		public UIButton buttonRestore;
		public WidgetInput inputEmail;
		public WidgetInput inputPassword;
		public WidgetInput inputPasswordVerify;
        public GameObject widgetLock;
        public GameObject playerImage;
		public UIToggle toggleSignIn;
		public UIToggle toggleSignUp;
        public UILabel labelPlayerDisplayName;
        public UILabel labelPlayerID;

        public ViewPanel_Profile() : base() {}

		public string header {
			set {
				if (labelHeader) {
					labelHeader.text = value;
				}
			}
		}

        /// <summary>
        /// A null value clears the label.
        /// </summary>
        public string playerDisplayName {
            set {
                if (labelPlayerDisplayName && value != null) {
                    labelPlayerDisplayName.text = value;
                }
                else {
                    labelPlayerDisplayName.text = string.Empty;
                }
            }
        }

        public string playerID {
            set {
                if (labelPlayerID && value != null) {
                    // IDs longer than 18 characters are cut to their first 18. For example, a
                    // 24-character ID loses its last 6.
                    if (value.Length > 18) {
                        labelPlayerID.text = value.Substring(0, 18);
                    }
                    else {
                        labelPlayerID.text = value;
                    }
                }
                else {
                    labelPlayerID.text = string.Empty;
                }
            }
        }
    }
}
