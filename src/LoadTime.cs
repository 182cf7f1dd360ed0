/*
 * On enable, shows the selected hero's icon and resets the bar. Update then fills it linearly over
 * one second from that moment, so 0.5 s in it reads 0.5, and hides it once the second has passed.
 */
using UnityEngine;

public class LoadTime : MonoBehaviour 
{
	private float startTime;
	public UISlider progressBar;
	public UISprite heroIcon;
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
		startTime = Time.time;
		progressBar.value = 0;
		heroIcon.spriteName = HeroManager.Instance.GetHeroConfig((int)DataCenter.Instance.SelectedHero).SpriteName;
		progressBar.gameObject.SetActive(true);
	}
	void Update () 
	{
		progressBar.value = (Time.time-startTime)/1f;
		if(Time.time-startTime>=1f)
		   progressBar.gameObject.SetActive(false);
	}
}
