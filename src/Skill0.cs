/*
 * A timed laser skill parented to the caster. ReleaseSkill spends magic, spawns the effect under
 * this transform, marks the player as firing, and starts a six-second coroutine that calls
 * EndSkill. While LaserGO exists, CanFire returns false and further releases are ignored. Each
 * monster staying in the trigger takes damage at most once per damageSpan, tracked per monster in
 * damageTimes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill0 : SkillBase
{
    const float damageSpan = 0.1f;

    public GameObject gangtiexiaEffect;
    int damage;
    GameObject LaserGO;
    // Each monster in the area is hurt once a damageSpan.
    Dictionary<Monster, float> damageTimes = new Dictionary<Monster, float>();

    // Use this for initialization
    void Start()
    {
        // A hero level above zero picks the upgraded damage Damage[1]; a level of zero or below
        // picks Damage[0].
        int heroLevel = DataCenter.Instance.GetData().HerosLevel[GameManager.Instance.CurrentPlayer.PlayerID];
        if (heroLevel > 0)
        {
            damage = Damage[1];
        }
        else
        {
            damage = Damage[0];
        }
    }

    public override void ReleaseSkill()
    {
        if (LaserGO != null)
        {
            return;
        }

        if (!CostMagic())
        {
            return;
        }
        SoundManager.Instance.PlaySkillSound(15);
        LaserGO = Instantiate(gangtiexiaEffect) as GameObject;
        LaserGO.transform.parent = transform;
        LaserGO.transform.localPosition = new Vector3(-0.1617648f, 0.4326227f, 0.148664f);
        LaserGO.transform.localRotation = Quaternion.identity;

        Player player = GameManager.Instance.CurrentPlayer;
        player.PlayStandShootAnimation();
        player.isFire = true;

        StartCoroutine("SkillProducre");
        // Clearing the per-monster timestamps lets every monster be hit on its first stay frame of
        // the new cast.
        damageTimes.Clear();
    }

    public override void EndSkill()
    {
        SoundManager.Instance.StopBackgroundSound(15);
        Destroy(LaserGO);
        GameManager.Instance.CurrentPlayer.isFire = false;
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        yield return new WaitForSeconds(6);
        EndSkill();
    }

    public override void OnTriggerEnterMonster(Monster monster)
    {
    }

    public override void OnTriggerStayMonster(Monster monster)
    {
        float damageTime;
        // Example: a monster is hit at 3.00s real time. Stays at 3.05s are skipped, and the first
        // stay after 3.10s hits again. A monster missing from the dictionary is hit at once.
        if (!damageTimes.TryGetValue(monster, out damageTime) || Time.realtimeSinceStartup - damageTime > damageSpan)
        {
            monster.Damage(damage, Vector3.zero);
            damageTimes[monster] = Time.realtimeSinceStartup;
        }
    }

    public override bool CanFire()
    {
        return LaserGO == null;
    }
}
