/*
 * Drives the battle display. A drag joystick feeds movement to GameManager every frame, and Update
 * refills magic and drains the skill cooldown fill. Buttons fire, use the carried prop or release
 * the skill. A chain of tutorial hints, starting from DataCenter.LeaderID, freezes time until the
 * matching control is used. When the match ends, through the pause menu or after the revive and
 * coin dialogs, the score is kills plus twice the gold; the best score is saved, rewards are
 * rolled and harder difficulties may unlock.
 */
using UnityEngine;
using System.Collections;

public class GameUI : MonoBehaviour
{
	public GameObject MoveIndicator;
	public GameObject MoveCenter;
	public GameObject[] Hearts;
	public GameObject[] Heartsbg;
	public GameObject PauseUI;
	public UISprite SceneFadeOut;
	public float FadeOutTime;
	public GameObject ReviveDlg;
	public UILabel killNumber;
	public UILabel goldNumber;
	public GameObject[] Runes;
	public GameObject petTimeBar;
	public UIBarAim AmmoSurplus;
	public UISprite PropTakeIcon;
	public UILabel PropTakeCount;
	public UILabel PropGold;
	public GameObject PropGoldobj;
	public GameObject bosstips;
	private Vector2 moveCenterScreenPosition;
	public float Gametimer;
	int carriedPropCount;
	float skilltimer;
	float skillTime;
	public UISprite skillCD;
	public UISprite ScreenIndicator;
	public GameObject[] hints;
	public GameObject endGameBuyUI;
	int selectedLevel;

	void Start ()
	{
		 // Screen position of the joystick centre, taken once; drag offsets are measured from it.
		 moveCenterScreenPosition = (Vector2)UIManager.Instance.UICamera.WorldToScreenPoint (MoveCenter.transform.position);
		StartCoroutine (ShowHint (DataCenter.Instance.LeaderID));
	}

	public bool skillReady { get; set; }


	void OnEnable ()

	{

		selectedLevel = DataCenter.Instance.Selectedlevel;
		//场景Title
		TweenPosition.Begin (UIManager.Instance.selectLevelUI.leftCurtain, 0.5f, new Vector3 (-1000, 0, 0));
		TweenPosition.Begin (UIManager.Instance.selectLevelUI.rightCurtain, 0.5f, new Vector3 (1000, 0, 0));

        
		StartCoroutine (HideLoadingPanels ());
        
        // The hero's MagicRebirth level sets magic regeneration in Update; a value of 0 turns
        // it off.
        magicRebirthLevel = DataCenter.Instance.GetData().HeroSkillsLevel[(int)DataCenter.Instance.SelectedHero][(int)SkillType.MagicRebirth];
        maxMagic = GameManager.Instance.maxMagic;
		Gametimer = Time.time;
		skilltimer = Time.time;
		skillReady = true;

		skillCD.fillAmount = 0;

		skillTime = HeroManager.Instance.GetHeroConfig ((int)DataCenter.Instance.SelectedHero).SkillCD;

		if (DataCenter.Instance.GetUsedProp () == PropType.PropNone) {
			PropTakeCount.transform.gameObject.SetActive (false);
			PropTakeIcon.spriteName = "GameUI12";
		} else {
			PropTakeCount.transform.gameObject.SetActive (true);
			int maxTake = PropManager.Instance.GetPropMaxTake (DataCenter.Instance.GetUsedProp ());
			int ownedCount = DataCenter.Instance.GetPropNumber (DataCenter.Instance.GetUsedProp ());
			// The carried count is the smaller of the prop's take limit and the owned amount: a
			// limit of 3 with 5 owned gives 3.
			if (maxTake >= ownedCount) {
				carriedPropCount = ownedCount;
			} else {
				carriedPropCount = maxTake;
			}
			PropTakeCount.text = carriedPropCount.ToString ();
			PropTakeIcon.spriteName = PropManager.Instance.GetPropIcon (DataCenter.Instance.GetUsedProp ());
		}
		//根据英雄设置初始血量
		for (int i = 0; i < HeroManager.Instance.GetHeroConfig ((int)DataCenter.Instance.SelectedHero).MaxLife [HeroManager.Instance.GetHeroLevel (DataCenter.Instance.SelectedHero)]; i++) {
			Heartsbg [i].SetActive (true);
		}
		// Hides the remaining backgrounds up to four, so Heartsbg needs at least four entries.
		for (int i = HeroManager.Instance.GetHeroConfig ((int)DataCenter.Instance.SelectedHero).MaxLife [HeroManager.Instance.GetHeroLevel (DataCenter.Instance.SelectedHero)]; i < 4; i++) {
			Heartsbg [i].SetActive (false);
		}
	}

	IEnumerator HideLoadingPanels ()
	{
		yield return new WaitForSeconds (0.5f);
		UIManager.Instance.selectLevelUI.loadingBar.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		UIManager.Instance.selectLevelUI.loadingPanel.SetActive (false);

	}

	IEnumerator ShowHint (int ID)
	{
		yield return new WaitForSeconds (2f);
        
		// Shows hint ID only while it is below 4; hint 2 also grants one Faker prop and adds it to
		// the carried count.
		if (ID < 4) {
			if (ID == 2) {
				DataCenter.Instance.AddProp (PropType.Faker, 1);
				carriedPropCount++;
				PropTakeCount.text = carriedPropCount.ToString ();
			}
			hints [ID].SetActive (true);
			// With time frozen, the WaitForSeconds below does not finish until CloseHint
			// restores the time scale, which happens when the player uses the hinted control.
			Time.timeScale = 0;
			yield return new WaitForSeconds (2f);
			DataCenter.Instance.LeaderID++;
			hints [ID].SetActive (false);
		}

		// Moves on to the next hint index after every pass.
		StartCoroutine (ShowHint (++ID));
	}

	IEnumerator CloseHint (int ID)
	{
		// Does nothing unless that hint is showing. Hint 0 closes on move, 1 on fire, 2 on prop
		// use and 3 on skill use.
		if (hints [ID].activeSelf) {
			Time.timeScale = 1;
			yield return new WaitForSeconds (0.5f);
			hints [ID].SetActive (false);
		}

	}



	void OnDisable ()
	{
		UIManager.Instance.gameUI.AmmoSurplus.gameObject.SetActive (false);

		SoundManager.Instance.StopGameSound ();
		Debug.Log ("停止背景音");
	}


	public void UpdateHeart ()
	{
		int currentLife = GameManager.Instance.CurrentPlayer.Life;
		// Shows one heart per remaining life from the start of the array: Life 2 with four hearts
		// turns on the first two.
		for (int i = 0; i < Hearts.Length; i++) {
			Hearts [i].SetActive (currentLife > 0);
			currentLife--;
		}
	}

	void BeginFire ()
	{
		GameManager.Instance.CurrentPlayer.BeginFire ();
		StartCoroutine (CloseHint (1));
	}

	void EndFire ()
	{
		GameManager.Instance.CurrentPlayer.EndFire ();
	}


	bool movePressed;
	Vector2 lastPressePosition;

	void PressMove ()
	{
		StartCoroutine (CloseHint (0));
		movePressed = true;
		lastPressePosition = UICamera.lastTouchPosition;
		UpdateMoveIndicator ();
	}

	void ReleaseMove ()
	{
		movePressed = false;
		GameManager.Instance.StopMove ();
		MoveIndicator.transform.localPosition = Vector3.zero;
	}

	int magicRebirthLevel;
	float maxMagic;
	public UISlider Mpbar;

	void Update ()
	{
		if (movePressed) {
			GameManager.Instance.Move (MoveDirection);
		}
		if (magicRebirthLevel != 0) {
			// Regeneration ticks about once a second and adds magicRebirthLevel/180 of maxMagic while
			// magic is below the maximum: level 3 with a maximum of 180 adds 3 per tick.
			if (Time.time - Gametimer > 1f) {
				Gametimer = Time.time; 
				if (GameManager.Instance.Magic < maxMagic) {
					GameManager.Instance.Magic += ((float)magicRebirthLevel / 180 * maxMagic);

				}
			}
		}
		if (!skillReady) {
			// The fill runs from 1 down to 0 over skillTime: with a 10 second cooldown, 4 seconds
			// in it reads 0.6.
			skillCD.fillAmount = 1f - (Time.time - skilltimer) / skillTime;
		}
		if (Time.time - skilltimer >= skillTime) {
			skillReady = true;
			skillCD.fillAmount = 0;
		}
	}

	public void OnDrag (Vector2 delta)
	{
		lastPressePosition += delta;
		UpdateMoveIndicator ();
	}

	Vector3 MoveDirection = Vector3.zero;

	void UpdateMoveIndicator ()
	{
		Vector2 v2 = lastPressePosition - moveCenterScreenPosition;
		// Converts the offset to reference-resolution units, so the 85-unit knob limit looks the
		// same on any screen height.
		v2 *= UIManager.Instance.ReferenceResolution.y / Screen.height;
		Vector2 positon = v2;
		v2.Normalize ();
		// Only the knob position is clamped; MoveDirection uses the unit vector, so speed does not
		// depend on how far the knob is dragged.
		if (positon.sqrMagnitude > 85 * 85) {
			positon = v2 * 85;
		}
		MoveIndicator.transform.localPosition = new Vector3 (positon.x, positon.y, 0);
		MoveDirection.x = v2.x;
		// Screen y maps to world z, giving movement on the ground plane.
		MoveDirection.z = v2.y;
	}

	public void OnPause ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		Time.timeScale = 0;
		PauseUI.SetActive (true);
	}

	public void ShowPlayerScore ()
	{
		Score.Instance.ScoreUi.SetActive (true);
		SoundManager.Instance.PlaySound (SoundType.GameOverUI,false);
		int KillValue = GameManager.Instance.KillNumber;
		int Goldvalue = GameManager.Instance.GoldNumber;
		// Gold counts double: 30 kills and 50 gold score 130.
		int totalScore = KillValue + Goldvalue * 2;
		int highScore = DataCenter.Instance.GetHighScore (selectedLevel);
		Score.Instance.statLabels [0].text = KillValue.ToString ();
		Score.Instance.statLabels [1].text = KillValue.ToString ();

		Score.Instance.statLabels [2].text = Goldvalue.ToString ();
		Score.Instance.statLabels [3].text = (Goldvalue * 2).ToString ();
		Score.Instance.statLabels [4].text = totalScore.ToString ();
		Score.Instance.statLabels [5].text = (Score.Instance.statLabels [5].text = (totalScore < highScore ? highScore : totalScore).ToString ());
		highScore = totalScore < highScore ? highScore : totalScore;
		DataCenter.Instance.SetHighScore (selectedLevel, highScore);

		int selecthero = (int)DataCenter.Instance.SelectedHero;
		if (HeroManager.Instance.GetHeroLevel ((HeroType)selecthero) >= 0) {
			// Tiers are tried from 4 down. The first tier whose score threshold is met and whose
			// probability roll succeeds grants the reward, and a failed roll falls through to
			// lower tiers.
			for (int i = 4; i >= 0; i--) {
				if (totalScore >= HeroManager.Instance.GetHeroUpdateProb (i, 0)) {
					if (Utility.Probability (HeroManager.Instance.GetHeroUpdateProb (i, 1))) {
						// Below 10 advance parts the hero gets a part; otherwise 1000 gold is
						// given instead.
						if (HeroManager.Instance.GetHeroAdvanceParts (selecthero) < HeroManager.AdvanceNeedParts) {
							HeroManager.Instance.AddHeroAdvancePart ();
							Score.Instance.AwarditemShow (HeroManager.Instance.GetUpdateString (0), HeroManager.Instance.GetUpdateString (1));
						} else {
							DataCenter.Instance.Gold += 1000;
							Score.Instance.AwarditemShow ("10", "金币x1000");
							Main.Instance.ShowTips (2, "由于该英雄已进阶或进阶碎片满足需求，所以转换成金币", Color.yellow);
						}
						break;
					}
				}
			}
		}
		Score.Instance.ProduceAwardProp (totalScore);
		//判断地图难度是否变化
		if (totalScore >= LevelManager.Instance.GetLevelConfig ((LevelType)selectedLevel).StarScore1 && DataCenter.Instance.GetMapDifficulty ((LevelType)selectedLevel) == UIManager.Instance.selectLevelUI.difficulty) {
			DataCenter.Instance.RaiseMapDifficulty ((LevelType)selectedLevel);
			Main.Instance.ShowTips ("恭喜您解锁本地图的困难难度！", "知道了", Color.yellow);
		}
		if (totalScore >= LevelManager.Instance.GetLevelConfig ((LevelType)selectedLevel).StarScore2 && DataCenter.Instance.GetMapDifficulty ((LevelType)selectedLevel) == UIManager.Instance.selectLevelUI.difficulty) {
			DataCenter.Instance.RaiseMapDifficulty ((LevelType)selectedLevel);
			Main.Instance.ShowTips ("恭喜您解锁本地图的噩梦难度！", "知道了", Color.yellow);
		}
	}

	public void EndGame ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		Time.timeScale = 0;
		PauseUI.SetActive (false);
		petTimeBar.SetActive (false);
		int KillValue = GameManager.Instance.KillNumber;
		int Goldvalue = GameManager.Instance.GoldNumber;
		int totalScore = KillValue + Goldvalue * 2;
		int highScore = DataCenter.Instance.GetHighScore (selectedLevel);
		highScore = totalScore < highScore ? highScore : totalScore;
		DataCenter.Instance.SetHighScore (selectedLevel, highScore);


		SoundManager.Instance.uiSoundEnabled = false;
		DataCenter.Instance.Gold += Goldvalue;
		SoundManager.Instance.uiSoundEnabled = true;
		DataCenter.Instance.KillNumber += KillValue;

		StartCoroutine ("FadeOutToMainUI");
	}

	IEnumerator FadeOutToMainUI ()
	{
		float time = 0f;
		// Uses real time because EndGame has set the time scale to 0, which would stop scaled
		// time.
		float startTime = Time.realtimeSinceStartup;
		SceneFadeOut.gameObject.SetActive (true);
		SceneFadeOut.color = new Color (0, 0, 0, 0);
		while (time < FadeOutTime) {
			yield return null;
			float alpha = time / FadeOutTime;
			SceneFadeOut.color = new Color (0, 0, 0, alpha);
			time = Time.realtimeSinceStartup - startTime;
		}
		SceneFadeOut.gameObject.SetActive (false);
		GameManager.Instance.EndGame ();
		UIManager.Instance.ShowUI (UIType.Main);
		// Time scale is restored only after the main screen has been shown.
		Time.timeScale = 1;
	}

	//继续游戏，解除暂停
	public void ContinueGame ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		Time.timeScale = 1;
		PauseUI.SetActive (false);
	}
	//确认复活
	public void OnRevive ()
	{
		GameManager.DoBillToJave (5);
	}
	//取消复活
	public void OnCloseReviveDlg ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		ReviveDlg.SetActive (false);
		ShowPlayerScore ();
	}

	public void showBuyCoin ()
	{
		Score.Instance.ScoreUi.SetActive (false);
		endGameBuyUI.SetActive (true);
	}

	public void onBuyEndGameCoin ()
	{
		GameManager.DoBillToJave (6);
		endGameBuyUI.SetActive (false);
		ShowPlayerScore ();
	}

	public void onCancelBuyEndGameCoin ()
	{
		endGameBuyUI.SetActive (false);
		ShowPlayerScore ();
	}

	//使用道具
	public void UseProp ()
	{
		StartCoroutine (CloseHint (2));
		SoundManager.Instance.PlayUISoundIfEnabled (13);
		if (DataCenter.Instance.GetUsedProp () == PropType.PropNone) {
			Main.Instance.ShowTips (1, "没有携带任何道具！", Color.red);
		} else if (carriedPropCount > 0) {
			PropManager.Instance.UseProp ();

			ResourcesManager.Instance.CreatePropUse ();
			carriedPropCount--;
			PropTakeCount.text = carriedPropCount.ToString ();
			DataCenter.Instance.AddUsePropCount ();
		} else {
			Main.Instance.ShowTips (1, "该道具不足！", Color.red);
		}

	}
	//使用特殊技能
	public void UseSpecialSkill ()
	{
		StartCoroutine (CloseHint (3));
		// While the skill is cooling down, only a tip is shown; a release sets the fill to full,
		// and Update drains it.
		if (skillReady) {
			skilltimer = Time.time;
			skillCD.fillAmount = 1;
			GameManager.Instance.CurrentPlayer.heroSkill.ReleaseSkill ();

		}else
        Main.Instance.ShowTips(1,"技能尚未冷却完毕！",Color.yellow);

    }

	public void UpdateKillAndGoldNumberUI ()

	{

		killNumber.text = GameManager.Instance.KillNumber.ToString ();
		goldNumber.text = GameManager.Instance.GoldNumber.ToString ();

	}

	public void MpbarChange (float magic)
	{
		// Shows magic as a fraction of GameManager's maximum.
		Mpbar.value = magic / GameManager.Instance.maxMagic;
	}
	//主角的护盾
	public void UpdateRunesUI ()
	{
		// There are three shield icons, and the first Runes of them are shown.
		for (int i = 0; i < 3; i++) {
			if (i < GameManager.Instance.Runes) {
				Runes [i].SetActive (true);
			} else {
				Runes [i].SetActive (false);
			}
		}
	}
}
