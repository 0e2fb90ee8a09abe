/*
 * Each LateUpdate projects topLeft and bottomRight through sourceCamera into screen pixels, turns
 * them into a normalized rect, and applies that rect and a matching orthographic size to the
 * attached camera.
 */
using UnityEngine;

/// <summary>
/// Attaching this to a camera will make it apply its viewport to another camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// On a 1000x500 screen, tl (100,400) and br (300,100) give x 0.1, y 0.2, width 0.2 and
			// height 0.6, so fullSize 1 yields orthographicSize 0.6.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float halfSize = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != halfSize) mCam.orthographicSize = halfSize;
		}
	}
}
