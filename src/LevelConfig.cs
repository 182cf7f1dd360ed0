/// <summary>
/// 一关的配置<br/>
/// 每个关卡一个LevelConfig<br/>
/// 因为没有Excel，所以用文本，主要可以强行把文本塞进UnityEngine.TextAsset里<br/>
/// 因为默认初始化类别的时候，数字默认是0，字符串类型的就是""<br/>
/// </summary>
public class LevelConfig
{
    #region data


    /// <summary>
    /// 对应的问题
    /// </summary>
    public int levelID;

    /// <summary>
    /// 关卡索引
    /// </summary>
    public int levelIndex;

    /// <summary>
    /// 关卡名称
    /// </summary>
    public string levelName;

    /// <summary>
    /// 关卡介绍文字
    /// </summary>
    public string MapExplain;

    /// <summary>
    /// 解锁需要的子弹数
    /// </summary>
    public int UnlockTake;

    /// <summary>
    /// 由LevelManager 根据levelID，加载的地图prefab
    /// </summary>
    public string mapName;

    /// <summary>
    /// 3星需要杀死的怪物数量
    /// </summary>
    public int StarScore1;

    /// <summary>
    /// 2星需要杀死的怪物数量
    /// </summary>
    public int StarScore2;

    /// <summary>
    /// 该关卡出现的怪物类型配置
    /// </summary>
    public levelMonsterConfig Monsters;


    #endregion
}

/// <summary>
/// 怪物配置
/// </summary>
public class levelMonsterConfig
{
    #region data

    /// <summary>
    /// 小怪的ID 
    /// </summary>
    public int[] smallMonsters;


    /// <summary>
    /// 中怪的ID 
    /// </summary>
    public int[] middleMonsters;

    /// <summary>
    /// 大怪的ID 
    /// </summary>
    public int[] bigMonsters;

    /// <summary>
    /// 金币怪的ID 
    /// </summary>
    public int MoneyMonster;

    /// <summary>
    /// 三个波次之后出现的boss
    /// </summary>
    public int Boss;

    #endregion
}
