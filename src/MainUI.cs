/*
 * Drives the hero selection screen. Start builds one PlayerItemUI per hero config, selects the
 * saved hero and scrolls the list to it. OnSelectPlayer, AffirmUpgradeHero and BuyHero call
 * UpdateUI after a change, and so does OnEnable after the first start. UpdateUI rebuilds the star
 * row, labels, parts bar and button states, refreshes every list item and respawns the 3D preview
 * model. A coroutine then plays that model's show animation. currentSelect holds the hero on
 * display. Unlock and level data come from HeroManager, and kill counts come from DataCenter.
 */
using UnityEngine;
using System.Collections;

public class MainUI : MonoBehaviour 
{
	/// <summary>
	/// -1 matches no non-negative hero index, so the first OnSelectPlayer call from Start is not
	/// skipped by the same-index check.
	/// </summary>
	private int currentSelect = -1;
	public UILabel currentHeroLabel;
	public UILabel selectHeroLabel;
	public UILabel selectHeroSkillLabel;
	public UILabel selectHeroDescLabel;
	public UILabel selectHeroBuyPriceLabel;
	public UILabel selectHeroStarLb;
	public UILabel selectHeroUpgradePartLabel;
	public GameObject heroListViewRoot;
	public GameObject HeroItemTemplate;
	public GameObject buyHeroButton;
	public GameObject star;
	public GameObject starView;
	public GameObject Upgrade;
	public GameObject Upgraded;
    /// <summary>
    /// Holds the star clones from the last UpdateUI so the next refresh can destroy them; UpdateUI
    /// needs heroConfig.Star to be at most five.
    /// </summary>
    GameObject[] stars = new GameObject[5];

	public Transform HeroModelPoint;
	private PlayerItemUI[] allPlayerItems;
	public UISlider ProgressBar;
	/// <summary>
	/// Unity calls OnEnable before Start, so on the first enable the list and currentSelect are not
	/// ready yet; this flag holds UpdateUI back until Start has run.
	/// </summary>
	private bool started = false;
	public bool soundbool = false;
	public UIPanel HeroScrollViewPanel;
	
	// Use this for initialization
	void Start () 
	{
		CreateHeroListView();
		OnSelectPlayer((int)DataCenter.Instance.SelectedHero);
		InitHeroScrollView();
		started = true;
	}

	public void StartGame()
	{
		UIManager.Instance.ShowUI(UIType.SelectLevel);
	}
	
	public void ReturnToStartUI()
	{
		UIManager.Instance.ShowUI(UIType.StartUI);
	}

	void OnEnable()
	{
		if(started)
		{
		SoundManager.Instance.audioobj.SetActive(true);
		UpdateUI();
		RenderSettings.ambientLight = new Color( 0.2f, 0.2f, 0.2f);
		RenderSettings.fogColor = new Color( 0.501960814f, 0.501960814f, 0.501960814f);

		}
		// The first enable only sets soundbool to true; from the second enable on, the main UI
		// music is started.
		if(soundbool)
		{
			SoundManager.Instance.PlayMainUIMusic();
		}else
		{
			soundbool = true;
		}
	}

	void unlockAllHero(){
		HeroManager.Instance.AddHeroLevel(HeroType.Hero4);
		HeroManager.Instance.AddHeroLevel(HeroType.Hero5);
		HeroManager.Instance.AddHeroLevel(HeroType.Hero6);
		HeroManager.Instance.AddHeroLevel(HeroType.Hero7);
		UpdateUI ();
	}

	/// <summary>
	/// PlayerIndex is set before Init so each clone reads its own hero. Every clone starts at the
	/// grid root's origin, and Reposition then lays them out.
	/// </summary>
	void CreateHeroListView()
	{
		int len = HeroManager.Instance.AllHeroConfigs.Length;
		allPlayerItems = new PlayerItemUI[len];
		for(int i=0;i<len;i++)
		{
			GameObject p = Instantiate(HeroItemTemplate) as GameObject;
			p.SetActive(true);
			p.transform.parent = heroListViewRoot.transform;
			p.transform.localScale = Vector3.one;
			p.transform.localPosition = Vector3.zero;
			PlayerItemUI playerItem = p.GetComponent<PlayerItemUI>();
			playerItem.PlayerIndex = i;
			playerItem.Init();
			allPlayerItems[i] = playerItem;
		}
		heroListViewRoot.GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// A locked hero still becomes currentSelect and is shown with its buy button.
	/// DataCenter.SelectedHero changes only for unlocked heroes, so the saved choice stays on an
	/// unlocked one.
	/// </summary>
	public void OnSelectPlayer(int index)
	{
		if(currentSelect ==index)
		   return;
		currentSelect = index;
		if(HeroManager.Instance.IsHeroUnlock((HeroType)currentSelect))
		{
			DataCenter.Instance.SelectedHero = (HeroType)currentSelect;
		}
		UpdateUI();
	}
	
	GameObject currentHeroModel;
	/// <summary>
	/// Player and any SkillBase are disabled so the preview copy does not run them. It is moved to
	/// the UI layer under HeroModelPoint, and rs[0] requires the prefab to have at least one
	/// Renderer.
	/// </summary>
	void CreateHeroModel()
	{
	    Destroy(currentHeroModel);
		currentHeroModel = Instantiate(ResourcesManager.Instance.AllPlayers[currentSelect]) as GameObject;
		currentHeroModel.GetComponent<Player>().enabled = false;
		SkillBase sk = currentHeroModel.GetComponent<SkillBase>();
		if(sk!=null){
			sk.enabled = false;
		}
		currentHeroModel.transform.parent = HeroModelPoint.transform;
		currentHeroModel.transform.localScale = Vector3.one;
		currentHeroModel.transform.localPosition = Vector3.zero;
		currentHeroModel.transform.localRotation = Quaternion.identity;
		Utility.SetGameObjectLayer(currentHeroModel,LayerManager.UILayer);
		Renderer[] rs = currentHeroModel.GetComponentsInChildren<Renderer>();
		rs[0].useLightProbes= false;
		ShowHero();
	}
	
	void ShowHero()
	{
		// Stopping by name first cancels a show sequence still running for the previous model, so
		// only one coroutine drives the current one.
		StopCoroutine("_ShowHero");
		StartCoroutine("_ShowHero");
	}
	
	/// <summary>
	/// For hero 2 this plays "Show2" and then "ShowIdle2". After one frame, the state info
	/// describes the new state, and polling ends once layer 0 is 99% through.
	/// </summary>
	private IEnumerator _ShowHero()
	{
		Animator anim = currentHeroModel.GetComponent<Animator>();
		anim.Play("Show"+currentSelect);
		anim.SetLayerWeight(1,0.0f);
		yield return null;
		while(anim.GetCurrentAnimatorStateInfo(0).normalizedTime <0.99f)
		{
			yield return null;
		}
		anim.Play("ShowIdle"+currentSelect);
	}

	HeroConfig heroConfig;
	void UpdateUI()
	{
		// DestroyImmediate removes the old stars in this frame, so the Reposition below lays out
		// only the new clones; Star = 3 fills stars[0..2].
		for(int j =0;j<5;j++)
 		{
 			if(stars[j] != null)
 			{
 				DestroyImmediate(stars[j]);
 			}
 		}
		heroConfig = HeroManager.Instance.GetHeroConfig(currentSelect);
		string hName = HeroManager.Instance.GetHeroName((HeroType)currentSelect);
		currentHeroLabel.text = hName;
		selectHeroLabel.text = hName;
		selectHeroSkillLabel.text = "特殊技[" + heroConfig.skillName + "]";
		selectHeroStarLb.text = heroConfig.Star.ToString();
		for(int i =0;i<heroConfig.Star;i++)
 		{
 			GameObject starNew = Instantiate(star)as GameObject;
 			starNew.transform.parent = starView.transform;
			starNew.transform.localScale = new Vector3(1,1,1);

 			stars[i] = starNew;
 			starNew.SetActive(true);
 		}
		starView.GetComponent<UIGrid>().Reposition();

		selectHeroDescLabel.text = heroConfig.HeroDesc;
		selectHeroBuyPriceLabel.text = "解锁需要杀敌数:"+heroConfig.UnlockKillNumber;
		selectHeroUpgradePartLabel.text = HeroManager.Instance.GetHeroAdvanceParts(currentSelect)+"/"+HeroManager.AdvanceNeedParts;

		// The float cast avoids integer division: 3 parts of 10 gives 0.3 rather than 0.
		ProgressBar.value = (float)HeroManager.Instance.GetHeroAdvanceParts(currentSelect) /HeroManager.AdvanceNeedParts;
		buyHeroButton.SetActive(!HeroManager.Instance.IsHeroUnlock((HeroType)currentSelect));
		// Any hero level above zero counts as already advanced, so Upgraded is shown in place of
		// the Upgrade button.
		if(HeroManager.Instance.GetHeroLevel((HeroType)currentSelect) >0)
		{
			Upgrade.SetActive(false);
			Upgraded.SetActive(true);
		}
		else
		{
			Upgrade.SetActive(true);
			Upgraded.SetActive(false);
		}

		foreach(PlayerItemUI itemUI in allPlayerItems)
		{
			itemUI.UpdateUI();
		}
		CreateHeroModel();
	}

	/// <summary>
	/// Parts must equal AdvanceNeedParts exactly. The confirm dialog gets this object and the name
	/// AffirmUpgradeHero, which is the confirm step below.
	/// </summary>
	public void UpgradeHero()      //按钮  升级英雄
	{
		SoundManager.Instance.PlayOpenUISound(true);
		if(HeroManager.Instance.GetHeroAdvanceParts(currentSelect) == HeroManager.AdvanceNeedParts)
		{
			Main.Instance.ShowTips(this.gameObject,"英雄进阶需要消耗"+HeroManager.Instance.GetHeroUpKillNumber(currentSelect)+"杀敌数","确定","取消","AffirmUpgradeHero", Color.yellow, new Vector3(150, 0, 0));
		}
		else
		{
			Main.Instance.ShowTips(null,"进阶碎片不足！","知道了",string.Empty,string.Empty, Color.yellow, new Vector3(150, 0, 0));
		}
	}

	void AffirmUpgradeHero()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		// The kill count is checked again at confirm time, and the cost is taken before
		// AddHeroLevel raises the level.
		if(HeroManager.Instance.GetHeroUpKillNumber(currentSelect) >DataCenter.Instance.KillNumber)
		{
			Main.Instance.ShowTips(null,"杀敌数不足！","知道了",string.Empty,string.Empty, Color.yellow, new Vector3(150, 0, 0));
		}
		else
		{
			DataCenter.Instance.KillNumber = DataCenter.Instance.KillNumber - HeroManager.Instance.GetHeroUpKillNumber(currentSelect);
			HeroManager.Instance.AddHeroLevel((HeroType)currentSelect);
			UpdateUI();
		}
	}

	
	/// <summary>
	/// BuyHero does nothing for a hero that is already unlocked. Its price comes from heroConfig,
	/// which the last UpdateUI cached for currentSelect. A kill count equal to the price is enough,
	/// and the unlock itself is the same AddHeroLevel call that upgrades use.
	/// </summary>
	public void BuyHero()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		if(!HeroManager.Instance.IsHeroUnlock((HeroType)currentSelect))
		{
			if(heroConfig.UnlockKillNumber <=DataCenter.Instance.KillNumber)
			{
				DataCenter.Instance.KillNumber-= heroConfig.UnlockKillNumber;
				HeroManager.Instance.AddHeroLevel((HeroType)currentSelect);
				UpdateUI();
			}
			else
			{
				Main.Instance.ShowTips(null, "杀敌数不够！", "知道了", string.Empty, string.Empty, Color.yellow, new Vector3(150, 0, 0));
			}
		}
	}

	/// <summary>
	/// curLineHero = curHero/4 and offsetNumber = (curLineHero-1)*4 + curHero%4 + 1. Hero 6 gives
	/// 0*4+3 = 3, so the panel shifts left three item widths. Hero 0 gives -3, so it shifts right
	/// three item widths. The clip offset moves by the opposite amount to keep the visible window
	/// over the shifted content.
	/// </summary>
	void InitHeroScrollView()
	{
		float itemWidth = allPlayerItems[0].GetComponent<BoxCollider>().size.x;
		int curHero = (int)DataCenter.Instance.SelectedHero;
		int curLineHero = curHero/4;
		int offsetNumber = (curLineHero-1)*4+(curHero%4+1);
		float hSoffset = offsetNumber*itemWidth;
		HeroScrollViewPanel.transform.localPosition += new Vector3(-hSoffset,0,0);
		HeroScrollViewPanel.clipOffset += new Vector2(hSoffset,0);
		HeroScrollViewPanel.gameObject.GetComponent<UIScrollView>().UpdateScrollbars(false);
	}
}
