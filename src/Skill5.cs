/*
 * A roaming whirlwind skill that lasts windLife seconds. After magic is spent, the effect spawns
 * at this position, and the coroutine keeps tweening it to random points within Range of the
 * caster while spinning it at 600 degrees per second. Each monster staying in its trigger takes
 * damage at most once per damageSpan. EndSkill stops the sound and destroys the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill5 : SkillBase
{
    private const float windLife = 10.0f;
    const float damageSpan = 0.1f;

    public GameObject WindPrefab;

    public float Range = 6.5f;

    public float WindMoveSpeed = 10;

    int damage;
    GameObject EffectGO;
    // Each monster in the area is hurt once a damageSpan.
    Dictionary<Monster, float> damageTimes = new Dictionary<Monster, float>();

    // Use this for initialization
    void Start()
    {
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
        if (EffectGO != null)
        {
            return;
        }
        if (!CostMagic())
        {
            return;
        }

        SoundManager.Instance.PlayUISoundIfEnabled(20);
        SoundManager.Instance.PlaySkillSound(23);
        EffectGO = Instantiate(WindPrefab) as GameObject;
        EffectGO.transform.position = transform.position;
        StartCoroutine("SkillProducre");
    }

    public override void EndSkill()
    {
        SoundManager.Instance.StopBackgroundSound(23);
        Destroy(EffectGO);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        float time = 0;
        while (time < windLife)
        {
            yield return null;
            // A new move starts only after the previous tween finishes, so the paths chain end to
            // end.
            if (!LeanTween.isTweening(EffectGO))
            {
                // Each target is drawn around the caster's position at the time it is picked, so
                // the roaming area follows the caster.
                Vector3 moveToPos = RandomPositionGenerator.Instance.GetRandomPosition(transform.position, Range, Range, true);
                // The tween duration is distance divided by speed, which keeps the pace constant.
                // For example, a point 5 units away at speed 10 takes 0.5 seconds.
                float moveTime = Vector3.Distance(moveToPos, EffectGO.transform.position) / WindMoveSpeed;
                LeanTween.move(EffectGO, moveToPos, moveTime);
            }
            EffectGO.transform.Rotate(Vector3.up, Time.deltaTime * 600);
            time += Time.deltaTime;
        }
        EndSkill();
    }

    public override void OnTriggerEnterMonster(Monster monster)
    {
    }

    public override void OnTriggerStayMonster(Monster monster)
    {
        float damageTime;
        if (!damageTimes.TryGetValue(monster, out damageTime) || Time.realtimeSinceStartup - damageTime > damageSpan)
        {
            monster.Damage(damage, Vector3.zero);
            damageTimes[monster] = Time.realtimeSinceStartup;
        }
    }
}
