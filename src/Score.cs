using UnityEngine;
using System.Collections.Generic;
public class Score : MonoBehaviour {
	public static Score Instance;
	public GameObject ScoreUi;
	public UILabel[] TongJi=new UILabel[6];
	public GameObject[] Jiangli = new GameObject[4];
	public GameObject Awarditem;
	public GameObject uigrid;
	public UIScrollBar bg;
	private List<GameObject> itemclone = new List<GameObject>();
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
		DataCenter.Instance.Gold += GameManager.Instance.GoldNumber;
		SoundManager.Instance.uiSoundEnabled = true;
		DataCenter.Instance.KillNumber += GameManager.Instance.KillNumber;
		foreach(GameObject a in itemclone)
		{
			Destroy(a);
		}
		itemclone.Clear();

		SoundManager.Instance.StopBackgroundSound(SoundType.GameOverUI);
		SoundManager.Instance.PlayOpenUISound(true);
		ScoreUi.SetActive(false);
		UIManager.Instance.ShowUI(UIType.Game);
		GameManager.Instance.EndGame();
		GameManager.Instance.StartGame();
	}

	public void AwarditemShow(string spriteName,string content)
	{
		GameObject item = Instantiate(Awarditem)as GameObject;
 		item.transform.parent = uigrid.transform;
		item.transform.localScale = Vector3.one;
		item.transform.FindChild("shuzhi").GetComponent<UILabel>().text = content;
		item.GetComponent<UISprite>().spriteName = spriteName;
 		item.SetActive(true);
		itemclone.Add(item);
		uigrid.GetComponent<UIGrid>().Reposition();
		bg.value = 0.5f;
	}

	public void ProduceAwardProp(int score)
	{
		int awardnumber = 0;
		int[] awardcount = new int[8];
		for(int i=0;i<8;i++)
		{
			awardcount[i] = 0;
		}
		if(score>=PetManager.Instance.GetAwardPropCount(6))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(6);
		}else if(score>=PetManager.Instance.GetAwardPropCount(5))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(5);
		}else if(score>=PetManager.Instance.GetAwardPropCount(4))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(4);
		}else if(score>=PetManager.Instance.GetAwardPropCount(3))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(3);
		}else if(score>=PetManager.Instance.GetAwardPropCount(2))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(2);
		}else if(score>=PetManager.Instance.GetAwardPropCount(1))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(1);
		}else if(score>=PetManager.Instance.GetAwardPropCount(0))
		{
			awardnumber = PetManager.Instance.GetAwardScoreLevel(0);
		}
		for(int j = 0;j<awardnumber;j++)
		{
			int number = Random.Range(0,8);
			if(number==1&&DataCenter.Instance.SelectedPet!=5)
			{
				j--;
			}else
			if(number==2&&DataCenter.Instance.SelectedPet!=6)
			{
				j--;
			}else
			if(number==3)
			{
				j--;
			}else
			if(number==7&&DataCenter.Instance.SelectedPet!=7)
			{
				j--;
			}else
			{
				DataCenter.Instance.AddProp((PropType)number,1);
				awardcount[number]++;
			}
		}
		for(int i=0;i<8;i++)
		{
			if(awardcount[i]!=0)
			AwarditemShow(PropManager.Instance.GetPropIcon((PropType)i),PropManager.Instance.GetPropName((PropType)i)+"X"+awardcount[i]);
		}
	}

	void OnDisable()
	{
		foreach(GameObject a in itemclone)
		{
			Destroy(a);
		}
		itemclone.Clear();
	}
}
