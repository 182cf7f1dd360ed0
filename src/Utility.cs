/*
 * Static helpers for scene objects: climbing to a Character component, applying a render queue or
 * layer to a hierarchy, combining renderer bounds, finding the nearest monster within a fixed
 * radius, and rolling a random chance.
 */
using UnityEngine;

public class Utility
{
    /// <summary>
    /// 往上查找角色脚本
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public static Character GetTopCharacterObject(GameObject go)
    {
        GameObject curGO = go;
        Character characterScript;
        // Checks go itself first, then each parent, stopping at the first Character found; if the
        // root has none, the result is null. So the nearest object with the component is returned,
        // not the topmost.
        while( ( characterScript = curGO.GetComponent<Character>() ) == null &&curGO.transform.parent!=null)
        {
            curGO = curGO.transform.parent.gameObject;
        }
        return characterScript;
    }

    /// <summary>
    /// 设置游戏对象渲染层次
    /// </summary>
    public static void SetGameObjectRenderQueue(GameObject gameObject,int queue)
    {
        // Covers go and its active descendants only; renderers on inactive children are skipped.
        Renderer[] renderers=gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers)
        {
            // Reading material gives each renderer its own material instance, and only that first
            // material's queue changes.
            r.material.renderQueue = queue;
        }
    }

    /// <summary>
    /// 设置游戏对象层次
    /// </summary>
    public static void SetGameObjectLayer(GameObject go,int LayerID)
    {
        // Includes go itself; children on inactive objects keep their old layer.
        Transform[] trans = go.GetComponentsInChildren<Transform>();

        foreach (Transform t in trans)
        {
            t.gameObject.layer = LayerID;
        }
    }

    /// <summary>
    /// 获取某个对象的包围盒
    /// </summary>
    public static Bounds GetCombineRenderBound(GameObject go)
    {
        var meshBounds = new Bounds();
        Renderer[] rds = go.GetComponentsInChildren<Renderer>();
        // GetComponentsInChildren returns an empty array when nothing is found, and then a
        // zero-size bounds at the origin is returned.
        if (rds == null || rds.Length == 0)
        {
            return meshBounds;
        }
        // Seeding with the first renderer keeps the origin out of the result, which a default
        // Bounds would pull in once it encapsulated anything.
        meshBounds = rds[0].bounds;
        foreach (Renderer r in rds)
        {
            meshBounds.Encapsulate(r.bounds);
        }
        return meshBounds;
    }


    public static GameObject GetNearestMonster(Monster character)
    {
        // The monster itself is not excluded: if its GameObject is a key in one of the lists, its
        // distance of 0 wins.
        return GetNearestMonster(character.transform.position);
    }

    public static GameObject GetNearestMonster(Vector3 position)
    {
        GameObject closestEnemy = null;
        // Compared against squared distances, so only monsters closer than 10 units can be
        // returned. A monster at 9 units gives 81 and is taken, one at 11 units gives 121 and is
        // ignored, and null results if nothing is closer.
        float shortestDistance = 100;

        foreach (GameObject gameObject in MonsterManager.Instance.smallMonsters.Keys)
        {
            // Destroyed objects compare equal to null in Unity, so stale keys are skipped.
            if (gameObject == null)
            {
                continue;
            }
            // The strict comparison keeps the earlier candidate on a tie, so groups searched first
            // win ties, and the Boss, checked last, wins only when strictly closer.
            if (shortestDistance > (gameObject.transform.position - position).sqrMagnitude)
            {
                shortestDistance = (gameObject.transform.position - position).sqrMagnitude;
                closestEnemy = gameObject;
            }
        }

        foreach (GameObject gameObject in MonsterManager.Instance.middleMonsters.Keys)
        {
            if (gameObject == null)
            {
                continue;
            }
            if (shortestDistance > (gameObject.transform.position - position).sqrMagnitude)
            {
                shortestDistance = (gameObject.transform.position - position).sqrMagnitude;
                closestEnemy = gameObject;
            }
        }

        foreach (GameObject gameObject in MonsterManager.Instance.bigMonsters.Keys)
        {
            if (gameObject == null)
            {
                continue;
            }
            if (shortestDistance > (gameObject.transform.position - position).sqrMagnitude)
            {
                shortestDistance = (gameObject.transform.position - position).sqrMagnitude;
                closestEnemy = gameObject;
            }
        }

        foreach (GameObject gameObject in MonsterManager.Instance.moneyMonsters.Keys)
        {
            if (gameObject == null)
            {
                continue;
            }
            if (shortestDistance > (gameObject.transform.position - position).sqrMagnitude)
            {
                shortestDistance = (gameObject.transform.position - position).sqrMagnitude;
                closestEnemy = gameObject;
            }
        }

        foreach (GameObject gameObject in MonsterManager.Instance.otherMonsters.Keys)
        {
            if (gameObject == null)
            {
                continue;
            }
            if (shortestDistance > (gameObject.transform.position - position).sqrMagnitude)
            {
                shortestDistance = (gameObject.transform.position - position).sqrMagnitude;
                closestEnemy = gameObject;
            }
        }

        if (MonsterManager.Instance.Boss != null)
        {
            if (shortestDistance > (MonsterManager.Instance.Boss.transform.position - position).sqrMagnitude)
            {
                shortestDistance = (MonsterManager.Instance.Boss.transform.position - position).sqrMagnitude;
                closestEnemy = MonsterManager.Instance.Boss;
            }
        }

        return closestEnemy;
    }

    public static bool Probability(float chance)
    {
        // The roll is 0 to 9999 because the int overload excludes its maximum. A chance of 0.25
        // gives the threshold 2500, so 2500 of 10000 rolls pass. Values of 1 or more always pass,
        // 0 or less never pass, and a chance below 0.0001 truncates to 0.
        int roll = Random.Range(0, 10000);
        return roll < (int)(chance * 10000);
    }

}
