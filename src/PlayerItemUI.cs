/*
 * One hero slot in the hero list. UpdateUI shows the lock overlay while HeroManager reports the
 * hero locked and sets the slot sprite from config. A tap plays a UI sound and passes PlayerIndex
 * to the main UI's OnSelectPlayer.
 */
using UnityEngine;

public class PlayerItemUI : MonoBehaviour 
{
	public int PlayerIndex;
	public GameObject lockGO;
	public UISprite heroSprite;
	public Transform heroModelPoint;
	GameObject heroModel;
	// Use this for initialization
	void Start () 
	{
	}

	public void Init()
	{
		UpdateUI();
	}
	
	void OnEnable()
	{
		UpdateUI();
	}
	
	public void UpdateUI()
	{
		lockGO.SetActive(!HeroManager.Instance.IsHeroUnlock((HeroType)PlayerIndex));
     	heroSprite.spriteName = HeroManager.Instance.GetHeroConfig(PlayerIndex).SpriteName;
	}

	public void OnSelectPlayer()
	{
		SoundManager.Instance.PlayUISoundIfEnabled(3);
		UIManager.Instance.mainUI.OnSelectPlayer(PlayerIndex);
	}
}
