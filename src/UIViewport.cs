using UnityEngine;

/// <summary>
/// Simple script that adjusts the camera's viewport rect based on where the two specified points are located.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera that will be replicated into this one with an attached viewport rect.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Top-left point that will be used to calculate the camera's viewport rect.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Bottom-right point that will be used to calculate the camera's viewport rect.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// The full size of the viewport, as maintained by the source camera.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		mCam = GetComponent<Camera>();

		// Auto-assign the source camera
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Automatically reposition the camera's viewport rect on LateUpdate, after the target positions have been animated.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's active state decides whether the camera is shown.
			if (topLeft.gameObject.activeInHierarchy)
			{
				var leftTop = sourceCamera.WorldToScreenPoint(topLeft.position);
				var rightBottom = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Screen coordinates start at the bottom-left, so y comes from the bottom-right
				// point. Example: on a 1000x1000 screen, leftTop (100,900) and rightBottom
				// (500,300) give the rect (0.1, 0.3, 0.4, 0.6).
				var vp = new Rect(
					leftTop.x / Screen.width,
					rightBottom.y / Screen.height,
					(rightBottom.x - leftTop.x) / Screen.width,
					(leftTop.y - rightBottom.y) / Screen.height);

				// The orthographic size is half the view height, so scaling it by the rect height
				// keeps world units per pixel matching fullSize.
				var size = fullSize * vp.height;

				if (vp != mCam.rect) mCam.rect = vp;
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
