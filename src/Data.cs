/*
 * Holds every persistent player value as one plain object that is serialized to JSON and back.
 * Arrays are sized from the enum count members. Most per-item arrays use -1 for locked or unowned
 * and 0 upwards for a level. The bool constructor builds a new player's defaults. Newtonsoft calls
 * the parameterless one when reading a save, and the stored values then replace what it set.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

public class Data
{
    public int Gold;
    /// <summary>
    /// -1 means no sign-in has been recorded yet.
    /// </summary>
    public int SignCount = -1;
    public int Kill;
    public int SignTime;
    public int LeaderID;
    /// <summary>
    /// One int[] per hero, indexed by SkillType, each entry a skill level. Only the bool
    /// constructor fills it, so a parameterless instance keeps it empty until JSON supplies the
    /// entries.
    /// </summary>
    public List<int[]> HeroSkillsLevel = new List<int[]>();
    public int[] HiSScore;
    public int[] MapDifficulty;
    public int[] HerosLevel;
    public int[] AdvanceParts;
    //选中的人员
    public int SelectedHero;
    public bool[] levelsUnlock;
    public int SelectedLevel;
    //道具
    public int[] OwnProps;
    public int CurrentPropUsed;
    public int[] OwnEquipsLevel;
    //宠物
    public int[] PetsUnlock;
    public int[] Taskbool;
    public int UnlockProp;
    public int KillM;
    public int UpEquipCount;
    public int UpSkillCount;
    public int UsePropCount;
    public int CallPetCount;
    /// <summary>
    /// One two-slot array per hero, holding the EquipType ids shown in that hero's equip slots.
    /// </summary>
    public List<int[]> AllHeroUsedEquips = new List<int[]>();
    

    /// <summary>
    /// Defaults to pet 4, which InitPetData marks as owned.
    /// </summary>
    public int SelectedPet = 4;

    public float Soundvalue = 1f;
    public float Musicvalue = 1f;
    public Data(bool init)
    {
        // Each hero gets every skill at level 0 and slots holding equips 0 and 4. Both equips are
        // given level 0 below, so the default loadout is owned.
        for (int i=0;i<(int)HeroType.HeroCount;i++)
        {
            int[] skillLevels = new int[(int)SkillType.SkillCount];
            HeroSkillsLevel.Add(skillLevels);
            for (int j=0;j<(int)SkillType.SkillCount;j++)
            {
                skillLevels[j] = 0;
            }
            int[] usedEquips = new int[2];
            usedEquips[0] = 0;
            usedEquips[1] = 4;
            AllHeroUsedEquips.Add(usedEquips);

        }
       HerosLevel = new int[(int)HeroType.HeroCount]; 
       for(int hero=0;hero<(int)HeroType.HeroCount; hero++)
        {
            HerosLevel[hero] = -1;
        }
        // Heroes 0 to 3 start unlocked at level 0; every other hero stays at -1.
        HerosLevel[0] = 0;
        HerosLevel[1] = 0;
        HerosLevel[2] = 0;
        HerosLevel[3] = 0;
        AdvanceParts = new int[(int)HeroType.HeroCount];
        levelsUnlock = new bool[(int)LevelType.LevelCount];
        //第一关解锁
        levelsUnlock[0] = true;

        OwnEquipsLevel = new int[(int)EquipType.EquipCount];
        for (int index = 0; index < OwnEquipsLevel.Length; index++)
        {
            OwnEquipsLevel[index] = -1;
        }
        OwnEquipsLevel[0] = 0;
        OwnEquipsLevel[4] = 0;
        OwnEquipsLevel[1] = 0;
        OwnEquipsLevel[3] = 0;
        OwnProps = new int[(int)PropType.PropCount];
        HiSScore = new int[(int)LevelType.LevelCount];
        MapDifficulty = new int[(int)LevelType.LevelCount];
        for (int level = 0; level < HiSScore.Length; level++)
        {
            // -1 marks a level with no score; only level 0 starts with a score of 0.
            HiSScore[level] = -1;
            MapDifficulty[level] = 0;
        }
        HiSScore[0] = 0;
        InitPetData();
        Taskbool = new int[(int)TaskType.TaskCount];
        for (int i=0;i<(int)TaskType.TaskCount;i++)
        {
            Taskbool[i] = 0;
        }
    }
    /// <summary>
    /// Sets only the pet defaults, so a field absent from the stored JSON keeps its initializer
    /// value.
    /// </summary>
    public Data()
    {
        InitPetData();
    }

    private void InitPetData()
    {
        //宠物
        PetsUnlock = new int[(int)PetTypes.PetCount];
        for (int index = 0; index < PetsUnlock.Length; index++)
        {
            PetsUnlock[index] = -1;
        }
        // Pets 2, 3 and 4 start owned at level 0; the rest stay at -1.
        PetsUnlock[4] = 0;
        PetsUnlock[2] = 0;
        PetsUnlock[3] = 0;
    }

}
