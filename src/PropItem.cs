/*
 * Holds one prop slot's type, check mark and background; a tap plays a UI sound and hands this
 * item to the prop screen's OnSelectItem.
 */
using UnityEngine;

public class PropItem : MonoBehaviour 
{
	public PropType type;
	public GameObject ok;
	public UISprite bg;
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
	}
	public void OnItemSelect()
	{
		SoundManager.Instance.PlayUISoundIfEnabled(3);
		UIManager.Instance.propUI.OnSelectItem(this);
	}
}
