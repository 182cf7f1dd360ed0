/*
 * Loads hero definitions from a JSON TextAsset and combines them with the saved hero levels, skill
 * levels and advance parts from DataCenter. Per-level config lists such as name, MaxLife and
 * attackPower are indexed by hero level. A level of -1 means locked. Several getters clamp -1 to 0
 * so that locked heroes can show their first-level stats.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

public class HeroConfig
{
	public int ID;
	public List<string> name;
	public string HeroDesc;
	public string SpriteName;
	public List<int> MaxLife;
	public List<int> MaxSkillPoint;
	public List<int> attackPower;
	public List<float> attackSpeed;
	public float bulletSpeed;
	public string skillName;
	public int SkillCost;
	public float SkillCD;
    public float moveSpeed;
    public int UnlockKillNumber;
	public int UpKillNumber;
	public int Star;
	public List<string> UpdateString;
	/// <summary>
	/// Read by GetHeroUpdateProb as [i, j] for the selected hero.
	/// </summary>
	public float[,] UpdateProb;
}

public class HeroManager : MonoBehaviour
{
    public static HeroManager Instance;

    //英雄配置文件
    public TextAsset HeroConfig;

    public HeroConfig[] AllHeroConfigs;

    //每件装备进阶所需碎片
    public const int AdvanceNeedParts = 10;

    void Start()
    {
        Instance = this;

        AllHeroConfigs = JsonConvert.DeserializeObject<HeroConfig[]>(HeroConfig.text);
    }


    public HeroConfig GetHeroConfig(int id)
    {
        return AllHeroConfigs[id];
    }

    //获得当前剩余技能点
    public int GetHeroOwnSkillPoint(HeroType heroType)
    {
        int[] HeroSkillsLevel = DataCenter.Instance.GetData().HeroSkillsLevel[(int)heroType];
        int sump = 0;
        for (int i = 0; i < HeroSkillsLevel.Length; i++)
        {
            sump += HeroSkillsLevel[i];
        }
        // Points left are the allowance for the hero's level minus the sum of all skill levels. An
        // allowance of 5 with skills at 2, 1 and 0 leaves 2. The level is used unclamped, so the
        // hero must be unlocked.
        return GetHeroConfig((int)heroType).MaxSkillPoint[GetHeroLevel(heroType)] - sump;
    }



    public bool IsHeroUnlock(HeroType hero)
    {
        return DataCenter.Instance.GetData().HerosLevel[((int)hero)] >= 0;
    }

    public int GetHeroLevel(HeroType hero)
    {

        return DataCenter.Instance.GetData().HerosLevel[((int)hero)];
    }

    //解锁英雄
    public void AddHeroLevel(HeroType hero)
    {
        // The level only moves from -1 to 0 (unlock) or from 0 to 1. At 1 or above, the call does
        // nothing.
        if (GetHeroLevel(hero) >= 1)
        {
            return;
        }
        
        DataCenter.Instance.GetData().HerosLevel[((int)hero)]++;
        TaskUI.UnlockHeroCountTasks(hero);
        // The raised hero also becomes the selected hero. That setter saves by itself, before the
        // explicit save below.
        DataCenter.Instance.SelectedHero = hero;
        DataCenter.Instance.SaveData();
    }

    public int GetCurrentHeroLevel()
    {
        return GetHeroLevel(DataCenter.Instance.SelectedHero);
    }

    public int GetCurrentHeroLifeCount()
    {
        // Uses the level unclamped, so the selected hero must be unlocked.
        return GetHeroConfig((int)DataCenter.Instance.SelectedHero).MaxLife[GetCurrentHeroLevel()];
    }

    //获得当前英雄名字
    public string GetHeroName(HeroType hero)
    {
        int heroLevel = GetHeroLevel(hero);
        if (heroLevel < 0)
        {
            heroLevel = 0;
        }
        return Instance.GetHeroConfig((int)hero).name[heroLevel];
    }

    //得到攻击伤害
    public int GetHeroDamage(HeroType hero)
    {
        int heroLevel = GetHeroLevel(hero);
        if (heroLevel < 0)
        {
            heroLevel = 0;
        }            
        return Instance.GetHeroConfig((int)hero).attackPower[heroLevel];
    }

    //每秒攻击次数
    public float GetHeroAttackSpeed(HeroType hero)
    {
        int heroLevel = GetHeroLevel(hero);
        if (heroLevel < 0)
        {
            heroLevel = 0;
        }
        return Instance.GetHeroConfig((int)hero).attackSpeed[heroLevel];
    }

    //子弹速度
    public float GetHeroBulletSpeed(HeroType hero)
    {
        int heroLevel = GetHeroLevel(hero);
        if (heroLevel < 0)
        {
            heroLevel = 0;
        }
        return Instance.GetHeroConfig((int)hero).bulletSpeed;
    }

    /// <summary>
    /// 得到某英雄的碎片数量
    /// </summary>
    public int GetHeroAdvanceParts(int hero)
    {
        return DataCenter.Instance.GetData().AdvanceParts[hero];
    }

    /// <summary>
    /// 当前英雄加1片碎片
    /// </summary>
    public void AddHeroAdvancePart()
    {
        // The part goes to the selected hero, since no hero is passed in.
        DataCenter.Instance.GetData().AdvanceParts[(int)DataCenter.Instance.SelectedHero] ++;

        DataCenter.Instance.SaveData();
    }

    //得到某个英雄升级属性和概率
    public float GetHeroUpdateProb(int i, int j)
    {
        // Reads the selected hero's table whatever hero is being shown.
        return AllHeroConfigs[(int)DataCenter.Instance.SelectedHero].UpdateProb[i, j];
    }

    //得到某个英雄达到该等级进化所需要的击杀数量
    public int GetHeroUpKillNumber(int id)
    {
        return AllHeroConfigs[id].UpKillNumber;
    }
    //得到某个英雄达到所需要的升级属性
    public string GetUpdateString(int i)
    {
        return AllHeroConfigs[(int)DataCenter.Instance.SelectedHero].UpdateString[i];
    }
}
