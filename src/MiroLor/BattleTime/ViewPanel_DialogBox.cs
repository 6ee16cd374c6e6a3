/*
 * Exposes a dialog box's widgets as write-only properties. The text and icon setters copy into the
 * labels and the sprite, and mainColor tints both header and message. The accept, reject, dontShow
 * and verify flags activate or deactivate their widgets' GameObjects. Every setter checks its
 * widget reference first, so unassigned widgets are skipped.
 */
using UnityEngine;

namespace MiroLor.BattleTime {
	public class ViewPanel_DialogBox : View_Panel<ViewPanel_DialogBox> {
		public UISprite spriteIcon;
		public UILabel labelHeader;
		public UILabel labelMessage;
		public UIButton buttonAccept;
		public UIButton buttonReject;
		public UIButton buttonVerify;
		public UIToggle toggleDontShow;

		public ViewPanel_DialogBox() : base() {}

		/// <summary>
		/// Header and message always share one color; there is no separate setter for either.
		/// </summary>
		public Color32 mainColor {
			set {
				if (labelHeader) {
					labelHeader.color = value;
				}

				if (labelMessage) {
					labelMessage.color = value;
				}
			}
		}

		public string iconName {
			set {
				if (spriteIcon) {
					spriteIcon.spriteName = value;
				}
			}
		}

		public string header {
			set {
				if (labelHeader) {
					labelHeader.text = value;
				}
			}
		}

		public string message {
			set {
				if (labelMessage) {
					labelMessage.text = value;
				}
			}
		}

		public bool accept {
			set {
				if (buttonAccept) {
					NGUITools.SetActiveSelf(buttonAccept.gameObject, value);
				}
			}
		}

		public bool reject {
			set {
				if (buttonReject) {
					NGUITools.SetActiveSelf(buttonReject.gameObject, value);
				}
			}
		}

		public bool dontShow {
			set {
				if (toggleDontShow) {
					NGUITools.SetActiveSelf(toggleDontShow.gameObject, value);
				}
			}
		}

		public bool verify {
			set {
				if (buttonVerify) {
					NGUITools.SetActiveSelf(buttonVerify.gameObject, value);
				}
			}
		}
	}
}
