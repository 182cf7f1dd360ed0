/*
 * Wraps the single Data record in a singleton and keeps it in PlayerPrefs as one JSON string. Init
 * must run first: ReadData loads the record, or builds defaults when the key is absent or
 * unreadable, and then grants a one-time starting gold. Every setter writes into the record and
 * calls SaveData, which reserializes the whole record. Calls that change progress also pass the
 * new totals to TaskUI. Code that writes GetData() fields directly skips the sound, label refresh
 * and save that these properties do.
 */
using UnityEngine;
using Newtonsoft.Json;

public class DataCenter
{
    #region 接口

    public int Gold
    {
        get { return GetData().Gold; }
        // Every change plays sound 1 and refreshes the shared gold label before saving, whether
        // gold rises or falls.
        set
        {
            GetData().Gold = value;
            SoundManager.Instance.PlayUISoundIfEnabled(1);
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
            SaveData();
        }
    }
    public int KillNumber
    {
        get
        {
            return GetData().Kill;
        }
        set
        {
            GetData().Kill = value;
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
            SaveData();
        }
    }
    public int SignTime
    {
        get
        {
            return GetData().SignTime;
        }
        set
        {
            GetData().SignTime = value;
            SaveData();
        }
    }
    //签到
    public int SignCount
    {
        get
        {
            return GetData().SignCount;
        }
        set
        {
            GetData().SignCount = value;
            SaveData();
        }
    }
    public int LeaderID
    {
        get
        {
            return GetData().LeaderID;
        }
        set
        {
            GetData().LeaderID = value;
            SaveData();
        }
    }
    public int SelectedPet
    {
        get
        {
            return GetData().SelectedPet;
        }
        set
        {
            GetData().SelectedPet = value;
            SaveData();
        }
    }
    public int GetHighScore(int i)
    {
        return GetData().HiSScore[i];
    }

    /// <summary>
    /// Writes the score first, so TaskUI rechecks the stage tasks against the updated scores before
    /// the save.
    /// </summary>
    public void SetHighScore(int i, int j)
    {
        GetData().HiSScore[i] = j;
        TaskUI.UnlockStageTasks();
        SaveData();
    }

    /// <summary>
    /// 難度
    /// </summary>
    public int GetMapDifficulty(LevelType level)
    {
        return GetData().MapDifficulty[(int)level];
    }

    public void RaiseMapDifficulty(LevelType level)
    {
        // Counts up with no upper bound here.
        GetData().MapDifficulty[(int)level]++; ;
        SaveData();
    }
    public float SoundValue
    {
        get
        {
            return GetData().Soundvalue;
        }
        set
        {
            GetData().Soundvalue = value;
            SaveData();
        }
    }

    public float MusicValue
    {
        get
        {
            return GetData().Musicvalue;
        }
        set
        {
            GetData().Musicvalue = value;
            SaveData();
        }
    }

    public HeroType SelectedHero
    {
        get
        {
            return (HeroType)GetData().SelectedHero;
        }
        set
        {
            GetData().SelectedHero = (int)value;
            SaveData();
        }
    }

    #region 每关的设定
    public int Selectedlevel
    {
        get
        {
            return GetData().SelectedLevel;
        }
        set
        {
            GetData().SelectedLevel = value;
            SaveData();
        }
    }
    #endregion

    #region 英雄技能接口
    /// <summary>
    /// True only when the skill is below its configured maximum and the hero has at least one
    /// unspent point. Points left are the level-based allowance minus the sum of all skill levels,
    /// so each upgrade spends one point.
    /// </summary>
    public bool CanSkillUpgrade(HeroType hero, SkillType skillType)
    {
        return (GetData().HeroSkillsLevel[(int)hero][(int)skillType] < SkillManager.Instance.GetSkillMaxLevel(skillType)) && HeroManager.Instance.GetHeroOwnSkillPoint(hero) > 0;
       
    }

    public void UpgradeSkill(HeroType hero, SkillType skillType)
    {
        if (CanSkillUpgrade(hero, skillType))
        {
            // TaskUI gets the new level of this skill here and, through AddUpSkillCount, the
            // running count of upgrades.
            GetData().HeroSkillsLevel[(int)hero][(int)skillType]++;
            AddUpSkillCount();
            TaskUI.UnlockSkillTasks(skillType, GetData().HeroSkillsLevel[(int)hero][(int)skillType], 0);
            SaveData();
        }
    }
    #endregion

    #region 道具接口
    public int GetPropNumber(PropType prop)
    {
        return GetData().OwnProps[(int)prop];
    }

    public void AddProp(PropType prop, int add)
    {
        // Only prop ids 0 to 7 are stored. Larger ids return without any change or save.
        if ((int)prop > 7)
        {
            return;
        }
        GetData().OwnProps[(int)prop] += add;
        SaveData();
    }

    public PropType GetUsedProp()
    {
        return (PropType)GetData().CurrentPropUsed;
    }

    public void SetUsedProp(PropType prop)
    {
        GetData().CurrentPropUsed = (int)prop;
        SaveData();
    }
    #endregion

    #region 装备系统接口
    public void BuyEquip(EquipType equipType)
    {
        // Buying only turns -1 (unowned) into level 0, so an owned equip keeps its level. The
        // equip count task check runs either way.
        if (GetData().OwnEquipsLevel[(int)equipType] == -1)
        {
            GetData().OwnEquipsLevel[(int)equipType] = 0;
            SaveData();
        }
        TaskUI.UnlockEquipCountTasks();
    }

    public void UpgradeEquip(EquipType equipType)
    {
        // Only owned equips can rise. The upper bound is checked by EquipManager.CanUpgrade, not
        // here.
        if (GetData().OwnEquipsLevel[(int)equipType] >= 0)
        {
            GetData().OwnEquipsLevel[(int)equipType]++;
            AddUpEquipCount();
            SaveData();
        }
    }

    public void setEquipLevel(EquipType equipType,int level)
    {
        // Writes any level with no range or ownership check, so writing -1 makes the equip
        // unowned.
        GetData().OwnEquipsLevel[(int)equipType] = level;
        SaveData();
    }

    public void UseEquip(HeroType hero,EquipType equip,int slotIndex)
    {
        // An unowned equip (level -1) is not placed. slotIndex must be 0 or 1, the two slots each
        // hero has.
        if (GetData().OwnEquipsLevel[(int)equip] >= 0)
        {
            GetData().AllHeroUsedEquips[(int)hero][slotIndex] = (int)equip;
            SaveData();
        }
    }

   public int GetEquipLevel(EquipType equip)
    {
        return GetData().OwnEquipsLevel[(int)equip];
    }

    public EquipType GetUsedEquip(HeroType hero,int slotIndex)
    {
        return (EquipType)GetData().AllHeroUsedEquips[(int)hero][slotIndex];
    }
    #endregion

    #region 宠物系统接口
    public void BuyPet(PetTypes type)
    {
        // Writes level 0 whatever the previous value was, then saves before the pet count task
        // check.
        GetData().PetsUnlock[(int)type] =0;
        SaveData();
        TaskUI.UnlockPetCountTasks();
    }
    public bool PetCanUpgrade(PetTypes type)
    {
        // Levels run from 0 to GetPetMaxLevel() - 1. With a maximum of 5, a pet at level 3 can
        // rise to 4, and a pet at 4 cannot rise.
        return GetData().PetsUnlock[(int)type] < PetManager.Instance.GetPetMaxLevel() - 1;
    }

    public void UpgradePet(PetTypes type)
    {
        if (PetCanUpgrade(type))
        {
            GetData().PetsUnlock[(int)type]++;
            TaskUI.UnlockPetLevelTasks(type, GetData().PetsUnlock[(int)type]);
            SaveData();
        }
    }
    public int GetPetLevel(int i)
    {
        return GetData().PetsUnlock[i];
    }
    #endregion
    public int GetTaskState(int i)
    {
        return GetData().Taskbool[i];
    }
    public void AddUnlockProp()
    {
        // The counter keeps growing past 1000, but TaskUI is told only while the total is 1000 or
        // less. None of these Add* counters saves by itself; each relies on a later SaveData.
        GetData().UnlockProp++;
        if(GetData().UnlockProp>1000)
        {
            return;
        }
        TaskUI.UnlockPropBuyTasks(GetData().UnlockProp);
    }
    public void AddKillM()
    {
        // Same pattern, with notifications stopping above 50000.
        GetData().KillM++;
        if(GetData().KillM>50000)
        {
            return;
        }
        TaskUI.UnlockKillTasks(GetData().KillM);
    }
    public void AddUpEquipCount()
    {
        GetData().UpEquipCount++;
        if(GetData().UpEquipCount>50)
        {
            return;
        }
        TaskUI.UnlockEquipUpgradeTasks(GetData().UpEquipCount);
    }
    public void AddUpSkillCount()
    {
        GetData().UpSkillCount++;
        if(GetData().UpSkillCount>50)
        {
            return;
        }
        // Reports the total upgrade count with a fixed skill and level 0. UpgradeSkill, by
        // contrast, reports the real skill level.
        TaskUI.UnlockSkillTasks(SkillType.MagicExplode, 0, GetData().UpSkillCount);
    }
    public void AddUsePropCount()
    {
        GetData().UsePropCount++;
        if(GetData().UsePropCount>1000)
        {
            return;
        }
        TaskUI.UnlockPropUseTasks(GetData().UsePropCount);
    }
    public void AddCallPetCount()
    {
        GetData().CallPetCount++;
        if(GetData().CallPetCount>500)
        {
            return;
        }
        TaskUI.UnlockPetCallTasks(GetData().CallPetCount);
    }
    #endregion
    #region 数据控制
    private const string DataKey = "StrongestHeroData";

    /// <summary>
    /// Created when the class is first used; the private constructor keeps it the only instance.
    /// </summary>
    public static DataCenter Instance = new DataCenter();
    
    /// <summary>
    /// Null until Init or ReadData runs, and every accessor dereferences it.
    /// </summary>
    private Data currentData;

    private DataCenter() { }

    public void Init() {
        ReadData();
    }

    public Data GetData()
    {
        return currentData;
    }

    public void ReadData()
    {
        if (PlayerPrefs.HasKey(DataKey))
        {
            try
            {
               
                string json = PlayerPrefs.GetString(DataKey);
                // Fields missing from the JSON keep the values set by Data's parameterless
                // constructor.
                currentData = JsonConvert.DeserializeObject<Data>(json);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
                // Unreadable JSON is logged and replaced in memory by defaults. The stored string
                // stays until the next SaveData overwrites it.
                currentData = new Data(true);
            }
        }
        else
        {
            currentData = new Data(true);
        }

        // Runs after every read, but its own flag limits the grant to one time while that flag
        // stays stored.
        Award2000Gold();


    }

    public void Award2000Gold()
    {
        //赠送游戏金币
        if (PlayerPrefs.GetInt("award2000", 0) == 0)
        {
            // Sets gold to 2000 rather than adding to it, and bypasses the Gold property, so no
            // sound or label update happens. The flag lives under its own key, so DeleteData does
            // not reset it.
            GetData().Gold = 2000;
            SaveData();

            PlayerPrefs.SetInt("award2000", 1);
            PlayerPrefs.Save();
        }
    }

    public void SaveData()
    {
        string json = JsonConvert.SerializeObject(currentData);
        // Only hands the string to PlayerPrefs. It reaches disk when PlayerPrefs.Save runs, as in
        // Award2000Gold and saveBuyFlag, or when the application quits.
        PlayerPrefs.SetString(DataKey, json);
    }

    public void DeleteData()
    {
        // Removes only the stored copy. currentData stays in memory, and the next SaveData writes
        // it back.
        PlayerPrefs.DeleteKey(DataKey);
    }
    #endregion

}
