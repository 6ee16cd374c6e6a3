using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it render only within the screen rectangle
/// spanned by two 2D objects seen through the source camera.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// World space camera to use. If none is specified, main camera is assumed.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// 2D objects we are going to position the defined viewport around.
	/// </summary>

	public Transform topLeft;
	public Transform bottomRight;

	/// <summary>
	/// Orthographic size of the camera when the viewport covers the full screen height.
	/// </summary>

	public float fullSize = 1f;

	// Local component cache
	Camera mCam;

	void Start ()
	{
		// Cache the camera
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's activity is checked; hiding it turns the viewport camera off.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen points have their origin at the bottom left, so the rect starts at the
				// bottom-right object's y and its height is tl.y minus br.y. Example: tl at (100,
				// 500) and br at (300, 200) on an 800x600 screen give (0.125, 0.333, 0.25, 0.5).
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

				// Scales the orthographic size with the viewport's share of the screen height, so
				// a half-height viewport uses half of fullSize.
				float size = fullSize * rect.height;

				// Assigns only on change, so the camera is not touched every frame while nothing
				// moves.
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
