using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

public class Data
{
    public int Gold;
    public int SignCount = -1;
    public int Kill;
    public int SignTime;
    public int LeaderID;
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
    public List<int[]> AllHeroUsedEquips = new List<int[]>();
    

    public int SelectedPet = 4;

    public float Soundvalue = 1f;
    public float Musicvalue = 1f;
    public Data(bool init)
    {
        for (int i=0;i<22;i++)
        {
            int[] _HeroSkillLevel = new int[8];
            HeroSkillsLevel.Add(_HeroSkillLevel);
            for (int j=0;j<8;j++)
            {
                _HeroSkillLevel[j] = 0;
            }
            int[] EquipSlot = new int[2];
            EquipSlot[0] = 0;
            EquipSlot[1] = 4;
            AllHeroUsedEquips.Add(EquipSlot);

        }
       HerosLevel = new int[22]; 
       for(int shelf=0;shelf<22; shelf++)
        {
            HerosLevel[shelf] = -1;
        }
        HerosLevel[0] = 0;
        HerosLevel[1] = 0;
        HerosLevel[2] = 0;
        HerosLevel[3] = 0;
        AdvanceParts = new int[22];
        levelsUnlock = new bool[16];
        //第一关解锁
        levelsUnlock[0] = true;

        OwnEquipsLevel = new int[8];
        for (int index = 0; index < OwnEquipsLevel.Length; index++)
        {
            OwnEquipsLevel[index] = -1;
        }
        OwnEquipsLevel[0] = 0;
        OwnEquipsLevel[4] = 0;
        OwnEquipsLevel[1] = 0;
        OwnEquipsLevel[3] = 0;
        OwnProps = new int[8];
        HiSScore = new int[16];
        MapDifficulty = new int[16];
        for (int item = 0; item < HiSScore.Length; item++)
        {
            HiSScore[item] = -1;
            MapDifficulty[item] = 0;
        }
        HiSScore[0] = 0;
        InitPetData();
        Taskbool = new int[100];
        for (int i=0;i<100;i++)
        {
            Taskbool[i] = 0;
        }
    }
    public Data()
    {
        InitPetData();
    }

    private void InitPetData()
    {
        //宠物
        PetsUnlock = new int[5];
        for (int index = 0; index < PetsUnlock.Length; index++)
        {
            PetsUnlock[index] = -1;
        }
        PetsUnlock[4] = 0;
        PetsUnlock[2] = 0;
        PetsUnlock[3] = 0;
    }

}
