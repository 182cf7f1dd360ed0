/*
 * Holds the state of one run and the hooks around it: kill and gold counters, magic, runes that
 * summon a pet, temporary equip weapons with limited ammo, and purchase callbacks from the Android
 * activity. StartGame resets the counters and loads the selected level's scene. OnSceneLoaded then
 * spawns the hero and starts the camera, spawning and music systems. EndGame stops those systems
 * and destroys the scene, player and pet. Purchase requests go through the static DoBillToJave,
 * and OnBuyOk, OnBuyCancel and OnBuyFail each clear sBuyIndex.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    private int killNumber;

    private int goldNumber;

    public GreedPig GreedPigobj;

    private bool magicSetBefore;
    
    void Awake()
    {
        // Sets the backing magic property, not Magic, so the first-assignment flag in Magic is not
        // used up here.
        PetAddTime = 0f;

        magic = 6f;

        NotDoubleGold = true;
    }

    void Start()
    {
        Instance = this;
    }

    public int SelectLevelIndex { get; set; }

    /// <summary>
    /// Index of the purchase in progress, or -1 when none is pending. It is static so the static
    /// billing methods can share it.
    /// </summary>
    public static int sBuyIndex = -1;

    public int KillNumber
    {
        get
        {
            return killNumber;
        }
        set
        {
            killNumber = value;
            UIManager.Instance.gameUI.UpdateKillAndGoldNumberUI();
        }
    }

    public void AddGold(int addGold)
    {
        if (addGold == 0)
        {
            return;
        }
        // When doubling is active (NotDoubleGold false), the run's gold stays unchanged and twice
        // the amount goes to the pig instead. Adding 5 gives the pig 10.
        if(NotDoubleGold)
        {
            goldNumber += addGold;
        }
        else
        {
            GreedPigobj.PigGoldNumber += addGold * 2;
        }
            

        SoundManager.Instance.PlayUISoundIfEnabled(1);

        UIManager.Instance.gameUI.UpdateKillAndGoldNumberUI();
    }
    public int GoldNumber
    {
        get { return goldNumber; }
    }

    public float maxMagic { get; set; }

     public float magic { get; set; }

    public float PetAddTime { get; set; }

    public bool NotDoubleGold { get; set; }

    /// <summary>
    /// The first assignment only sets magicSetBefore and does not update the mana bar; every later
    /// assignment pushes the value to the UI. The flag is never cleared, so only the first
    /// StartGame value skips the bar.
    /// </summary>
    public float Magic
    {
        get { return magic; }
        set
        {
            magic = value;
            if (magicSetBefore)
            {
                UIManager.Instance.gameUI.MpbarChange(magic);
            }
            else
            {
                magicSetBefore = true;
            }
        }
    }

    public Player CurrentPlayer { get; set; }

    public void NewPlayer(int index)
    {
        // Picks the prefab by hero index. Init runs before OnSceneLoaded positions and arms the
        // player.
        GameObject obj = Instantiate(ResourcesManager.Instance.AllPlayers[index]) as GameObject;
        CurrentPlayer = obj.GetComponent<Player>();

        CurrentPlayer.Init();
    }

    public void StartGame()
    {
        // The saved level id is mapped through LevelConfig to a scene index.
        LevelConfig level = LevelManager.Instance.GetLevelConfig((LevelType)DataCenter.Instance.Selectedlevel);
        SceneManager.Instance.LoadScene(level.levelIndex);
        AutoAimManager.Instance.Begin();
        SoundManager.Instance.audioobj.SetActive(false);
        KillNumber = 0;
        goldNumber = 0;
        // Going through Runes refreshes the rune UI. With no pet and 0 runes, nothing is summoned.
        Runes = 0;
        // Starting magic is 6 plus 3 per MagicExplode level of the selected hero, so level 2 gives
        // 12. That value also becomes maxMagic.
        Magic = 6 + 3 * DataCenter.Instance.GetData().HeroSkillsLevel[(int)DataCenter.Instance.SelectedHero][(int)SkillType.MagicExplode];
        maxMagic = magic;
        currentEquipType = EquipType.EquipNone;

    }

    public void EndGame()
    {
        AutoAimManager.Instance.End();
        MonsterManager.Instance.End();
        RandomPositionGenerator.Instance.End();
        Destroy(Scene.CurrentScene.gameObject);
        Destroy(CurrentPlayer.gameObject);

        if(petGo!=null)
        {
            Destroy(petGo);
        }
        
    }

    public void OnSceneLoaded()
    {
        NewPlayer((int)DataCenter.Instance.SelectedHero);
        // The player must be placed before GameCameraManager.Begin, which reads its position.
        CurrentPlayer.transform.position = Scene.CurrentScene.PlayerStartPosition.position;
        // Switches to the hero's own weapon. Equip weapons replace it only through UseEquip.
        CurrentPlayer.ChangeWeapon(CurrentPlayer.PlayerID, true);
        AutoAimManager.Instance.SetRange(SkillManager.Instance.GetAutoAimDistance());
        PickupTrigger.Instance.SetPickRange(SkillManager.Instance.GetPickupRangeAdd());
        RandomPositionGenerator.Instance.Begin();
        GameCameraManager.Instance.Begin();
        MonsterManager.Instance.Begin(UIManager.Instance.selectLevelUI.difficulty);
        SoundManager.Instance.StopGameSound();
        SoundManager.Instance.PlayGameMusic();
    }

    public void Move(Vector3 direction)
    {
        if (Scene.CurrentScene != null && CurrentPlayer != null && CurrentPlayer.CanControl())
        {
            // Input is turned by the camera's rotation, flattened onto the ground and normalized.
            // Directions are therefore relative to the view, and speed does not depend on the
            // input's length.
            Vector3 finalMoveDir = Scene.CurrentScene.sceneCamera.transform.rotation * direction;
            finalMoveDir.y = 0f;
            finalMoveDir.Normalize();
            CurrentPlayer.Move(finalMoveDir);
        }
    }

    public void StopMove()
    {
        if (CurrentPlayer != null)
        {
            CurrentPlayer.StopMove();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector3 GetPlayerPosition()
    {
        // Decoys take priority: a Faker object comes first, then Skill4's fake position, and only
        // then the real player.
        if (Faker.Instance != null)
            return Faker.Instance.transform.position;
        if (Skill4.Enabled)
            return Skill4.FakePosition;
        return CurrentPlayer.transform.position;
    }

    #region 偷符系统
    int runes;
    public int Runes
    {
        get
        {
            return runes;
        }

        set
        {
            runes = value;
            UIManager.Instance.gameUI.UpdateRunesUI();

            // With no pet out, reaching 3 runes summons one. With a pet out, each rune adds 10
            // seconds to PetAddTime and the count goes back to 0, so 2 runes add 20 seconds.
            if (petGo == null)
            {
                if (runes >= 3)
                {
                    StartCoroutine(CallPet());
                }
            }
            else 
            {
                if (runes > 0)
                {
                    PetAddTime = 10f * runes + PetAddTime;
                    // Re-enters this setter with 0, which refreshes the UI and does nothing else.
                    Runes = 0;
                }
            }
        }
    }



    IEnumerator CallPet()
    {
        // Code before the first yield runs inside StartCoroutine, so petGo is set before the Runes
        // setter returns. Runes = 0 below re-enters the setter while petGo is still null, and with
        // 0 runes that does nothing.
        DataCenter.Instance.AddCallPetCount();
        SoundManager.Instance.PlayUISoundIfEnabled(6);
        Runes = 0;
        Vector3 randPos = RandomPositionGenerator.Instance.GetPlayerAroundRandomPosition();
        petGo = Instantiate(ResourcesManager.Instance.AllPets[DataCenter.Instance.SelectedPet]) as GameObject;
        petGo.transform.position = randPos;
        Pet pet = petGo.GetComponent<Pet>();
        // The Pet script and its NavMeshAgent stay off until 0.1 s after the object is placed at
        // the random position.
        pet.enabled = false;
        petGo.GetComponent<NavMeshAgent>().enabled = false;
        yield return new WaitForSeconds(0.1f);
        pet.enabled = true;
        petGo.GetComponent<NavMeshAgent>().enabled = true;
    }

    private const int MaxEquipBullet = 30;
    GameObject petGo;
    #endregion

    #region 装备系统

    public int currentEquipLeftBullet { get; set; }
    public int currentEquipLevel { get; set; }

    public float EquipLeftMAX;

    public EquipType currentEquipType { get; set; }

    public void UseEquip(EquipType equipType)
    {
        // Picking a different equip starts it at its owned level. Picking the current equip again
        // raises its level by one, up to GetEquipMaxLevel - 1. Ammo is refilled either way.
        if (equipType != currentEquipType)
        {
            currentEquipType = equipType;
            currentEquipLevel = DataCenter.Instance.GetData().OwnEquipsLevel[(int)equipType];
        }
        else if (currentEquipLevel < EquipManager.Instance.GetEquipMaxLevel(equipType) - 1)
        {
            currentEquipLevel++;
        }
       Weapon weapon = Instance.CurrentPlayer.ChangeWeapon((int)equipType, false);
        currentEquipLeftBullet = MaxEquipBullet;
        if (CurrentPlayer.PlayerID == (int)HeroType.Hero3 && equipType == EquipType.Type2)
        {
            // Hero3 with equip Type2 gets double ammo, 60 instead of 30.
            currentEquipLeftBullet *= 2;
        }
        UIManager.Instance.gameUI.AmmoSurplus.BarItemCount = currentEquipLeftBullet;
        UIManager.Instance.gameUI.AmmoSurplus.gameObject.SetActive(true);
        // Kept as the full ammo count for this pickup.
        EquipLeftMAX = currentEquipLeftBullet;

    }

    public bool OnEquipShoot()
    {
        // The count is the number of shots allowed. With 30 rounds, 30 calls return true, and the
        // next call restores the hero's own weapon and returns false.
        if (currentEquipLeftBullet > 0)
        {
            currentEquipLeftBullet--;
            UIManager.Instance.gameUI.AmmoSurplus.BarItemValue--;
            return true;
        }
        else
        {
            UIManager.Instance.gameUI.AmmoSurplus.gameObject.SetActive(false);
            CurrentPlayer.ChangeWeapon(CurrentPlayer.PlayerID, true);
            currentEquipType = EquipType.EquipNone;
            return false;
        }
    }

    public bool IsPlayerOwnEquip()
    {
        // Compares the hero id with the active equip's numeric id.
        return CurrentPlayer.PlayerID == (int)currentEquipType;
    }
    #endregion

    #region 計費
    public static void DoBillToJave(int index)
    {
        // Only one purchase can run at a time; a request made while another is pending is ignored.
        if (sBuyIndex != -1)
        {
            return;
        }

        sBuyIndex = index;
        if (canBuy(index))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Passes the index and this object's name to the activity's static DoBill.
            jo.CallStatic("DoBill", index, Instance.gameObject.name);
        }
        else
        {
            Main.Instance.ShowTips(1.0f, "你已经购买过了!", Color.yellow);
            // Clears the index so later requests are not blocked.
            sBuyIndex = -1;
        }
    }


    public static void QuitGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("QuitGame");
    }

    public static void MoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("MoreGame");
    }

    public void OnBuyOk()
    {
        // Indexes 2, 4, 10 and 11 record a buy flag, so canBuy refuses them later; the other
        // indexes can be bought again. Several branches add gold directly to the saved record and
        // bypass the Gold property.
        if (sBuyIndex == 1)
        {
            // 大宝
            DataCenter.Instance.AddProp(PropType.BigMine, 1);
            DataCenter.Instance.AddProp(PropType.DoubleGold, 1);
            DataCenter.Instance.AddProp(PropType.Faker, 1);
            DataCenter.Instance.AddProp(PropType.Life, 1);
            DataCenter.Instance.AddProp(PropType.Magic, 1);
            DataCenter.Instance.AddProp(PropType.Runes, 1);
            DataCenter.Instance.AddProp(PropType.SmallMine, 1);
            DataCenter.Instance.AddProp(PropType.SpiderWeb, 1);
            DataCenter.Instance.SaveData();
        }
        else if (sBuyIndex == 2)
        {
            // 宠物
            DataCenter.Instance.BuyPet(PetTypes.type0);
            DataCenter.Instance.BuyPet(PetTypes.type1);
            DataCenter.Instance.SaveData();
            saveBuyFlag(sBuyIndex);
        }
        else if (sBuyIndex == 3)
        {
            // 小宝
            DataCenter.Instance.AddProp(PropType.BigMine, 1);
            DataCenter.Instance.AddProp(PropType.SmallMine, 1);
            DataCenter.Instance.AddProp(PropType.Faker, 1);
            DataCenter.Instance.GetData().Gold += 5000;
            DataCenter.Instance.SaveData();
           
           
        }
        else if (sBuyIndex == 4)
        {
            // Raises Hero7 from -1 to 0 or from 0 to 1, and sets equip Type7 to level 8 outright.
            HeroManager.Instance.AddHeroLevel(HeroType.Hero7);
            DataCenter.Instance.setEquipLevel(EquipType.Type7, 8);
            saveBuyFlag(sBuyIndex);
        }
        else if (sBuyIndex == 5)
        {
            // Revives the current player with 3 seconds of protection and full magic, hides the
            // revive dialog and removes the greedy pig if one is present.
            Instance.CurrentPlayer.StartProtect(3f);
            SoundManager.Instance.PlayOpenUISound(true);
            UIManager.Instance.gameUI.ReviveDlg.SetActive(false);
            Instance.CurrentPlayer.Revive();
            Instance.Magic = Instance.maxMagic;
            SoundManager.Instance.PauseBackgroundSound(36 + DataCenter.Instance.Selectedlevel);
            UIManager.Instance.gameUI.PropGoldobj.SetActive(false);
            if(Instance.GreedPigobj!=null)
            {
                Destroy(Instance.GreedPigobj.gameObject);
            }
            Destroy(Instance.GreedPigobj);
        }
        else if (sBuyIndex == 6)
        {
            DataCenter.Instance.GetData().Gold += 5000;
            DataCenter.Instance.SaveData();
        }
        else if (sBuyIndex == 7)
        {
            DataCenter.Instance.GetData().Gold += 1000;
            DataCenter.Instance.SaveData();
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
        }
        else if (sBuyIndex == 8)
        {
            DataCenter.Instance.GetData().Gold += 10000;
            DataCenter.Instance.SaveData();
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
        }
        else if (sBuyIndex == 9)
        {
            DataCenter.Instance.GetData().Gold += 100000;
            DataCenter.Instance.SaveData();
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
        }
        else if (sBuyIndex == 10)
        {
            DataCenter.Instance.GetData().Gold += 8888;
            DataCenter.Instance.SaveData();
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
            saveBuyFlag(sBuyIndex);
        }
        else if (sBuyIndex == 11)
        {
            DataCenter.Instance.GetData().Gold += 88888;
            DataCenter.Instance.SaveData();
            UIManager.Instance.commonUI.UpdateGoldAndKillLabel();
            saveBuyFlag(sBuyIndex);
        }
        // Cleared at the end whichever index was handled, including indexes no branch matches.
        sBuyIndex = -1;
    }

    public static void saveBuyFlag(int index)
    {
        // PlayerPrefs.Save writes the flag to disk immediately.
        PlayerPrefs.SetInt("buyFlag" + index, 1);
        PlayerPrefs.Save();
    }

    public static bool canBuy(int index)
    {
        // A missing key counts as not bought.
        return PlayerPrefs.GetInt("buyFlag" + index, 0) != 1;
    }

    public void OnBuyCancel()
    {
        sBuyIndex = -1;
    }

    public void OnBuyFail()
    {
        sBuyIndex = -1;
    }

    #endregion
}
