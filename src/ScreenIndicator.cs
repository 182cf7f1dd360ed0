/*
 * Shows a UI arrow at the screen edge toward this object while the object is outside the camera
 * view. Each frame it checks the viewport position. When off-screen, it creates the UI clone once
 * and pins it to the edge; when on-screen or on destroy, it removes the clone.
 */
using UnityEngine;

public class ScreenIndicator : MonoBehaviour
{
	private const float UpdateIndicatorSpan = 0.1f ;
	public string IndicatorUIName;
	private GameObject uiObject;
	private float time;
	void Start ()
	{
		time = UpdateIndicatorSpan;
	}
	
	void UpdateIndicator()
	{
		Vector3 v = Scene.CurrentScene.sceneCamera.WorldToViewportPoint(transform.position);
		if (v.z < 0)
		{
			// Behind the camera the projection is mirrored, so negating it puts the point
			// off-screen on the side where it actually lies.
			v *= -1;
		}
		
		if (v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1)
		{
			if (uiObject == null)
			{
				uiObject = Instantiate(UIManager.Instance.gameUI.ScreenIndicator.gameObject) as GameObject;
				uiObject.GetComponent<UISprite>().spriteName = IndicatorUIName;
				uiObject.SetActive(true);
				uiObject.transform.parent = UIManager.Instance.gameUI.transform;
				uiObject.transform.localScale = Vector3.one;
			}
			uiObject.transform.position = CalculateEdgeScreenWorldPosition(v);
			Vector3 v2 = uiObject.transform.localPosition;
			v2.z = 0;
			// Local z is zeroed so the arrow sits flat on the UI plane.
			uiObject.transform.localPosition = v2;
		}
		else
		{
			if (uiObject != null)
			{
				Destroy(uiObject);
			}
		}

	}
	
	void Update ()
	{
		UpdateIndicator();
		time = 0;
	}
	
	void OnDestroy()
	{
		Destroy(uiObject);
	}

	Vector3 CalculateEdgeScreenWorldPosition(Vector3 viewportPos)
	{
		Vector2 center = new Vector2(0.5f, 0.5f);
		Vector3 v =  viewportPos - new Vector3(center.x, center.y, 0);
		Vector2 dir = v;
		dir.Normalize();
		Vector2 pos;
		float offset = 0.04f;
		// The larger offset component chooses a side edge or the top/bottom edge; edge is 1 for
		// right or top and 0 for left or bottom.
		bool onSideEdge = Mathf.Abs(v.x) > Mathf.Abs(v.y);
		bool onTopOrBottomEdge;
		float edge;
		if (v.y > 0)
		{
			if (v.x > 0)
			{
				if (onSideEdge)
				{
					onTopOrBottomEdge = false;
					edge = 1;
				}
				else
				{
					onTopOrBottomEdge = true;
					edge = 1;
				}
			}
			else
			{
				if (onSideEdge)
				{
					onTopOrBottomEdge = false;
					edge = 0;
				}
				else
				{
					onTopOrBottomEdge = true;
					edge = 1;
				}
			}
		}
		else
		{
			if (v.x > 0)
			{
				if (onSideEdge)
				{
					onTopOrBottomEdge = false;
					edge = 1;
				}
				else
				{
					onTopOrBottomEdge = true;
					edge = 0;
				}
			}
			else
			{
				if (onSideEdge)
				{
					onTopOrBottomEdge = false;
					edge = 0;
				}
				else
				{
					onTopOrBottomEdge = true;
					edge = 0;
				}
			}
		}
		
		float k ;
		if (onTopOrBottomEdge)
		{
			// k is the distance along dir from the centre to the chosen edge. For viewport (0.5,
			// -1), dir is (0,-1) and k is 0.5; minus 0.04 this gives (0.5, 0.04).
			k = (edge - 0.5f) / dir.y;
		}
		else
		{
			k = (edge - 0.5f) / dir.x;
		}
		
		// Pulls the point slightly inside the edge so the arrow stays visible.
		k -= offset;
		pos = center + k * dir;
		return UIManager.Instance.UICamera.ViewportToWorldPoint(new Vector3(pos.x, pos.y, 0));
	}
}
