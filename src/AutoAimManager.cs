/*
 * Keeps a sphere trigger centred on the current player and uses it to track which monsters are in
 * range for auto-aim. Trigger enter and exit add and remove monsters, and death commands remove
 * them through RemoveMonster. While Begin has switched aiming on and the player is firing, each
 * frame picks the nearest tracked monster, turns the player toward it and stores it in
 * CurrentAimedMonster. End and OnPlayerDead clear that target.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoAimManager : MonoBehaviour
{
    static public AutoAimManager Instance;
    /// <summary>
    /// Filled only by trigger callbacks. Entries can become Unity-null when a monster is destroyed
    /// without leaving the trigger, so readers must skip them.
    /// </summary>
    List<Monster> allRangeMonsters = new List<Monster>();

    void Start()
    {
        Instance = this;
    }

    Monster FindAutoAimMonster()
    {
        if(allRangeMonsters.Count == 0)
        {
            return null;
        }
        // Nearest so far. The distance is squared on the XZ plane, so height is ignored and no
        // square root is needed: offsets (3, 4) and (5, 0) both give 25.
        Monster monster = null;
        float Mindistance = 0;
        for (int i = 0; i < allRangeMonsters.Count; i++)
        {
            if (allRangeMonsters[i] == null)
            {
                continue;
            }
            Vector3 d = allRangeMonsters[i].transform.position - transform.position;
            float distance = d.x * d.x + d.z * d.z;
            if (monster == null || distance < Mindistance)
            {
                monster = allRangeMonsters[i];
                Mindistance = distance;
            }
        }
        Monster currentAim = monster;
        if (currentAim != null)
        {
            // The facing is measured from the player rather than from this object, and y is
            // flattened so the player only yaws.
            Vector3 d = currentAim.transform.position - GameManager.Instance.CurrentPlayer.transform.position;
            d.y = 0;
            GameManager.Instance.CurrentPlayer.transform.rotation = Quaternion.LookRotation(d);
        }

        return currentAim;
    }

    public Monster CurrentAimedMonster { get; set; }
    bool needFindAim;
    public void Begin()
    {
        needFindAim = true;
        // Monsters already inside the sphere are not added again until they leave and re-enter.
        allRangeMonsters.Clear();
    }

    public void End()
    {
        needFindAim = false;
        CurrentAimedMonster = null;
    }

    void Update()
    {
        if(GameManager.Instance.CurrentPlayer != null)
        {
            // Following the player each frame keeps the trigger sphere, and so the aim range,
            // centred on them.
            transform.position = GameManager.Instance.CurrentPlayer.transform.position;
            if(needFindAim && GameManager.Instance.CurrentPlayer.isFire)
            {
                CurrentAimedMonster = FindAutoAimMonster();
            }
        }

        
    }

    public void RemoveMonster(Monster monster)
    {
        allRangeMonsters.Remove(monster);
    }

    void OnTriggerEnter(Collider other)
    {
        Character cha = Utility.GetTopCharacterObject(other.gameObject);
        if(cha is Monster)
        {
            allRangeMonsters.Add(cha as Monster);
        }
    }

    void OnTriggerExit(Collider other)
    {
        Character cha = Utility.GetTopCharacterObject(other.gameObject);
        if(cha is Monster)
        {
            allRangeMonsters.Remove(cha as Monster);
        }
    }

    /// <summary>
    /// Assumes the attached collider is a SphereCollider. The range is in the collider's local
    /// units.
    /// </summary>
    public void SetRange(float range)
    {
        (GetComponent<Collider>() as SphereCollider).radius = range;
    }

    public void OnPlayerDead()
    {
        CurrentAimedMonster = null;
    }
}
