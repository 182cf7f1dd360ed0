/*
 * Scales a full-screen texture once so it fits the screen.
 */
using UnityEngine;

public class FillScreenTexture : MonoBehaviour
{

	Vector3 vec = Vector3.one;
	bool beforeStart = true;

	void Awake ()
	{

	}

	void Start ()
	{
		// OnEnable runs before Start, so the scaling happens only on the first enable and later
		// enables keep that scale.
		beforeStart = false;
	}

	void OnEnable ()
	{
		if (beforeStart) {
			float xratio = Screen.width / UIManager.Instance.ReferenceResolution.x;
			float yratio = Screen.height / UIManager.Instance.ReferenceResolution.y;
			float coefficient = UIManager.Instance.ReferenceResolution.y / Screen.height;
			transform.localScale = transform.localScale * coefficient;
			vec = transform.localScale;
			transform.localScale = transform.localScale * xratio;
			// When fitting to width would overflow the screen height, the stored base scale is
			// fitted to height instead.
			if (UIManager.Instance.ReferenceResolution.y * xratio > Screen.height) {
				transform.localScale = vec * yratio;
			}
		}

	}
}
