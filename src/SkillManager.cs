/*
 * Loads skill definitions from a JSON text asset into an array indexed by the SkillType value,
 * then answers level-based queries for the selected hero. Skill levels come from DataCenter's
 * saved per-hero table: level 0 means unlearned, and level n reads Levels[n-1]. The derived
 * getters turn those values into multipliers or additions. Start must run before any query, since
 * it sets both Instance and the array.
 */
using UnityEngine;
using Newtonsoft.Json;

public class SkillConfig {
    public int SkillID;
    public float[] Levels;
    public int[] UpgradePrice;
    public string SkillName;
    public string SkillDesc;
}

public class SkillManager : MonoBehaviour
{
    public static SkillManager Instance;
    public TextAsset skillConfig;

    SkillConfig[] allSkillConfig;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        allSkillConfig = JsonConvert.DeserializeObject<SkillConfig[]>(skillConfig.text);
    }

    float GetSkillValue(HeroType hero, SkillType skillType)
    {
        int level = DataCenter.Instance.GetData().HeroSkillsLevel[(int)hero][(int)skillType];
        if (level == 0)
        {
            return 0;
        }
        else
        {
            return allSkillConfig[(int)skillType].Levels[level - 1];
        }
    }

    public int GetSkillMaxLevel(SkillType skillType)
    {
        return allSkillConfig[(int)skillType].Levels.Length;
    }

    public SkillConfig GetSkillConfig(SkillType skillType)
    {
        return allSkillConfig[(int)skillType];
    }

    public int GetSkillUpgradePrice(HeroType hero, SkillType skillType)
    {
        if (DataCenter.Instance.CanSkillUpgrade(hero, skillType))
        {
            int level = DataCenter.Instance.GetData().HeroSkillsLevel[(int)hero][(int)skillType];
            // The price is indexed by the current level, so UpgradePrice[0] is the cost of
            // reaching level 1. A result of -1 means no upgrade is possible.
            return allSkillConfig[(int)skillType].UpgradePrice[level];
        }
        else
        {
            return -1;
        }
    }

    public float GetAutoAimDistance()
    {
        // Example: a skill value of 0.5 gives (1 + 0.5) * 3 = 4.5, and an unlearned skill gives 3.
        return (1 + GetSkillValue(DataCenter.Instance.SelectedHero, SkillType.AutoAimRange)) * 3f;
    }

    public float GetMoveSpeedScale()
    {
        return 1 + GetSkillValue(DataCenter.Instance.SelectedHero, SkillType.MoveSpeed);
    }

    public float GetPickupRangeAdd()
    {
        return GetSkillValue(DataCenter.Instance.SelectedHero, SkillType.PickUpRange);
    }

    public void ResetSkill(int heroIndex, int skillIndex)
    {
        DataCenter.Instance.GetData().HeroSkillsLevel[heroIndex][skillIndex]=0;
        DataCenter.Instance.SaveData();
    }
}
