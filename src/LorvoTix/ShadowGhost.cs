/*
 * Deactivates its GameObject on Start during play, so the object is seen only while editing.
 */
using UnityEngine;

namespace LorvoTix
{
	public class ShadowGhost : MonoBehaviour
	{
		//--------------------------------------
		// Start
		//--------------------------------------

		protected void Start()
		{
			if (Application.isPlaying) gameObject.SetActive(false);

		}
	}
}
