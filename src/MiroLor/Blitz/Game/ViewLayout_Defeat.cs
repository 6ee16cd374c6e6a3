/*
 * Exposes write-only properties that put defeat statistics into NGUI labels and start the defeat
 * effect and sound, so callers never touch the widgets directly. Each setter does nothing when its
 * target reference is unassigned or destroyed.
 */
using MiroLor;
using UnityEngine;

namespace MiroLor.Blitz.Game
{
	public class ViewLayout_Defeat : View_Layout<ViewLayout_Defeat>
	{
		public UILabel labelTime;
		public UILabel labelKills;
		public UILabel labelGrabs;
		public UILabel labelCoins;
		public UILabel labelStars;

		public ParticleSystem fxDefeat;
		public AudioSource sfxShow;

		public UIButton buttonReplay;
		public UIButton buttonNext;

		public string time
		{
			set
			{
				if (labelTime)
				{
					labelTime.text = value;
				}
			}
		}

		public string kills
		{
			set
			{
				if (labelKills)
				{
					labelKills.text = value;
				}
			}
		}

		public string grabs
		{
			set
			{
				if (labelGrabs)
				{
					labelGrabs.text = value;
				}
			}
		}

		public int coins
		{
			set
			{
				if (labelCoins)
				{
					// NGUI colour tags wrap the number, so coins = 25 shows as a yellow "+25", and
					// [-] restores the previous colour.
					labelCoins.text = string.Format("[FFFF00]+{0}[-]", value);
				}
			}
		}

		public int stars
		{
			set
			{
				if (labelStars)
				{
					labelStars.text = string.Format("[FFFF00]+{0}[-]", value);
				}
			}
		}

		public bool sfxShowPlay
		{
			// Any assigned value, true or false, plays the sound.
			set
			{
				if (sfxShow)
				{
					sfxShow.Play();
				}
			}
		}

		public bool fxDefeatPlay
		{
			set
			{
				if (fxDefeat)
				{
					if (value)
					{
						fxDefeat.Play();
					}
					else
					{
						fxDefeat.Stop();
					}
				}
			}
		}
	}
}
