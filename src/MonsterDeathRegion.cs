/*
 * A region that never removes itself on contact. A Radial region slows the player for 3 seconds. A
 * Magic region deals 1 damage to the player and kills breakable monsters, doubling their
 * KillNumber first.
 */
using UnityEngine;

public class MonsterDeathRegion : MonsterBullet
{
    public RegionType regionType;


    protected override void OnHitPlayer()
    {
        if (regionType == RegionType.Radial)
        {
            GameManager.Instance.CurrentPlayer.SetSlowDownTime(3f);
        }
        else if (regionType == RegionType.Magic)
        {
            GameManager.Instance.CurrentPlayer.Damage(1, Vector3.zero);
        }
    }

    protected override void OnHitOther()
    {
    }

    protected override void OnHitMonster(Monster monster)
    {

        if (regionType == RegionType.Magic && monster.CanBreak)
        {
            monster.KillNumber *= 2;
            // Damage of OriginalLife + 1 is more than the monster's starting life.
            monster.Damage(monster.OriginalLife + 1, Vector3.zero);
        }
    }
}
