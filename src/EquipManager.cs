/*
 * Loads equip definitions from a JSON TextAsset in Start and answers questions that combine them
 * with the saved equip levels in DataCenter. The JSON array is indexed by EquipType. A level
 * stored in Data indexes both Levels and UpgradePrice.
 */
using UnityEngine;
using Newtonsoft.Json;

public class EquipConfig
{
    public int EquipID;
    public int Price;
    /// <summary>
    /// One entry per level, so its length is the number of levels the equip can have.
    /// </summary>
    public float[] Levels;
    public int[] UpgradePrice;
    public string Name;
    public string EquipSpriteName;
    public string EquipDesc;
}

public class EquipManager : MonoBehaviour
{
    public static EquipManager Instance;
    public TextAsset equipConfig;
    private EquipConfig[] allEquipConfig;

    void Start()
    {
        Instance = this;
        allEquipConfig = JsonConvert.DeserializeObject<EquipConfig[]>(equipConfig.text);
    }
    public EquipConfig GetEquipConfig(EquipType equipType)
    {
        return allEquipConfig[(int)equipType];
    }

    public bool CanUpgrade(EquipType equip)
    {
        EquipConfig config = GetEquipConfig(equip);
        int currentEquipLevel = DataCenter.Instance.GetData().OwnEquipsLevel[(int)equip];
        // The equip must be owned and a next level must exist. With five Levels, level 3 can
        // upgrade to 4 and level 4 cannot.
        return currentEquipLevel >= 0 && currentEquipLevel + 1 < config.Levels.Length;
    }

    public int GetEquipUpgradePrice(EquipType equip)
    {
        if (CanUpgrade(equip))
        {
            EquipConfig config = GetEquipConfig(equip);
            int currentEquipLevel = DataCenter.Instance.GetData().OwnEquipsLevel[(int)equip];
            // The price is the one for the level being reached. The -1 below means no upgrade is
            // possible.
            return config.UpgradePrice[currentEquipLevel + 1];
        }
        return -1;
    }

    public bool CanEquip(EquipType equip, int slotIndex)
    {
        int currentEquipLevel = DataCenter.Instance.GetData().OwnEquipsLevel[(int)equip];
        // True unless the selected hero already shows this equip in that slot.
        return !(DataCenter.Instance.GetUsedEquip(DataCenter.Instance.SelectedHero, slotIndex) == equip);
    }

    public int GetEquipMaxLevel(EquipType equip)
    {
        return GetEquipConfig(equip).Levels.Length;
    }
}
