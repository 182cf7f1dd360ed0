/*
 * A bouncing bullet that damages a character, then turns toward the closest other monster, as many
 * times as the current equipment level allows. It is destroyed when its bounces run out or no
 * other monster is left. Each bounce calls Bullet.StartFly again, which starts another lifetime
 * timer, but the first timer keeps running, so bounces never extend the bullet's life past its
 * first three seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class DunBullet : Bullet
{
    int Rebound
    {
        get;
        set;
    }
    void Start()
    {
        // The level value from the config is truncated toward zero, so a value of 2.7 gives 2
        // bounces.
        Rebound = (int)EquipManager.Instance.GetEquipConfig(GameManager.Instance.currentEquipType).Levels[GameManager.Instance.currentEquipLevel];
    }

    /// <summary>
    /// Unlike Bullet, Pierce is never checked here, and a collider with no character leaves the
    /// bullet flying.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyHandLayer)
            return;
        Character locMon = Utility.GetTopCharacterObject(other.gameObject);
        if (locMon != null)
        {
            locMon.Damage(parentWeapon.GetDamage(), flyDirection);

            if (Rebound > 0)
            {
                GameObject nearestMonster = GetNearestMonster(locMon.gameObject);
                if (nearestMonster != null)
                {
                    Vector3 dir = nearestMonster.transform.position - transform.position;
                    // Flattening the height keeps every bounce in the horizontal plane.
                    dir.y = 0;
                    StartFly(dir, parentWeapon);
                    Rebound--;
                }
                else
                {
                    GameObject.Destroy(gameObject);
                }
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// 获取monster最近的怪物，如果没有则为null,不包括monster自身及null值
    /// </summary>
    /// <returns></returns>
    public static GameObject GetNearestMonster(GameObject monster)
    {
        if (monster == null)
        {
            return null;
        }
        List<GameObject> allList = new List<GameObject>();
        allList.AddRange(MonsterManager.Instance.smallMonsters.Keys);
        allList.AddRange(MonsterManager.Instance.middleMonsters.Keys);
        allList.AddRange(MonsterManager.Instance.bigMonsters.Keys);
        allList.AddRange(MonsterManager.Instance.moneyMonsters.Keys);
        allList.AddRange(MonsterManager.Instance.otherMonsters.Keys);
        if (MonsterManager.Instance.Boss != null)
        {
            allList.Add(MonsterManager.Instance.Boss);
        }
        // Squared distances are compared, so no square roots are needed. The starting bound means
        // a monster 1000 or more units away (1,000,000 squared) is never chosen.
        float locMinDis = 1000000f;
        GameObject locResult = null;
        for (int i = 0, iMax = allList.Count; i < iMax; i++)
        {
            // Skips the struck monster and entries whose objects were destroyed, since Unity's
            // overloaded equality reports destroyed objects as null.
            if (allList[i] == monster || allList[i] == null)
            {
                continue;
            }
            float locCurAllDis = (allList[i].transform.position - monster.transform.position).sqrMagnitude;
            if (locMinDis > locCurAllDis)
            {
                locMinDis = locCurAllDis;
                locResult = allList[i];
            }
        }
        return locResult;
    }
}
