/*
 * An area that slows every enemy-layer monster while it overlaps, keeping them in a list so the
 * slow is lifted when they leave or when the area is destroyed. When the lvjuren hero uses Type3
 * equipment, the area also deals 20 damage every second to every monster in the list, starting at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamaBomb : MonoBehaviour
{
    bool lvjurenUse;
    void Start()
    {
        lvjurenUse = GameManager.Instance.CurrentPlayer.PlayerID == (int)playerType.lvjuren && GameManager.Instance.currentEquipType == EquipType.Type3;
        if (lvjurenUse)
        {
            InvokeRepeating("Dmage", 0, 1);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerManager.EnemyLayer)
        {
            return;
        }
        Monster locMon = Utility.GetTopCharacterObject(other.gameObject) as Monster;
        if (locMon != null)
        {
            locMon.SlowDown = true;
            // Each entering collider adds one entry and each exit removes one matching entry.
            allInnerMonsters.Add(locMon);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != LayerManager.EnemyLayer)
        {
            return;
        }
        Monster locMon = Utility.GetTopCharacterObject(other.gameObject) as Monster;
        if (locMon != null)
        {
            locMon.SlowDown = false;
            allInnerMonsters.Remove(locMon);
        }
    }

    void OnDestroy()
    {
        // Lifts the slow from monsters still inside, so nothing stays slowed after the area is
        // gone.
        for (int i = 0; i < allInnerMonsters.Count; i++)
        {
            if (allInnerMonsters[i] != null)
            {
                allInnerMonsters[i].SlowDown = false;
            }
        }
    }

    List<Monster> allInnerMonsters = new List<Monster>();

    void Dmage()
    {
        for (int i = 0; i < allInnerMonsters.Count; i++)
        {
            // Destroyed monsters stay in the list until an exit removes them, so the null check
            // skips them.
            if (allInnerMonsters[i] != null)
            {
                allInnerMonsters[i].Damage(20, Vector3.zero);
            }
        }
    }

}
