/*
 * An expanding ring skill. After magic is spent, the effect spawns at this position, and the
 * coroutine grows its sphere collider up to maxRadius and then calls EndSkill. Each monster the
 * growing trigger reaches is damaged once on entry.
 */
using UnityEngine;
using System.Collections;

public class Skill3 : SkillBase
{
    public GameObject lvjurenSkillEffect;

    public float maxRadius = 6.5f;

    int damage;
    GameObject EffectGO;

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

        SoundManager.Instance.PlaySkillSound(18);
        EffectGO = Instantiate(lvjurenSkillEffect) as GameObject;
        EffectGO.transform.position = transform.position;
        StartCoroutine("SkillProducre");
    }

    public override void EndSkill()
    {
        SoundManager.Instance.StopBackgroundSound(18);
        Destroy(EffectGO);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        // The speed is maxRadius per second, so the expansion takes about one second when the
        // prefab's radius starts at zero. With 6.5, it grows 6.5 units per second.
        float radiusSpeed = maxRadius / 1f;
        // The prefab needs a SphereCollider on its root, or sc is null here.
        SphereCollider sc = EffectGO.collider as SphereCollider;
        while (sc.radius < maxRadius)
        {
            yield return null;
            sc.radius += radiusSpeed * Time.deltaTime;
        }
        EndSkill();
    }

    public override void OnTriggerEnterMonster(Monster monster)
    {
        monster.Damage(damage, Vector3.zero);
    }

    public override void OnTriggerStayMonster(Monster monster)
    {
    }
}
