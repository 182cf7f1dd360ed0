/*
 * A web skill that stops monsters. After magic is spent, the effect spawns here and its sphere
 * collider grows for one second before EndSkill destroys it. Each monster entering the trigger
 * gets a stop command for a level-based duration, plus a stop effect at its position that removes
 * itself after the same duration.
 */
using UnityEngine;
using System.Collections;

public class Skill6 : SkillBase
{
    public GameObject SpiderWebEffectPrefab;
    public GameObject SpiderWebStopEffect;

    public float[] HoldMonsterTime;

    float holdMonsterTime;
    GameObject EffectGO;

    // Use this for initialization
    void Start()
    {
        int heroLevel = DataCenter.Instance.GetData().HerosLevel[GameManager.Instance.CurrentPlayer.PlayerID];
        if (heroLevel > 0)
        {
            holdMonsterTime = HoldMonsterTime[1];
        }
        else
        {
            holdMonsterTime = HoldMonsterTime[0];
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

        SoundManager.Instance.PlayUISoundIfEnabled(21);
        EffectGO = Instantiate(SpiderWebEffectPrefab) as GameObject;
        EffectGO.transform.position = transform.position;
        StartCoroutine("SkillProducre");
    }

    public override void EndSkill()
    {
        Destroy(EffectGO);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        float time = 0;
        SphereCollider sc = EffectGO.collider as SphereCollider;
        while (time < 1f)
        {
            yield return null;
            // The radius grows five units per second, so after the one-second loop it is about
            // five units larger than the prefab's starting radius.
            sc.radius += Time.deltaTime * 5f;
            time += Time.deltaTime;
        }
        EndSkill();
    }

    public override void OnTriggerEnterMonster(Monster monster)
    {
        monster.AI.PushCommand(new CommandStopMonster(monster, holdMonsterTime));
        GameObject go = Instantiate(SpiderWebStopEffect) as GameObject;
        go.transform.position = monster.transform.position;
        // Giving the LifeTime the value holdMonsterTime keeps the visual in step with the stop.
        go.AddComponent<LifeTime>().life = holdMonsterTime;
    }
}
