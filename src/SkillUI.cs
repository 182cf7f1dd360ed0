/*
 * Runs the skill upgrade screen: hero portraits built once, a fixed set of skill slots, and a
 * detail panel for the selected skill. CurrentSelectHero follows DataCenter.SelectedHero on each
 * enable. currentSkillItem is the slot UpdateUI describes, so a skill must be selected before
 * UpdateUI runs. Upgrades spend gold through DataCenter, resets go through a confirmation dialog,
 * and each change redraws the hero portrait, the slot and the panel.
 */
using UnityEngine;
public class SkillUI : MonoBehaviour
{
    public static SkillUI Instance;
    public UILabel currentSkillDesc;//技能详细描述
    public UILabel currentUpgradeInfo;
    public SkillItem[] SkillItems;
    public UILabel skillName;
    public UILabel levelLabel;
    public UILabel maxLevelLabel;
    public GameObject upgradeButton;
    public GameObject heroItemTemplate;
    public GameObject heroRoot;
    public GameObject resetSkillButton;
    public HeroType CurrentSelectHero;
    public heroItem[] allheroItems;
    SkillItem currentSkillItem;
    /// <summary>
    /// Stays true until the first Start has built the portraits. OnEnable checks it to skip the
    /// refresh, which needs allheroItems and a selected skill.
    /// </summary>
    private bool firstStart = true;
    void Start()
    {
        Instance = this;
        if (firstStart)
        {
            firstStart = false;
            CurrentSelectHero = DataCenter.Instance.SelectedHero;
            CreateHeroItems();
            allheroItems[(int)CurrentSelectHero].gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            allheroItems[(int)CurrentSelectHero].skillPointLabel.gameObject.SetActive(true);
            allheroItems[(int)CurrentSelectHero].starSprite.spriteName = "star3";

            allheroItems[(int)DataCenter.Instance.SelectedHero].gameObject.transform.localScale = Vector3.one * 1.2f;
            allheroItems[(int)DataCenter.Instance.SelectedHero].bg.spriteName = "3";
        }
        // Selecting the first slot sets currentSkillItem, which UpdateUI requires. restart depends
        // on this line by calling Start again.
        OnSelectSkill(SkillItems[0]);

    }

    void OnEnable()
    {
        CurrentSelectHero = DataCenter.Instance.SelectedHero;
        // Later enables refresh the panel. restart then returns every portrait to scale 1 and
        // background 2 before the selected hero is enlarged again, so only that portrait stays
        // highlighted.
        if (!firstStart)
        {
            UpdateUI();
            allheroItems[(int)DataCenter.Instance.SelectedHero].starSprite.gameObject.SetActive(true);
            allheroItems[(int)CurrentSelectHero].skillPointLabel.gameObject.SetActive(true);
            allheroItems[(int)DataCenter.Instance.SelectedHero].starSprite.spriteName = "star3";

            restart();
            allheroItems[(int)DataCenter.Instance.SelectedHero].gameObject.transform.localScale = Vector3.one * 1.2f;
            allheroItems[(int)DataCenter.Instance.SelectedHero].bg.spriteName = "3";
            if (HeroManager.Instance.IsHeroUnlock(DataCenter.Instance.SelectedHero))
            {
             allheroItems[(int)DataCenter.Instance.SelectedHero].UpdateUI();
            }
        }
        UIManager.Instance.commonUI.gameObject.SetActive(true);
    }
    void OnDisable()
    {


    }
    /// <summary>
    /// 上方头像ui
    /// </summary>
    void CreateHeroItems()
    {
        int playerCount = HeroManager.Instance.AllHeroConfigs.Length;
        allheroItems = new heroItem[playerCount];
        for (int i = 0; i < playerCount; i++)
        {
            GameObject go = Instantiate(heroItemTemplate) as GameObject;
            go.transform.parent = heroRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<heroItem>().PlayerIndex = i;
            if (HeroManager.Instance.IsHeroUnlock((HeroType)i))
            {
                go.GetComponent<heroItem>().starSprite.spriteName = "star3";
                go.GetComponent<heroItem>().UpdateUI();
            }
            allheroItems[i] = go.GetComponent<heroItem>();

            go.SetActive(true);
        }
        heroRoot.GetComponent<UIGrid>().Reposition();
    }
    //执行
    public void restart()
    {
        // With firstStart already false, Start only reselects the first slot. The loop runs over
        // the hero count but also indexes SkillItems, so there must be at least as many slots as
        // heroes.
        Start();
        for (int i = 0; i < allheroItems.Length; i++)
        {
            allheroItems[i].gameObject.transform.localScale = Vector3.one;
            allheroItems[i].bg.spriteName = "2";
            SkillItems[i].skillLevelLabel.text = DataCenter.Instance.GetData().HeroSkillsLevel[(int)CurrentSelectHero][(int)SkillItems[i].skillType].ToString();
        }
    }

    /// <summary>
    /// The previous slot goes back to scale 1 before the new one is enlarged to 1.3 and the panel
    /// is redrawn.
    /// </summary>
    public void OnSelectSkill(SkillItem skillItem)
    {
        if (currentSkillItem != null)
        {
            currentSkillItem.transform.localScale = Vector3.one;
        }
        currentSkillItem = skillItem;
        currentSkillItem.transform.localScale = Vector3.one * 1.3f;
        UpdateUI();
    }
    public void UpgradeCurrentSkill()
    {
        // Needs an upgradable skill and enough gold; with a price of 300 and 500 gold, 200
        // remains. Gold is deducted and saved before UpgradeSkill raises the level. The portrait,
        // panel and slot level labels are then redrawn.
        if (currentSkillItem != null && DataCenter.Instance.CanSkillUpgrade(CurrentSelectHero, currentSkillItem.skillType))////可以继续加点
        {
            int needGold = SkillManager.Instance.GetSkillUpgradePrice(CurrentSelectHero, currentSkillItem.skillType);////需要金币
            if (DataCenter.Instance.Gold >= needGold)////金币够
            {
                DataCenter.Instance.Gold -= needGold;
                DataCenter.Instance.SaveData();
                DataCenter.Instance.UpgradeSkill(CurrentSelectHero, currentSkillItem.skillType);
                allheroItems[(int)CurrentSelectHero].UpdateUI();
                UpdateUI();

                for (int i = 0; i < allheroItems.Length; i++)
                {
                    allheroItems[i].gameObject.transform.localScale = Vector3.one;
                    SkillItems[i].skillLevelLabel.text = DataCenter.Instance.GetData().HeroSkillsLevel[(int)CurrentSelectHero][(int)SkillItems[i].skillType].ToString();
                }
            }
            else
            {
                Main.Instance.ShowTips("金钱不足！", "知道了", Color.yellow);

            }
        }
        else
        {
            Main.Instance.ShowTips("技能点不足！", "知道了", Color.yellow);
        }
    }
    public void ResetCurrentSkill()
    {
        // On confirmation the dialog calls AffirmResetCurrent on this object by name, so renaming
        // that method breaks the reset.
        Main.Instance.ShowTips(gameObject, "确认重置技能点", "确认", "取消", "AffirmResetCurrent", Color.yellow);
    }
    public void AffirmResetCurrent()
    {
        SoundManager.Instance.PlayOpenUISound(true);

        // Resets only the selected skill of the current hero, then redraws the portrait, the slot
        // and the panel.
        SkillManager.Instance.ResetSkill((int)CurrentSelectHero, (int)currentSkillItem.skillType);
        allheroItems[(int)CurrentSelectHero].UpdateUI();
        currentSkillItem.UpdateUI();
        UpdateUI();
    }
    public void Back()
    {
        UIManager.Instance.ShowUI(UIType.Main);
    }
    private void UpdateUI()
    {

        // When no upgrade is possible, zero remaining skill points is reported as no more points,
        // and any other case as max level. The reset button appears once the skill level is at
        // least 1.
        if (DataCenter.Instance.CanSkillUpgrade(CurrentSelectHero, currentSkillItem.skillType))////可以继续加点
        {
            currentUpgradeInfo.text = "升级需要" + SkillManager.Instance.GetSkillUpgradePrice(CurrentSelectHero, currentSkillItem.skillType);
        }
        else
        {
            if (HeroManager.Instance.GetHeroOwnSkillPoint(CurrentSelectHero) == 0)
                currentUpgradeInfo.text = "没有更多的技能点";
            else
                currentUpgradeInfo.text = "已满级";
        }
        SkillConfig config = SkillManager.Instance.GetSkillConfig(currentSkillItem.skillType);
        skillName.text = config.SkillName;
        currentSkillDesc.text = config.SkillDesc;
        levelLabel.text = "目前等级：" + DataCenter.Instance.GetData().HeroSkillsLevel[(int)CurrentSelectHero][(int)currentSkillItem.skillType].ToString();
        maxLevelLabel.text = "最高等级：" + SkillManager.Instance.GetSkillMaxLevel(currentSkillItem.skillType);
        upgradeButton.SetActive(DataCenter.Instance.CanSkillUpgrade(CurrentSelectHero, currentSkillItem.skillType));
        resetSkillButton.SetActive(DataCenter.Instance.GetData().HeroSkillsLevel[(int)CurrentSelectHero][(int)currentSkillItem.skillType] >= 1);
    }
}
