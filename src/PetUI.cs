/*
 * Runs the pet screen for the PetTypes.PetCount pets. A stored pet level of -1 means the pet is
 * not owned, and shown levels add one. Start also serves as the refresh: BuyPet and TakePet call
 * it after changing DataCenter, and firstStart limits the jump to the carried pet to the first
 * run. The Pet0 to Pet4 handlers set shownPet and redraw both the info panel and the highlighted
 * slot.
 */
using UnityEngine;

public class PetUI : MonoBehaviour {
	public UISprite[] Lockobj;
	public UISprite[] pet;
	public GameObject[] petobj;
	public GameObject[] petIcon;
	public UILabel BuyPetnName;
	public UILabel ExName;
	public UILabel Exlevel;
	public UILabel Exmaxlevel;
	public UILabel ExEX;
	public UILabel Exmoney;
	public UILabel BuyorUp;
	/// <summary>
	/// The pet whose details are on screen; BuyPet and TakePet act on this pet, not on the carried
	/// one.
	/// </summary>
	private int shownPet;
	private bool firstStart = true;
	// Use this for initialization
	void Start () {
		//根据宠物当前状态显示宠物信息
		//所有以购买宠物显示为解锁状态
		if(firstStart)
		{
			ShowPetEx(DataCenter.Instance.SelectedPet);
			ShowPet(DataCenter.Instance.SelectedPet);
			shownPet = DataCenter.Instance.SelectedPet;
			firstStart = false;
		}
		else
		{
			ShowPetEx(shownPet);
		}

		// Only owned pets are changed here: their lock hides and their icon turns white. Unowned
		// slots keep whatever state they had.
		for(int i  = 0 ; i<(int)PetTypes.PetCount;i++)
		{
			if(DataCenter.Instance.GetPetLevel(i)>=0)
			{
				Lockobj[i].gameObject.SetActive(false);
				petIcon[i].GetComponent<UISprite>().color = Color.white;
			}
		}
		// The carried pet's lock sprite is reused: it gets a new sprite, moves to (-30,30), is
		// sized 30 by 30 and shown on that slot.
		Lockobj[DataCenter.Instance.SelectedPet].spriteName = "111";
		Lockobj[DataCenter.Instance.SelectedPet].transform.localPosition = new Vector3(-30,30,0);
		Lockobj[DataCenter.Instance.SelectedPet].SetDimensions(30,30);
		Lockobj[DataCenter.Instance.SelectedPet].gameObject.SetActive(true);
	}
	//显示第一个宠物的信息
	public void Pet0()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		shownPet = 0;
		ShowPetEx(shownPet);
		ShowPet(shownPet);
	}
	public void Pet1()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		shownPet = 1;
		ShowPetEx(shownPet);
		ShowPet(shownPet);
	}
	public void Pet2()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		shownPet = 2;
		ShowPetEx(shownPet);
		ShowPet(shownPet);
	}
	public void Pet3()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		shownPet = 3;
		ShowPetEx(shownPet);
		ShowPet(shownPet);
	}
	public void Pet4()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		shownPet = 4;
		ShowPetEx(shownPet);
		ShowPet(shownPet);
	}
	//如果宠物已经解锁则升级，如果宠物没解锁就购买
	public void BuyPet()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		//p宠物购买
		if(DataCenter.Instance.GetPetLevel(shownPet) == -1)
		{
			if(PetManager.Instance.GetPetPrice(shownPet) <= DataCenter.Instance.Gold)
			{
				DataCenter.Instance.Gold = DataCenter.Instance.Gold - PetManager.Instance.GetPetPrice(shownPet);
				DataCenter.Instance.BuyPet((PetTypes)shownPet);
				Start();
			}else
			{
				Main.Instance.ShowTips("金钱不足！", "知道了", Color.yellow);
			}
		}
		//宠物升级
		else
		{
			int upgradeCost = PetManager.Instance.GetUpgradeCost(DataCenter.Instance.GetPetLevel(shownPet));
			// A negative upgrade cost marks a pet already at its top level.
			if(upgradeCost<0)
			{
				Main.Instance.ShowTips("宠物已经最高级！", "知道了", Color.yellow);
			}
			else if(upgradeCost <= DataCenter.Instance.Gold)
			{
				DataCenter.Instance.Gold = DataCenter.Instance.Gold - PetManager.Instance.GetUpgradeCost(DataCenter.Instance.GetPetLevel(shownPet));
				DataCenter.Instance.UpgradePet((PetTypes)shownPet);
				Start();
			}else
			{
				Main.Instance.ShowTips("金钱不足！", "知道了", Color.yellow);
			}
		}
	}
	//携带宠物，如果宠物已经购买则允许携带
	public void TakePet()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		// Only owned pets can be carried; Start then moves the marker to the new SelectedPet.
		if(DataCenter.Instance.GetPetLevel(shownPet) >= 0)
		{
			DataCenter.Instance.SelectedPet = shownPet;
			Start();
		}else{
			Main.Instance.ShowTips("请先购买！", "知道了", Color.yellow);
		}
	}

	/// <summary>
	/// A stored level of 0 shows as level 1. When PetCanUpgrade is false, the money line shows the
	/// max-level message whether or not the pet is owned.
	/// </summary>
	private void ShowPetEx(int i)
	{
		ExName.text = PetManager.Instance.GetPetName(i);
		if(DataCenter.Instance.GetPetLevel(i) == -1)
		{
			Exlevel.text = "未解锁";
			Exmaxlevel.text = "最高等级：未知";
		}
		else
		{
			Exlevel.text = "当前等级："+(DataCenter.Instance.GetPetLevel(i)+1);
			Exmaxlevel.text = "最高等级："+PetManager.Instance.GetPetMaxLevel();
		}
		ExEX.text = PetManager.Instance.GetPetExplain(i);
		if(DataCenter.Instance.PetCanUpgrade((PetTypes)i))
		{
			if(DataCenter.Instance.GetPetLevel(i) == -1)
			{
				Exmoney.text = "[购买需要"+PetManager.Instance.GetPetPrice(i)+"金币]";
				BuyorUp.text = "购买";
			}
			else
			{
				Exmoney.text = "[升级需要"+PetManager.Instance.GetUpgradeCost(DataCenter.Instance.GetPetLevel(i))+"金币]";
				BuyorUp.text = "升级";
			}
		}else{
			BuyorUp.text = "升级";
			Exmoney.text = "该宠物已达最高等级";
		}
	}

	/// <summary>
	/// All slots are reset to sprite "2" at scale 1 before the chosen one gets sprite "3" at 1.3x,
	/// so exactly one slot stands out. peti must be below PetCount.
	/// </summary>
	private void ShowPet(int peti)
	{
		for(int i = 0;i<(int)PetTypes.PetCount;i++)
		{
			pet[i].spriteName = "2";
			petobj[i].transform.localScale = Vector3.one;
		}
		pet[peti].spriteName = "3";
		petobj[peti].transform.localScale = Vector3.one*1.3f;
	}

}
