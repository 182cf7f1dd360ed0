/*
 * Builds the task list UI and turns game progress into task counters saved through DataCenter.
 * Start registers the static Instance, creates one Taskitem per group of TaskType values and
 * refreshes each one; OnEnable refreshes them again on later activations. A reward is granted by
 * GetTheAward and recorded by incrementing the task's Taskbool entry and saving, either in bulk by
 * GetAllAward or for one row from Taskitem. Each static Unlock method maps a count or identifier
 * to one or two Taskbool entries through exact-match if/else chains, increments them and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static TaskUI Instance;
    public GameObject taskItemTemplate;
    public GameObject grid;
    List<Taskitem> alltaskitem = new List<Taskitem>();
    //按类别数组脚标
    int[] taskGroupStarts = new int[] {0,7,14,20,24,32,42,50,55,64,69,70,71,72,73,74,75,76,77,78,85,92};
    bool started;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        CreateTaskItems();
        for (int i = 0; i < alltaskitem.Count; i++)
        {
            alltaskitem[i].UpdateUI();
        }
        started = true;

    }
    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so this flag leaves that refresh to
        // Start; later re-enables refresh every item from the saved task state.
        if (started)
        {
            for (int i = 0; i < alltaskitem.Count; i++)
            {
                alltaskitem[i].UpdateUI();
            }
        }
    }
    public void ShowSignUI()
    {
        UIManager.Instance.ShowUI(UIType.SignUI);
    }
    void CreateTaskItems()
    {
        // One item per consecutive pair in taskGroupStarts: the 22 entries give 21 items, and item
        // i holds the TaskType values from taskGroupStarts[i] up to but not including
        // taskGroupStarts[i + 1]. For example, item 0 gets values 0 to 6, items 10 to 18 get a
        // single value each (69 to 77), and the final 92 serves only as the last group's exclusive
        // end.
        for (int i = 0; i < taskGroupStarts.Length - 1; i++)
        {
            GameObject go = Instantiate(taskItemTemplate) as GameObject;
            go.transform.parent = grid.transform;
            // Assigning the parent keeps the clone's world scale, so the local scale is reset
            // afterwards to match the grid.
            go.transform.localScale = Vector3.one;
            Taskitem item = go.GetComponent<Taskitem>();
            for (int j = taskGroupStarts[i]; j < taskGroupStarts[i + 1]; j++)
            {
                // Values are cast straight from the index, so the group bounds must line up with
                // the TaskType numbering.
                item.tasktype.Add((TaskType)j);
            }
            // Instantiate copies the template's active state, so each clone is activated
            // explicitly.
            go.SetActive(true);
            // List position equals group index, which GetAllAward relies on when it refreshes by
            // group count.
            alltaskitem.Add(item);
        }
    }
    public void GetAllAward()
    {
        SoundManager.Instance.PlayOpenUISound(true);
        // Scans every task index below TaskCount, not just the displayed groups. Each task whose
        // state is 1 is claimed: the reward is granted, its counter is incremented and the data is
        // saved.
        for (int i = 0; i < (int)TaskType.TaskCount; i++)
        {
            if (DataCenter.Instance.GetTaskState(i) == 1)
            {
                GetTheAward((TaskType)i);
                DataCenter.Instance.GetData().Taskbool[i]++;
                // Saving inside the loop writes once per claimed task.
                DataCenter.Instance.SaveData();
            }
        }
        // Refreshes the items by group count, so Start must already have created them or the
        // alltaskitem indexing throws.
        for (int i = 0; i < taskGroupStarts.Length - 1; i++)
        {
            alltaskitem[i].UpdateUI();
        }
    }
    public void GetTheAward(TaskType taskid)
    {
        // Adds the configured gold, kill count and prop reward. It does not touch Taskbool, so
        // callers record the claim themselves.
        TaskConfig config = TaskManager.Instance.GetTaskConfig(taskid);
        DataCenter.Instance.Gold += config.AwardGold;
        DataCenter.Instance.KillNumber += config.AwardKill;
        DataCenter.Instance.AddProp((PropType)config.PropID, config.PropCount);
    }

    public static void UnlockStageTasks()
    {
        // Counts levels with a high score of zero or more. Exactly one stage task is incremented
        // for counts 2 to 8: for example, 5 such levels increments only Stage5Complete, and 0 or 1
        // increments nothing.
        int Levelcount=0;
        for (int i = 0; i < (int)LevelType.LevelCount; i++)
        {
            if (DataCenter.Instance.GetHighScore(i) >= 0)
            {
                Levelcount++;
            }
        }
        if (Levelcount == 8)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage8Complete]++;
        else if (Levelcount == 7)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage7Complete]++;
        else if (Levelcount == 6)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage6Complete]++;
        else if (Levelcount == 5)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage5Complete]++;
        else if (Levelcount == 4)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage4Complete]++;
        else if (Levelcount == 3)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage3Complete]++;
        else if (Levelcount == 2)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Stage2Complete]++;
        // Saves on every call, even when no counter changed.
        DataCenter.Instance.SaveData();
    }
    public static void UnlockEquipCountTasks()
    {
        // Counts equipment types with a level above -1, over the length of OwnEquipsLevel.
        int Equipcount = 0;
        //武器类型数量
        for (int i = 0; i < DataCenter.Instance.GetData().OwnEquipsLevel.Length; i++)
        {
            if (DataCenter.Instance.GetEquipLevel((EquipType)i) > -1)
            {
                Equipcount++;
            }
        }
        // Each count from 3 to 8 increments its own task; any other count increments nothing.
        if (Equipcount == 8)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Equip8Complete]++;
        else if (Equipcount == 7)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Equip7Complete]++;
        else if (Equipcount == 6)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Equip6Complete]++;
        else if (Equipcount == 5)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Equip5Complete]++;
        else if (Equipcount == 4)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Equip4Complete]++;
        else if (Equipcount == 3)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Equip3Complete]++;
        DataCenter.Instance.SaveData();
    }
    public static void UnlockPetCountTasks()
    {
        // Counts pets with a level above -1. Counts 2 to 5 map to Pet2Complete through
        // Pet5Complete, and any other count to nothing.
        int Petcount = 0;
        //宠物数量
        for (int i = 0; i < DataCenter.Instance.GetData().PetsUnlock.Length; i++)
        {
            if (DataCenter.Instance.GetPetLevel(i) > -1)
            {
                Petcount++;
            }
        }
        if (Petcount == 5)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet5Complete]++;
        else if (Petcount == 4)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet4Complete]++;
        else if (Petcount == 3)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet3Complete]++;
        else if (Petcount == 2)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet2Complete]++;
        DataCenter.Instance.SaveData();

    }
    public static void UnlockPropBuyTasks(int Count)
    {
        // Only the exact counts 1, 10, 20, 50, 100, 200, 500 and 1000 increment a task,
        // KillMonster1Complete to KillMonster8Complete in that order. A count of 21 increments
        // nothing, and repeating a matching count increments the same entry again.
        if (Count == 1000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster8Complete]++;
        else if (Count == 500)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster7Complete]++;
        else if (Count == 200)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster6Complete]++;
        else if (Count == 100)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster5Complete]++;
        else if (Count == 50)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster4Complete]++;
        else if (Count == 20)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster3Complete]++;
        else if (Count == 10)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster2Complete]++;
        else if (Count == 1)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillMonster1Complete]++;
        DataCenter.Instance.SaveData();
    }
    public static void UnlockKillTasks(int Count)
    {
        // Exact counts only: 500 up to 50000 map to KillBoss1Complete through KillBoss8Complete in
        // rising order, while 100 maps to KillBoss9Complete and 10 maps to KillBoss10Complete.
        if(Count == 50000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss8Complete]++;
        else if (Count == 30000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss7Complete]++;
        else if (Count == 20000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss6Complete]++;
        else if (Count == 10000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss5Complete]++;
        else if (Count == 5000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss4Complete]++;
        else if (Count == 2000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss3Complete]++;
        else if (Count == 1000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss2Complete]++;
        else if (Count == 500)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss1Complete]++;
        else if (Count == 100)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss9Complete]++;
        else if (Count == 10)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillBoss10Complete]++;
        DataCenter.Instance.SaveData();
    }
    public static void UnlockHeroCountTasks(HeroType heroid)
    {

        // The count of heroes with a non-negative level and the given hero are handled by two
        // independent chains, so one call can increment two entries. For example, a count of 3
        // with Hero2 increments both HeroCount3Complete and Hero2Complete.
        int heroCount = 0;
        for (int i = 0; i < DataCenter.Instance.GetData().HerosLevel.Length; i++)
        {
            if (DataCenter.Instance.GetData().HerosLevel[i] >= 0)
            {
                heroCount++;
            }
        }
        if (heroCount == 8)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount8Complete]++;
        else if (heroCount == 7)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount7Complete]++;
        else if (heroCount == 6)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount6Complete]++;
        else if (heroCount == 5)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount5Complete]++;
        else if (heroCount == 4)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount4Complete]++;
        else if (heroCount == 3)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount3Complete]++;
        else if (heroCount == 2)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroCount2Complete]++;
        // Hero0 maps to HeroNoneComplete; a hero value outside Hero0 to Hero7 increments nothing
        // in this chain.
        if (heroid == HeroType.Hero0)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.HeroNoneComplete]++;
        else if (heroid == HeroType.Hero1)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero1Complete]++;
        else if (heroid == HeroType.Hero2)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero2Complete]++;
        else if (heroid == HeroType.Hero3)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero3Complete]++;
        else if (heroid == HeroType.Hero4)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero4Complete]++;
        else if (heroid == HeroType.Hero5)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero5Complete]++;
        else if (heroid == HeroType.Hero6)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero6Complete]++;
        else if (heroid == HeroType.Hero7)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Hero7Complete]++;
        DataCenter.Instance.SaveData();
    }
    public static void UnlockEquipUpgradeTasks(int Count)
    {
        // Exact counts 1, 5, 10, 20 and 50 map to KillHero1Complete through KillHero5Complete; any
        // other count increments nothing.
        if (Count == 50)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillHero5Complete]++;
        else if (Count == 20)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillHero4Complete]++;
        else if (Count == 10)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillHero3Complete]++;
        else if (Count == 5)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillHero2Complete]++;
        else if (Count == 1)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.KillHero1Complete]++;
        DataCenter.Instance.SaveData();
    }
    public static void UnlockPetLevelTasks(PetTypes petid, int level)
    {
        // Level 5 increments a per-pet entry and sets the shared PetMaxLevel entry only while it
        // is still 0, so that entry goes from 0 to 1 once across all pets. Levels 4, 3 and 2
        // increment a shared PetUpGrade entry whatever the pet, and any other level increments
        // nothing.
        if (level == 5)
        {
            if (DataCenter.Instance.GetData().Taskbool[(int)TaskType.PetMaxLevel] == 0)
                DataCenter.Instance.GetData().Taskbool[(int)TaskType.PetMaxLevel]++;
            if (petid == PetTypes.type4)
                DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet4MaxLevel]++;
            else if (petid == PetTypes.type3)
                DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet3MaxLevel]++;
            else if (petid == PetTypes.type2)
                DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet2MaxLevel]++;
            else if (petid == PetTypes.type1)
                DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet1MaxLevel]++;
            else if (petid == PetTypes.type0)
                DataCenter.Instance.GetData().Taskbool[(int)TaskType.Pet0MaxLevel]++;
        }
        else if (level == 4)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.PetUpGrade4]++;
        }
        else if (level == 3)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.PetUpGrade3]++;
        }
        else if (level == 2)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.PetUpGrade2]++;
        }
        DataCenter.Instance.SaveData();
    }
    public static void UnlockSkillTasks(SkillType SkillId, int level, int skillcount)
    {
        // A skillcount of 0 selects the max-level path, which compares level with SkillManager's
        // maximum for that skill. Any other value ignores SkillId and level and matches only the
        // exact counts 1, 5, 10, 20 and 50.
        if (skillcount == 0)
        {
            if (level == SkillManager.Instance.GetSkillMaxLevel(SkillId))
            {
                // SkillAllMax goes from 0 to 1 once, on the first skill to reach its maximum
                // level.
                if (DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillAllMax] == 0)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillAllMax]++;
                // Each listed skill maps to its own entry; a skill not listed here increments
                // nothing beyond SkillAllMax.
                if (SkillId == SkillType.AutoAimRange)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillEnemySearch]++;
                else if (SkillId == SkillType.Avoid)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillEvade]++;
                else if (SkillId == SkillType.InvincibleTime)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillHelloFree]++;
                else if (SkillId == SkillType.MagicExplode)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillMaxDrift]++;
                else if (SkillId == SkillType.MagicRebirth)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillMagicRebirth]++;
                else if (SkillId == SkillType.MoveSpeed)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillMissTreader]++;
                else if (SkillId == SkillType.PickUpRange)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillMoneyMaster]++;
                else if (SkillId == SkillType.RP)
                    DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillReborn]++;
                
            }
        }
        else if (skillcount == 50)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillUpGrade50]++;
        }
        else if (skillcount == 20)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillUpGrade20]++;
        }
        else if (skillcount == 10)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillUpGrade10]++;
        }
        else if (skillcount == 5)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillUpGrade5]++;
        }
        else if (skillcount == 1)
        {
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SkillUpGrade1]++;
        }
        DataCenter.Instance.SaveData();
    }
    public static void UnlockPropUseTasks(int Count)
    {
        // Exact counts map 1 to Gold2, 10 to Gold3, and 50, 100, 200, 500 and 1000 to Gold4
        // through Gold8; a count of 20 increments nothing.
        if (Count == 1000)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold8]++;
        else if (Count == 500)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold7]++;
        else if (Count == 200)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold6]++;
        else if (Count == 100)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold5]++;
        else if (Count == 50)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold4]++;
        else if (Count == 10)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold3]++;
        else if (Count == 1)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.Gold2]++;
        DataCenter.Instance.SaveData();
    }
    public static void UnlockPetCallTasks(int Count)
    {
        // Exact counts map 1 to SignMoth1, and 10, 20, 50, 100, 200 and 500 to SignMoth3 through
        // SignMoth8; no count here reaches SignMoth2.
        if (Count == 500)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth8]++;
        else if (Count == 200)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth7]++;
        else if (Count == 100)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth6]++;
        else if (Count == 50)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth5]++;
        else if (Count == 20)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth4]++;
        else if (Count == 10)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth3]++;
        else if (Count == 1)
            DataCenter.Instance.GetData().Taskbool[(int)TaskType.SignMoth1]++;
        DataCenter.Instance.SaveData();
    }
}
