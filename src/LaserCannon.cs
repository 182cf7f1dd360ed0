/*
 * An equipment gun whose damage is its base Damage plus a bonus read once at Start from the
 * current equipment level: Damage 10 with level value 5 gives 15.
 */
using UnityEngine;

public class LaserCannon : EquipGun
{
    public int AddDamage
    {
        get;
        set;
    }
    void Start()
    {
        AddDamage = (int)EquipManager.Instance.GetEquipConfig(GameManager.Instance.currentEquipType).Levels[GameManager.Instance.currentEquipLevel];
    }

    public override int GetDamage()
    {
        return Damage + AddDamage;
    }

   
}
