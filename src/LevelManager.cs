/*
 * Reads every level's LevelConfig from one JSON TextAsset in Start and hands them out by index,
 * for example to MonsterManager when a level begins.
 */
using UnityEngine;
using Newtonsoft.Json;


public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

  
    public TextAsset LevelConfig;

    /// <summary>
    /// 所有关卡的配置文件
    /// </summary>
    private LevelConfig[] AllLevelConfigs;

    void Start()
    {
        Instance = this;

        AllLevelConfigs = JsonConvert.DeserializeObject<LevelConfig[]>(LevelConfig.text);
    }

    public int GetLevelCount()
    {
        return AllLevelConfigs.Length;
    }

    public LevelConfig GetLevelConfig(LevelType lt)
    {
        // The LevelType value is used as the array index, so enum values must match the order of
        // entries in the JSON; an out-of-range value throws.
        return AllLevelConfigs[((int)lt)];
    }
}
