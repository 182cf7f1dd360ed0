/*
 * A five-second flash skill parented to the caster. After magic is spent, the effect spawns here
 * and follows this transform, while the coroutine starts an AttackMonster routine every attackSpan
 * seconds. Each of these routines shows an attack effect on the nearest monster for 1.5 seconds.
 * Monsters entering the caster's effect trigger are damaged by Damage[0].
 */
using UnityEngine;
using System.Collections;

public class Skill7 : SkillBase
{
    public GameObject FlashEffectPrefab;
    public GameObject FlashAttackEffectPrefab;

    public float[] AttackSpan;

    float attackSpan;
    GameObject EffectGO;

    // Use this for initialization
    void Start()
    {
        int heroLevel = DataCenter.Instance.GetData().HerosLevel[GameManager.Instance.CurrentPlayer.PlayerID];
        if (heroLevel > 0)
        {
            attackSpan = AttackSpan[1];
        }
        else
        {
            attackSpan = AttackSpan[0];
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

        SoundManager.Instance.PlayUISoundIfEnabled(22);
        SoundManager.Instance.PlaySkillSound(25);
        EffectGO = Instantiate(FlashEffectPrefab) as GameObject;
        EffectGO.transform.position = transform.position;
        EffectGO.transform.parent = transform;
        StartCoroutine("SkillProducre");
    }

    public override void EndSkill()
    {
        SoundManager.Instance.StopBackgroundSound(25);
        Destroy(EffectGO);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        float time = 0;
        float attackEffectTime = 0;
        while (time < 5f)
        {
            yield return null;
            // The comparison is strictly greater-than and the counter grows once per frame. For
            // attackSpan 1 at 60 fps, about 61 frames pass between attacks, and the counter resets
            // to zero instead of keeping the leftover time.
            if (attackEffectTime > attackSpan)
            {
                StartCoroutine(AttackMonster());
                attackEffectTime = 0;
            }
            attackEffectTime += Time.deltaTime;
            time += Time.deltaTime;
        }
        EndSkill();
    }

    IEnumerator AttackMonster()
    {
        // If no monster is found, the routine ends without spawning anything.
        GameObject m = Utility.GetNearestMonster(transform.position);
        if (m != null)
        {
            GameObject go = Instantiate(FlashAttackEffectPrefab) as GameObject;
            go.transform.position = m.transform.position;
            yield return new WaitForSeconds(1.5f);
            Destroy(go);
        }
    }

    public override void OnTriggerEnterMonster(Monster monster)
    {
        monster.Damage(Damage[0], Vector3.zero);
    }
}
