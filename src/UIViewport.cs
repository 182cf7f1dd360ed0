/*
 * Each frame after other updates, projects two world-space corner markers through a source camera
 * to screen space and fits this camera's viewport rect to the box between them, scaling
 * orthographic size by that box's height fraction. Start must run first to cache the camera and
 * default the source to the main camera.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera allows it to adjust its properties
/// such as rect and orthographicSize, in order to have it cover only part
/// of the screen. This can be used, for example, to create a camera that
/// renders its view onto a texture, or to create a mini-map in a corner.
/// This camera will simply adjust itself to be within the specified
/// rectangle, and won't actually handle the rendering into a texture.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects start at the bottom-left in 0-1 units, so br.y is the bottom edge.
			// For corners at (100,400) and (300,200) on an 800x600 screen, this gives x 0.125, y
			// 0.333, width 0.25, height 0.333; with fullSize 1, size is 0.333.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			// Assigns only when the value differs.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
