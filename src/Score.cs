/*
 * Runs the end-of-round score panel and publishes itself through the static Instance in Start.
 * ProduceAwardProp turns a score into random prop rewards, adds them to DataCenter and lists each
 * awarded type once through AwarditemShow. The spawned entries are kept in awardItems and
 * destroyed by ZaiLai or when the object is disabled. FanHui closes the panel and ends the game
 * UI. ZaiLai adds the round's gold and kills to the saved totals and restarts the game.
 */
using UnityEngine;
using System.Collections.Generic;
public class Score : MonoBehaviour {
	public static Score Instance;
	public GameObject ScoreUi;
	public UILabel[] statLabels=new UILabel[6];
	public GameObject[] Jiangli = new GameObject[4];
	public GameObject Awarditem;
	public GameObject uigrid;
	public UIScrollBar awardScrollBar;
	private List<GameObject> awardItems = new List<GameObject>();
	// Use this for initialization
	void Start () {
		Instance = this;
	}
	
	void OnEnable()
	{
	}

    public void FanHui()
    {
		SoundManager.Instance.StopBackgroundSound(SoundType.GameOverUI);
       SoundManager.Instance.PlayOpenUISound(true);
       ScoreUi.SetActive(false);
       UIManager.Instance.gameUI.EndGame();
    }

	public void ZaiLai()
	{
		SoundManager.Instance.uiSoundEnabled = false;
		// Round gold and kills are added to the saved totals only on this path; FanHui closes
		// without adding them.
		DataCenter.Instance.Gold += GameManager.Instance.GoldNumber;
		SoundManager.Instance.uiSoundEnabled = true;
		DataCenter.Instance.KillNumber += GameManager.Instance.KillNumber;
		foreach(GameObject a in awardItems)
		{
			Destroy(a);
		}
		awardItems.Clear();

		SoundManager.Instance.StopBackgroundSound(SoundType.GameOverUI);
		SoundManager.Instance.PlayOpenUISound(true);
		ScoreUi.SetActive(false);
		// The game screen is shown first, then the old round is ended before a new one starts.
		UIManager.Instance.ShowUI(UIType.Game);
		GameManager.Instance.EndGame();
		GameManager.Instance.StartGame();
	}

	/// <summary>
	/// The template needs a child named "shuzhi" that carries a UILabel. The grid is laid out again
	/// after each add, and the scroll bar is set back to 0.5.
	/// </summary>
	public void AwarditemShow(string spriteName,string content)
	{
		GameObject item = Instantiate(Awarditem)as GameObject;
 		item.transform.parent = uigrid.transform;
		item.transform.localScale = Vector3.one;
		item.transform.FindChild("shuzhi").GetComponent<UILabel>().text = content;
		item.GetComponent<UISprite>().spriteName = spriteName;
 		item.SetActive(true);
		awardItems.Add(item);
		uigrid.GetComponent<UIGrid>().Reposition();
		awardScrollBar.value = 0.5f;
	}

	/// <summary>
	/// The tiers are checked from 6 down to 0, and the highest tier whose minimum the score reaches
	/// sets the award count. A score below tier 0's minimum gets none.
	/// </summary>
	public void ProduceAwardProp(int score)
	{
		int awardnumber = 0;
		int[] awardcount = new int[(int)PropType.PropCount];
		for(int i=0;i<(int)PropType.PropCount;i++)
		{
			awardcount[i] = 0;
		}
		if(score>=PetManager.Instance.GetAwardMinScore(6))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(6);
		}else if(score>=PetManager.Instance.GetAwardMinScore(5))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(5);
		}else if(score>=PetManager.Instance.GetAwardMinScore(4))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(4);
		}else if(score>=PetManager.Instance.GetAwardMinScore(3))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(3);
		}else if(score>=PetManager.Instance.GetAwardMinScore(2))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(2);
		}else if(score>=PetManager.Instance.GetAwardMinScore(1))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(1);
		}else if(score>=PetManager.Instance.GetAwardMinScore(0))
		{
			awardnumber = PetManager.Instance.GetAwardItemCount(0);
		}
		for(int j = 0;j<awardnumber;j++)
		{
			// A rejected draw decrements j, so it is drawn again. DoubleGold is never awarded.
			// Life, Magic and Runes are awarded only with pet 5, 6 or 7 carried. The loop ends
			// only if some allowed type exists.
			int number = Random.Range(0,(int)PropType.PropCount);
			if(number==(int)PropType.Life&&DataCenter.Instance.SelectedPet!=5)
			{
				j--;
			}else
			if(number==(int)PropType.Magic&&DataCenter.Instance.SelectedPet!=6)
			{
				j--;
			}else
			if(number==(int)PropType.DoubleGold)
			{
				j--;
			}else
			if(number==(int)PropType.Runes&&DataCenter.Instance.SelectedPet!=7)
			{
				j--;
			}else
			{
				DataCenter.Instance.AddProp((PropType)number,1);
				awardcount[number]++;
			}
		}
		// One entry per awarded type, labelled with the name, "X" and the count, such as NameX2.
		for(int i=0;i<(int)PropType.PropCount;i++)
		{
			if(awardcount[i]!=0)
			AwarditemShow(PropManager.Instance.GetPropIcon((PropType)i),PropManager.Instance.GetPropName((PropType)i)+"X"+awardcount[i]);
		}
	}

	/// <summary>
	/// Clearing here means a reopened panel starts without the last round's award entries.
	/// </summary>
	void OnDisable()
	{
		foreach(GameObject a in awardItems)
		{
			Destroy(a);
		}
		awardItems.Clear();
	}
}
