/*
 * Runs the monster side of a level. Begin reads the level's config and starts a wave. Each wave
 * repeatedly spawns small, middle, big and money monsters at scene spawn points, opens the big and
 * money quotas after 30 seconds of the player being alive, and spawns a boss after 60 more.
 * Killing the boss starts the next wave, and End destroys everything. Living monsters sit in five
 * dictionaries by category, props drop on their own timer, and scripts can register to hear of
 * deaths of monsters made by GenerateMonsterAround.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour {

    #region static values

    /// <summary>
    /// Seconds between prop drops; the first drop also comes this long after each wave starts,
    /// because StartWave re-registers the timer.
    /// </summary>
    public const float GeneratePropRate = 15f;

    public static MonsterManager Instance;

    #endregion

    #region serialized values

    /// <summary>
    /// 每秒会判定是否新激活怪物的发生
    /// </summary>
    public int NewMonsterRate = 1;
    /// <summary>
    /// 正常怪物上限
    /// </summary>
    public int MaxNormalMonsterCap = 20;
    /// <summary>
    /// Base caps on living monsters per category; the middle and big caps grow with the wave
    /// number, while the small and money caps stay fixed.
    /// </summary>
    public int BaseSmallMonsterCap = 15;
    public int BaseMiddleMonsterCap = 5;
    public int BaseBigMonsterCap = 1;
    public int BaseMoneyMonsterCap = 2;
    /// <summary>
    /// 金币怪最大产生数量
    /// </summary>
    public int MaxMoneyMonsterOneWave = 10;
    /// <summary>
    /// 大怪最大产生数量
    /// </summary>
    public int MaxBigMonsterOneWave = 5;

    #endregion

    /// <summary>
    /// Each dictionary maps a monster to itself and works as a set with fast ContainsKey and
    /// Remove.
    /// </summary>
    public Dictionary<GameObject, GameObject> smallMonsters = new Dictionary<GameObject, GameObject>();//小怪容器
    public Dictionary<GameObject, GameObject> middleMonsters = new Dictionary<GameObject, GameObject>();//中怪容器
    public Dictionary<GameObject, GameObject> bigMonsters = new Dictionary<GameObject, GameObject>();//大怪容器
    public Dictionary<GameObject, GameObject> moneyMonsters = new Dictionary<GameObject, GameObject>();//金币容器
    public Dictionary<GameObject, GameObject> otherMonsters = new Dictionary<GameObject, GameObject>();//除了有上面所说的之外的

    List<int> MonsterTypes = new List<int>();
    List<GameObject> currentSceneProps = new List<GameObject>();
    /// <summary>
    /// GameObjects that receive OnMonsterDeath through SendMessage; a duplicate registration gets
    /// the message once per entry.
    /// </summary>
    List<GameObject> RegisteredMonsterDeathEvents = new List<GameObject>();
    /// <summary>
    /// Per-wave quotas; they stay at zero until the 30-second mark, so no big or money monsters
    /// appear early in a wave.
    /// </summary>
    int RemainMoneyMonster = 0;
    int RemainBigMonster = 0;
    LevelConfig currentLevelConfig;//每一关拉下来的信息
    int currentWave = 0;

    /// <summary>
    /// 当前关统计出当前的波数
    /// </summary>
    public int CurrentWave
    {
        get { return currentWave; }
    }

    // Use this for initialization
    void Start () {
        Instance = this;

    }

    /// <summary>
    /// 怪物管理器开始工作
    /// </summary>
    /// <param name="difficulty"></param>
    public void Begin(int difficulty)
    {
        //1.得到当前关的配置信息
        currentLevelConfig = LevelManager.Instance.GetLevelConfig((LevelType)(DataCenter.Instance.Selectedlevel));
        // StartWave adds one, so the first wave number equals difficulty; with difficulty 0 the
        // first wave is 0 and GenerateMonsters makes one attempt per tick.
        currentWave = -1+difficulty;
        StartWave();
    }
	
    /// <summary>
    /// 开始赛一波
    /// </summary>
    void StartWave()
    {
        CancelInvoke("GenerateMonsters");
        // Cancels every Invoke on this component, including the prop timer, which the next line
        // restarts.
        CancelInvoke();
        InvokeRepeating("GenerateProp", GeneratePropRate, GeneratePropRate);
        StopCoroutine("WaveProcedure");
        StopCoroutine("WaitForTimePlayerNotDeath");
        // Stops the previous wave's procedure and its nested waits, so only the new wave's
        // procedure runs.
        StopAllCoroutines();
        currentWave += 1; 
        RemainMoneyMonster = 0;
        RemainBigMonster = 0;
        StartCoroutine("WaveProcedure");
    }

    /// <summary>
    /// 波次执行工作
    /// </summary>
    private IEnumerator WaveProcedure()
    {
        // Spawns every NewMonsterRate seconds, starting at once, until the boss appears.
        InvokeRepeating("GenerateMonsters", 0, NewMonsterRate);
        // Nested coroutine started by name, so StopAllCoroutines in StartWave or End also ends it.
        yield return StartCoroutine("WaitForTimePlayerNotDeath", 30);
        RemainBigMonster = MaxBigMonsterOneWave;
        RemainMoneyMonster = MaxMoneyMonsterOneWave;
        SoundManager.Instance.PlayUISoundIfEnabled(11);
        //产生部分大怪和钱怪
        yield return StartCoroutine("WaitForTimePlayerNotDeath", 60);
        // At 90 seconds of alive time the boss spawns and regular spawning stops; the wave only
        // moves on when the boss dies.
        NewBoss();
        CancelInvoke("GenerateMonsters");

    }

    /// <summary>
    /// 等待英雄没挂掉的时间，比如说一波怪物出现的时间。
    /// </summary>
    IEnumerator WaitForTimePlayerNotDeath(float waitTime)
    {
        float time = 0;
        Player curPlayer = GameManager.Instance.CurrentPlayer;
        // Counts only frames in which the player is alive, using scaled deltaTime, so time spent
        // dead pauses the wave clock; the player is read once when the wait begins.
        while (time < waitTime)
        {
            yield return null;
            if (!curPlayer.IsDead())
            {
                time += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// 怪物管理器结束工作
    /// </summary>
    public void End()
    {
        CancelInvoke();
        StopAllCoroutines();
        StopCoroutine("WaveProcedure");
        //清空场景中现有的怪物
        DestroyMonsters(smallMonsters);
        DestroyMonsters(middleMonsters);
        DestroyMonsters(bigMonsters);
        DestroyMonsters(moneyMonsters);
        DestroyMonsters(otherMonsters);
        //清空boss怪
        Destroy(Boss);
        //清除掉落物
        DestroyAllSceneProp();
        UIManager.Instance.gameUI.bosstips.SetActive(false);
    }

    /// <summary>
    /// 清空怪物容器中所有的怪物
    /// </summary>
    void DestroyMonsters(Dictionary<GameObject, GameObject> Monsters)
    {
        // Destroy does not touch the dictionary, so iterating Keys is fine; Clear then drops the
        // references.
        foreach(var m in Monsters.Keys)
        {
            Destroy(m);
        }
        Monsters.Clear();
    }

    #region 属性部分

    public GameObject Boss { get; set; }

    #endregion

    #region 怪物容量计算

    /// <summary>
    /// 小怪的最大容量，未来可能需要额外配置。目前配置方式随便。
    /// </summary>
    int GetSmallMonsterCapacity()
    {
        return BaseSmallMonsterCap;
    }

    /// <summary>
    /// 中怪的最大容量
    /// </summary>
    int GetMiddleMonsterCapcity()
    {
        // Grows by one per wave: with default settings, wave 2 allows 5 + 2 = 7 middle monsters.
        return BaseMiddleMonsterCap + currentWave;
    }

    /// <summary>
    /// 大怪的最大容量
    /// </summary>
    int GetBigMonsterCapcity()
    {
        // Wave 2 allows 1 + 2 = 3 big monsters, still limited by RemainBigMonster.
        return BaseBigMonsterCap + currentWave;
    }

    /// <summary>
    /// 钱怪的最大容量
    /// </summary>
    int GetMoneyMonsterCapcity()
    {
        return BaseMoneyMonsterCap;
    }

    #endregion


    #region 怪物生成部分(该部分是核心部分)
    /// <summary>
    /// 得到当前所有普通怪的和
    /// </summary>
    int GetCurrentNormalMonsterCount()
    {
        return smallMonsters.Count + middleMonsters.Count + bigMonsters.Count;
    }

    /// <summary>
    /// 判断普通的怪，如小中大是否达到了最大上限
    /// </summary>
    bool CanNewNormalMonster()
    {
        // Money, other and boss monsters don't count toward MaxNormalMonsterCap.
        return GetCurrentNormalMonsterCount() < MaxNormalMonsterCap;
    }

    /// <summary>
    /// 为新产生的怪物选择出生点 从地图上随机选择一个点出来
    /// </summary>
    Vector3 GetRandomBornPosition()
    {
        Transform[] bornPoints = Scene.CurrentScene.MonsterRebornPositions;
        // The integer Range excludes its max, so every spawn point can be chosen; an empty array
        // throws.
        int posIndex = UnityEngine.Random.Range(0, bornPoints.Length);
        return bornPoints[posIndex].position;
    }

    /// <summary>
    /// 怪物生成的入口
    /// </summary>
    void GenerateMonsters()
    {
        if (currentLevelConfig.Monsters == null || GameManager.Instance.CurrentPlayer.IsDead())
        {
            return;
        }

        // Higher waves make more attempts per tick: wave 2 runs three attempts every
        // NewMonsterRate seconds, and each attempt spawns at most one monster.
        int currentWaveCount = currentWave + 1;
        for (int i = 0; i < currentWaveCount; ++i)
        {
            _GenerateMonsters();
        }

    }

    void _GenerateMonsters()
    {
        List<int> monsterList = new List<int>();
        // Types 0 to 3 map to big, middle, small and money in TryNewMonsterType.
        int monsterTypeCount = 4;
        //随机处理怪的类型
        for (int i = 0; i < monsterTypeCount; ++i)
        {
            monsterList.Add(i);
        }

        // Draws types without replacement and stops at the first success, so each type is tried at
        // most once per attempt, in random order.
        for (int i = 0; i < monsterTypeCount; ++i )
        {
            int type = monsterList[UnityEngine.Random.Range(0, monsterList.Count)];
            monsterList.Remove(type);
            if (TryNewMonsterType(type))
            {
                break;
            }
        }
    }

    /// <summary>
    /// 激活怪物
    /// </summary>
    bool TryNewMonsterType(int type)
    {
        // Money monsters are checked before the normal cap, so they can spawn while small, middle
        // and big are full.
        if (type == 3)
        {
            return TryNewMoneyMonster();
        }
        if (!CanNewNormalMonster())
        {
            return false;
        }
        if (type == 0)
        {
            return TryNewBigMonster();
        }
        else if (type == 1)
        {
            return TryNewMiddleMonster();
        }
        else if (type == 2)
        {
            return TryNewSmallMonster();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 产生新的小怪
    /// </summary>
    bool TryNewSmallMonster()
    {
        if (smallMonsters.Count >= GetSmallMonsterCapacity())
        {
            return false;
        }
        // The level's small list must be non-empty; each ID indexes
        // ResourcesManager.Instance.AllMonsters.
        int[] smallMonsterIDs = currentLevelConfig.Monsters.smallMonsters;
        int ID = smallMonsterIDs[UnityEngine.Random.Range(0, smallMonsterIDs.Length)];

        GameObject newMonster = GameObject.Instantiate(ResourcesManager.Instance.AllMonsters[ID]) as GameObject;

        newMonster.transform.position = GetRandomBornPosition();
        smallMonsters.Add(newMonster, newMonster);
        return true;
    }

    /// <summary>
    /// 产生新的中怪
    /// </summary>
    bool TryNewMiddleMonster()
    {
        if (middleMonsters.Count >= GetMiddleMonsterCapcity())
        {
            return false;
        }
        int[] middleMonsterIDs = currentLevelConfig.Monsters.middleMonsters;
        int ID = middleMonsterIDs[UnityEngine.Random.Range(0, middleMonsterIDs.Length)];
        GameObject newMonster = GameObject.Instantiate(ResourcesManager.Instance.AllMonsters[ID]) as GameObject;
        newMonster.transform.position = GetRandomBornPosition();
        middleMonsters.Add(newMonster, newMonster);
        return true;
    }

    /// <summary>
    /// 产生新的大怪
    /// </summary>
    bool TryNewBigMonster()
    {
        // Needs both room under the wave-scaled cap and remaining quota; each spawn uses one of
        // the MaxBigMonsterOneWave allowed per wave.
        if (bigMonsters.Count >= GetBigMonsterCapcity() || RemainBigMonster <= 0)
        {
            return false;
        }
        int[] bigMonsterIDs = currentLevelConfig.Monsters.bigMonsters;
        int ID = bigMonsterIDs[UnityEngine.Random.Range(0, bigMonsterIDs.Length)];
        GameObject newMonster = GameObject.Instantiate(ResourcesManager.Instance.AllMonsters[ID]) as GameObject;
        newMonster.transform.position = GetRandomBornPosition();
        bigMonsters.Add(newMonster, newMonster);
        RemainBigMonster--;

        return true;
    }

    /// <summary>
    /// 产生新的钱
    /// </summary>
    bool TryNewMoneyMonster()
    {
        // At most GetMoneyMonsterCapcity alive at once and MaxMoneyMonsterOneWave per wave.
        if (moneyMonsters.Count >= GetMoneyMonsterCapcity() || RemainMoneyMonster <= 0)
        {
            return false;
        }
        int ID = currentLevelConfig.Monsters.MoneyMonster;
        GameObject newMonster = GameObject.Instantiate(ResourcesManager.Instance.AllMonsters[ID]) as GameObject;
        newMonster.transform.position = GetRandomBornPosition();
        moneyMonsters.Add(newMonster, newMonster);
        RemainMoneyMonster--;
        return true;

    }

    /// <summary>
    /// 新出现boss
    /// </summary>
    void NewBoss()
    {
        int ID = currentLevelConfig.Monsters.Boss;
        // The boss goes into no container, so it doesn't count toward caps and is tracked only
        // through the Boss property.
        GameObject NewMonster = Instantiate(ResourcesManager.Instance.AllMonsters[ID]) as GameObject;
        Boss = NewMonster;
        Boss.transform.position = GetRandomBornPosition();
        UIManager.Instance.gameUI.bosstips.SetActive(true);
    }

    /// <summary>
    /// 怪物死亡包括boss死亡情况
    /// </summary>
    public void OnMonsterDeath(Monster monster)
    {
        // Identified by reference; a boss death restarts the wave cycle through StartWave, which
        // also restarts the prop timer and clears the quotas.
        if (Boss == monster.gameObject)
        {
            SoundManager.Instance.PlayShortSound(4, monster.transform.gameObject);
            UIManager.Instance.gameUI.bosstips.SetActive(false);
            StartWave();
        }
        else
        {
            SoundManager.Instance.PlayShortSound(5, monster.transform.gameObject);
            // Removed from the first container that holds it; only monsters in otherMonsters
            // notify registered listeners.
            if (smallMonsters.ContainsKey(monster.gameObject))
            {
                smallMonsters.Remove(monster.gameObject);
            }
            else if (middleMonsters.ContainsKey(monster.gameObject))
            {
                middleMonsters.Remove(monster.gameObject);
            }
            else if (bigMonsters.ContainsKey(monster.gameObject))
            {
                bigMonsters.Remove(monster.gameObject);
            }
            else if (moneyMonsters.ContainsKey(monster.gameObject))
            {
                moneyMonsters.Remove(monster.gameObject);
            }
            else if (otherMonsters.ContainsKey(monster.gameObject))
            {
                otherMonsters.Remove(monster.gameObject);
                // Listeners are notified before the Destroy below, so the monster's GameObject is
                // still valid while the messages run.
                TrigerDeathEvent(monster);
                
            }
        }
        // Destroyed even when it is found in no container.
        Destroy(monster.gameObject);
        GameCameraManager.Instance.Shake(1);
    }

    #endregion

    #region 道具怪物
    /// <summary>
    /// 产生道具 该现象几十秒产生一次。
   /// </summary>
    void GenerateProp()
    {

        if (GameManager.Instance.CurrentPlayer.IsDead())
        {
            return;
        }

        //随机道具位置
        List<Vector3> propBornPositions = Scene.CurrentScene.GetAllPropBornPositions();
        Vector3 PropPos;
        // Falls back to a random spot near the player when the scene defines no prop spawn points.
        if (propBornPositions.Count > 0)
        {
            PropPos = propBornPositions[UnityEngine.Random.Range(0, propBornPositions.Count)];
        }
        else
        {
            PropPos = RandomPositionGenerator.Instance.GetPlayerAroundRandomPosition();
        }
        //随机这次产生何种类型的道具
        int propType = UnityEngine.Random.Range(-1, 2);   // -1为魔珠 0,1为装备部位

        GameObject sceneObject;
        // Range(-1, 2) yields -1, 0 or 1, so a rune drops one time in three.
        if(propType == -1)
        {
            sceneObject = GameObject.Instantiate(ResourcesManager.Instance.RuneGO) as GameObject;
        } 
        else
        {
            // 0 and 1 select one of the hero's equipped slots, whose EquipType value indexes
            // AllEquipSceneProps.
            EquipType equipTypeIndex = DataCenter.Instance.GetUsedEquip(DataCenter.Instance.SelectedHero, propType);

            sceneObject = GameObject.Instantiate(ResourcesManager.Instance.AllEquipSceneProps[(int)equipTypeIndex]) as GameObject;
        }
       
        Vector3 cameraForward = Scene.CurrentScene.sceneCamera.transform.forward;
        // Rotates the prop to face against the camera's forward, so its front points back at the
        // camera.
        sceneObject.transform.localRotation = Quaternion.LookRotation(-cameraForward, Vector3.up);
        

        SoundManager.Instance.PlayUISoundIfEnabled(2);
        sceneObject.transform.position = PropPos;
        // Tracked so End can clear leftovers; DestroySceneProp removes a prop from this list as
        // well as destroying it.
        currentSceneProps.Add(sceneObject);
    }

    /// <summary>
    /// 销毁所有道具Go
    /// </summary>
    void DestroyAllSceneProp()
    {
        foreach (GameObject g in currentSceneProps)
        {
            Destroy(g);
        }
        currentSceneProps.Clear();
    }

    /// <summary>
    /// 销毁指定的道具
    /// </summary>
    public void DestroySceneProp(GameObject sceneProp)
    {
        currentSceneProps.Remove(sceneProp);
        Destroy(sceneProp);
    }
    
    #endregion

    #region 怪物死亡事件部分

    /// <summary>
    /// 其他脚本想监听怪物的死亡，可通过该函数注册。通常在Other容器里会注册
    /// 必须实现 OnMonsterDeath()方法，会被SendMessage调用。
    /// </summary>
    public void RegisterMonsterDeathEvent(bool isRegister, GameObject go)
    {
        if (isRegister)
        {
            // Duplicates are allowed and Remove drops only the first match, so registrations come
            // in pairs, as in MonsterCallSkill's Start and OnDestroy.
            RegisteredMonsterDeathEvents.Add(go);
        }
        else
        {
            RegisteredMonsterDeathEvents.Remove(go);
        }
    }

    /// <summary>
    /// 触发怪物死亡，通常在Other容器里会发生
    /// </summary>
    void TrigerDeathEvent(Monster monster)
    {
        for (int i = 0; i < RegisteredMonsterDeathEvents.Count; ++i)
        {
            // Each listener needs an OnMonsterDeath(GameObject) receiver; by default SendMessage
            // logs an error when none exists.
            RegisteredMonsterDeathEvents[i].SendMessage("OnMonsterDeath", monster.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// 在位置的周围随机产生怪物 怪物会随机出现在position周围range范围内
    /// </summary>
    public List<GameObject> GenerateMonsterAround(Vector3 position, int monsterID, int count, float range)
    {
        GameObject monsterTemplate = ResourcesManager.Instance.AllMonsters[monsterID];
        List<GameObject> ret = new List<GameObject>();

        // Direction from the player to the spawn center, used to keep new monsters on the far
        // side.
        Vector3 playerToPosition = position - GameManager.Instance.CurrentPlayer.transform.position;
        for (int i = 0; i < count; ++i)
        {
            GameObject newMonster = GameObject.Instantiate(monsterTemplate) as GameObject;
            
            Vector3 newMonsterPos = RandomPositionGenerator.Instance.GetRandomPosition(position, range, range, false);
           
            // A point on the player's side is mirrored through position: with position at the
            // origin, the player at (-5,0,0) and a point at (-1,0,1), the dot is -5, so the point
            // becomes (1,0,-1).
            if (Vector3.Dot(playerToPosition, (newMonsterPos - position)) < 0)
            {
                newMonsterPos += (2f * (position - newMonsterPos));
            }
           
            newMonster.transform.position = newMonsterPos;
           
            // All spawns here go into otherMonsters, so their deaths reach registered listeners
            // and they sit outside the normal cap.
            otherMonsters.Add(newMonster, newMonster);
            ret.Add(newMonster);
            
        }
        return ret;
    }
    public void DelayShowGameObject(GameObject go, float delayTime)
    {
        // Runs on the manager so the delay survives the caller's GameObject being destroyed.
        StartCoroutine(_DelayShowGameObject(go, delayTime));
    }

    IEnumerator _DelayShowGameObject(GameObject go, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        go.SetActive(true);
    }

}
