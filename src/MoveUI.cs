using UnityEngine;

public class MoveUI : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnDrag(Vector2 delta)
	{
		UIManager.Instance.gameUI.OnDrag(delta);
	}
}
