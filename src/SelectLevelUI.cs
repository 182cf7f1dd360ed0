/*
 * Runs the level selection screen. It builds one item per configured level in a scrollable grid,
 * tracks the selected level index, and redraws the description, unlock hint and difficulty
 * controls when the selection changes. A stored high score of -1 marks a locked level, and
 * UnlockMap spends kills to set that score to 0. Popup difficulty choices are checked against the
 * tier GetMapDifficulty reports. OK closes the curtains and switches to the game screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectLevelUI : MonoBehaviour
{
    public UILabel currentLevelDesc;
    public UILabel currentLevelDesc2;
    public UILabel MapExplain;
    public UILabel TakeButton;
    public GameObject ButtonObj;////未解锁的状态按钮

    LevelItemUI[] allLevelItems;
    public GameObject scrollViewRoot;
    public GameObject levelItemTemplate;
    public GameObject loadingPanel;
    public GameObject loadingBar;
    public GameObject leftCurtain;
    public GameObject rightCurtain;
    public GameObject Difficultyobj;
    public UISprite DifficultySprite;
    public UIPopupList difficultyPopup;
    public UILabel difficultyLabel;
    public BoxCollider Difficultybutton;
    public int difficulty//难度0为简单，1为困难，2为噩梦
    {
        get;
        set;
    }
    /// <summary>
    /// Set at the end of Start. On first activation Unity runs OnEnable before Start, so this guard
    /// keeps UpdateUI from running while allLevelItems is still null.
    /// </summary>
    bool started = false;


    int currentSelect;
    void Start()
    {
        // The item array has to exist before OnSelectLevel runs, because UpdateUI indexes into it.
        CreateLevelItemList();

        OnSelectLevel(DataCenter.Instance.Selectedlevel);
        InitLevelScrollView();
        UpdateUI();
        difficulty = 0;
        started = true;
        // Runs on every Start and calls RaiseMapDifficulty twice for each of level types 0 to 7.
        unlockAllDifficulties();
    }
    void OnEnable()
    {
        loadingPanel.SetActive(true);
        difficulty = 0;
        difficultyPopup.value = "简单";
        difficultyLabel.text = difficultyPopup.value;

        if (started)
        {
            UpdateUI();
        }
    }
    /// <summary>
    /// A repeat of the current index is ignored. Otherwise the selection switches, difficulty drops
    /// back to easy with the popup and label synced to it, and the panel is redrawn.
    /// </summary>
    public void OnSelectLevel(int index)
    {
        if (currentSelect == index)
        {
            return;
        }
        currentSelect = index;

        difficulty = 0;
        difficultyPopup.value = "简单";
        difficultyLabel.text = difficultyPopup.value;
        UpdateUI();

    }
    public void OK()
    {
        StartCoroutine(Go());
    }
    /// <summary>
    /// The game starts first. The curtains then close over 0.5 seconds, the loading bar appears,
    /// and one second later the game UI is shown, about 1.5 seconds in all.
    /// </summary>
    IEnumerator Go()
    {
        GameManager.Instance.StartGame();

        TweenPosition.Begin(leftCurtain, 0.5f, new Vector3(2, 0, 0));
        TweenPosition.Begin(rightCurtain, 0.5f, new Vector3(-2, 0, 0));
        yield return new WaitForSeconds(0.5f);
        loadingBar.SetActive(true);
        yield return new WaitForSeconds(1f);
        UIManager.Instance.ShowUI(UIType.Game);
    }
    /// <summary>
    /// Maps the popup text to a difficulty. Hard needs an unlocked tier of at least 1 for the
    /// selected level, and nightmare needs at least 2. A refused choice puts the popup back on easy
    /// and shows a tip.
    /// </summary>
    public void openDifficultychang()
    {
        if (difficultyPopup.value == "简单")
        {
            difficulty = 0;
        }
        else if (difficultyPopup.value == "困难")
        {
            if (DataCenter.Instance.GetMapDifficulty((LevelType)currentSelect) >= 1)////未解锁难度
            {
                difficulty = 1;
            }
            else
            {
                difficultyPopup.value = "简单";
                difficultyLabel.text = difficultyPopup.value;
                Main.Instance.ShowTips("您还没有解锁该难度！", "知道了", Color.yellow);
            }
        }
        else if (difficultyPopup.value == "噩梦")
        {
            if (DataCenter.Instance.GetMapDifficulty((LevelType)currentSelect) >= 2)////未解锁难度
            {
                difficulty = 2;
            }
            else
            {
                difficultyPopup.value = "简单";
                difficultyLabel.text = difficultyPopup.value;
                Main.Instance.ShowTips("您还没有解锁该难度！", "知道了", Color.yellow);
            }
        }
        if (allLevelItems !=null)
        allLevelItems[currentSelect].UpdateUI(difficulty);

    }

    void UpdateUI()
    {
        LevelConfig LevelConfig = LevelManager.Instance.GetLevelConfig((LevelType)currentSelect);
        currentLevelDesc.text = LevelConfig.levelName;
        MapExplain.text = LevelConfig.MapExplain;
        ////简单状态    解锁状态//////////////////////////
        if (DataCenter.Instance.GetHighScore(currentSelect) < LevelManager.Instance.GetLevelConfig((LevelType)(currentSelect)).StarScore1)
        {
            // With StarScore1 100 and StarScore2 200, a high score of 50 shows the hard-unlock
            // hint, 150 shows the nightmare hint, and 200 or more reports that all tiers are
            // unlocked.
            currentLevelDesc2.text = "解锁困难难度需要在简单难度下得到" + LevelManager.Instance.GetLevelConfig((LevelType)(currentSelect)).StarScore1 + "分";
        }
        else if (DataCenter.Instance.GetHighScore(currentSelect) < LevelManager.Instance.GetLevelConfig((LevelType)(currentSelect)).StarScore2)
        {
            currentLevelDesc2.text = "解锁噩梦难度需要在困难难度下得到" + LevelManager.Instance.GetLevelConfig((LevelType)(currentSelect)).StarScore2 + "分";
        }
        else
        {
            currentLevelDesc2.text = "已解锁所有难度";
        }
        TakeButton.text = "(杀敌数达到" + LevelConfig.UnlockTake.ToString() + ")";
        // Every item returns to scale 1 and depth 0, then the selected one is enlarged to 1.3 and
        // drawn on top.
        for (int i = 0; i < allLevelItems.Length; i++)
        {
            allLevelItems[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            allLevelItems[i].map.depth = 0;
        }

        allLevelItems[currentSelect].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        allLevelItems[currentSelect].map.depth = 1;
        foreach (LevelItemUI item in allLevelItems)
        {
            item.UpdateUI(difficulty);
        }
        // An unlocked level enables the difficulty controls and is saved as Selectedlevel. A
        // locked level greys the difficulty sprite, disables its collider and shows the unlock
        // button, leaving Selectedlevel unchanged.
        if (DataCenter.Instance.GetHighScore(currentSelect) != -1)
        {
            ButtonObj.SetActive(false);
            Difficultyobj.SetActive(true);
            difficultyLabel.applyGradient = false;
            DifficultySprite.color = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f);
            Difficultybutton.enabled = true;
            DataCenter.Instance.Selectedlevel = currentSelect; 
        }
        else
        {
            difficultyLabel.applyGradient = true;
            Difficultyobj.SetActive(false);
            DifficultySprite.color = new Color(158 / 255.0f, 158 / 255.0f, 158 / 255.0f);
            Difficultybutton.enabled = false;
            ButtonObj.SetActive(true);
            ////解锁
        }

    }
    /// <summary>
    /// Spends UnlockTake kills when there are enough, so a cost of 50 with 80 kills leaves 30. It
    /// then writes high score 0, which every -1 lock check reads as unlocked.
    /// </summary>
    public void UnlockMap()
    {
        SoundManager.Instance.PlayOpenUISound(true);

        if (LevelManager.Instance.GetLevelConfig((LevelType)currentSelect).UnlockTake <= DataCenter.Instance.KillNumber)
        {
            DataCenter.Instance.KillNumber -= LevelManager.Instance.GetLevelConfig((LevelType)currentSelect).UnlockTake;
            DataCenter.Instance.SetHighScore(currentSelect, 0);
            DataCenter.Instance.Selectedlevel = currentSelect;
            ButtonObj.SetActive(false);
            Difficultyobj.SetActive(true);
            UpdateUI();
        }
        else
        {
            Main.Instance.ShowTips("杀敌数不够！", "知道了", Color.yellow);

        }
    }

    /// <summary>
    /// Clones the template once per level under the grid root and gives each clone its index. A
    /// clone shows its lock when the level's high score is -1, and UIGrid then lays the clones out.
    /// </summary>
    void CreateLevelItemList()
    {
        int count = LevelManager.Instance.GetLevelCount();
        allLevelItems = new LevelItemUI[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(levelItemTemplate) as GameObject;
            go.transform.parent = scrollViewRoot.transform;
            go.transform.localScale = Vector3.one;
            LevelItemUI item = go.GetComponent<LevelItemUI>();
            item.LevelIndex = i;
            allLevelItems[i] = item;
            item.UpdateUI(difficulty);
            if (DataCenter.Instance.GetHighScore(i) == -1)
            {
                item.Lock.SetActive(true);
            }

            go.SetActive(true);
        }
        scrollViewRoot.GetComponent<UIGrid>().Reposition();
    }
    public UIPanel LevelScrollViewPanel;
    /// <summary>
    /// Moves the panel left and its clip offset right by the same distance, so the stored level
    /// scrolls into view. Levels 0 to 3 give curnum 0. Level 9 gives row 2 and curnum (2-1)*4 + 1 +
    /// 1 = 6, a shift of six item widths.
    /// </summary>
    void InitLevelScrollView()
    {
        float boxWidthSize = allLevelItems[0].GetComponent<BoxCollider>().size.x;
        int currentLevel = DataCenter.Instance.Selectedlevel;
        int row = currentLevel / 4;
        int curnum = row == 0 ? 0 : (row - 1) * 4 + currentLevel % 4 + 1;
        float distance = curnum * boxWidthSize;
        LevelScrollViewPanel.transform.localPosition += new Vector3(-distance, 0, 0);
        LevelScrollViewPanel.clipOffset += new Vector2(distance, 0);
        LevelScrollViewPanel.GetComponent<UIScrollView>().UpdateScrollbars(false);
    }
    void unlockAllDifficulties()
    {
        for (int i = 0; i < 8; i++)
        {
            DataCenter.Instance.RaiseMapDifficulty((LevelType)i);
            DataCenter.Instance.RaiseMapDifficulty((LevelType)i);
        }
    }


}
