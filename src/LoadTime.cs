using UnityEngine;

public class LoadTime : MonoBehaviour 
{
	private float timee;
	public UISlider uibar;
	public UISprite bar;
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
		timee = Time.time;
		uibar.value = 0;
		bar.spriteName = HeroManager.Instance.GetHeroConfig((int)DataCenter.Instance.SelectedHero).SpriteName;
		uibar.gameObject.SetActive(true);
	}
	void Update () 
	{
		uibar.value = (Time.time-timee)/1f;
		if(Time.time-timee>=1f)
		   uibar.gameObject.SetActive(false);
	}
}
