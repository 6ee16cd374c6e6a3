using System;
using UnityEngine;

namespace LorvoTix
{
	public static class ShadowTools
	{
		public static void DestroyAllChildren(GameObject go)
		{
			if (!go) return;
			// Backwards: each child leaves the list as it is detached.
			for (int i = go.transform.childCount - 1; i >= 0; i--)
			{
				var child = go.transform.GetChild(i);
				child.parent = null;
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}

		public static void PlayAudioClip(AudioClip clip)
		{
			PlayAudioClip(clip, 1f, 0f);
		}

		/// <summary>
		/// Plays the clip once; the pan (-1 left .. 1 right) places it across the listener.
		/// </summary>
		public static void PlayAudioClip(AudioClip clip, float volume, float pan)
		{
			if (clip && volume > 0f) AudioSource.PlayClipAtPoint(clip, new Vector3(pan, 0f, 0f));
		}

		/// <summary>
		/// The component T on the first descendant named childName.
		/// </summary>
		public static T Find<T>(GameObject root, string childName) where T : Component
		{
			foreach (var item in root.GetComponentsInChildren<T>(true))
			{
				if (item.name == childName) return item;
			}
			return null;
		}

		/// <summary>
		/// The descendant at a dotted path of child names, such as "RootSFX.SFX_Attack".
		/// </summary>
		public static GameObject GetChildByPath(GameObject root, string path)
		{
			var child = root.transform.Find(path.Replace('.', '/'));
			return child ? child.gameObject : null;
		}

		public static Vector3 RoundToInt(Vector3 v)
		{
			return new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z));
		}

		public static T ToEnum<T>(string value, T defaultValue) where T : struct
		{
			T result;
			return Enum.TryParse(value, true, out result) ? result : defaultValue;
		}

		/// <summary>
		/// string.Format that answers the format itself when the format or its arguments don't fit.
		/// </summary>
		public static string TryFormat(string format, params object[] args)
		{
			try { return string.Format(format, args); }
			catch (FormatException) { return format; }
			catch (ArgumentNullException) { return format; }
		}

		/// <summary>
		/// "John Smith" gives "John S."; a single name stays as it is.
		/// </summary>
		public static string PlayerFullNameToShortName(string fullName)
		{
			if (string.IsNullOrEmpty(fullName)) return fullName;
			var parts = fullName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			return parts.Length < 2 ? fullName.Trim() : parts[0] + " " + parts[parts.Length - 1][0] + ".";
		}
	}

	public static class ShadowMath
	{
		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// 0 to n - 1.
		/// </summary>
		public static int RandomValue(int n)
		{
			return UnityEngine.Random.Range(0, n);
		}

		public static float RandomRange(float min, float max)
		{
			return UnityEngine.Random.Range(min, max);
		}
	}

	/// <summary>
	/// The game's colours; CC0 to CC7 rank levels from low to high.
	/// </summary>
	public static class ShadowPalette
	{
		public static readonly Color32 White = new Color32(255, 255, 255, 255);
		public static readonly Color32 Green = new Color32(96, 208, 64, 255);
		public static readonly Color32 CC0 = new Color32(200, 200, 200, 255);
		public static readonly Color32 CC1 = new Color32(96, 208, 64, 255);
		public static readonly Color32 CC2 = new Color32(64, 176, 240, 255);
		public static readonly Color32 CC3 = new Color32(160, 96, 240, 255);
		public static readonly Color32 CC4 = new Color32(240, 208, 64, 255);
		public static readonly Color32 CC5 = new Color32(240, 144, 48, 255);
		public static readonly Color32 CC6 = new Color32(240, 64, 64, 255);
		public static readonly Color32 CC7 = new Color32(255, 64, 192, 255);
	}

	public static class TextureScale
	{
		/// <summary>
		/// Resizes the texture in place.
		/// </summary>
		public static void Bilinear(Texture2D tex, int width, int height)
		{
			tex.Resize(width, height);
			tex.Apply();
		}
	}
}
