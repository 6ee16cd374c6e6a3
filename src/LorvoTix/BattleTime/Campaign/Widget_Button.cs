using UnityEngine;

namespace LorvoTix.BattleTime.Campaign
{
	/// <summary>
	/// A navigator button (the UIButton on its object) with a warning mark, a badge count and a
	/// highlight effect.
	/// </summary>
	[RequireComponent(typeof(UIButton))]
	public class Widget_Button : MonoBehaviour
	{
		public GameObject warning;
		public UILabel labelWarning;
		public GameObject vfx;

		public UIButton button { get { return GetComponent<UIButton>(); } }

		public bool isEnabled
		{
			get { return button && button.isEnabled; }
			set { if (button) { button.isEnabled = value; } }
		}

		public bool isWarning
		{
			get { return warning && warning.activeSelf; }
			set { if (warning) { NGUITools.SetActiveSelf(warning, value); } }
		}

		public bool warningVFX { set { if (vfx) { NGUITools.SetActiveSelf(vfx, value); } } }

		/// <summary>
		/// The badge shows the count and hides at zero.
		/// </summary>
		public int warningNum
		{
			set
			{
				if (labelWarning)
				{
					labelWarning.text = value.ToString();
					NGUITools.SetActiveSelf(labelWarning.gameObject, value > 0);
				}
			}
		}
	}
}
