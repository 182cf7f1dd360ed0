/*
 * Summons an object carrying a Gun near the player and lets it fire for five seconds. ReleaseSkill
 * spends magic, spawns the prefab at a random nearby position, sets its Gun's interval and damage
 * from the hero level, and starts firing. Update keeps turning the object on the ground plane
 * toward the nearest monster. The SkillProducre coroutine calls EndSkill after the timeout.
 */
using UnityEngine;
using System.Collections;

public class Skill2 : SkillBase
{
    public GameObject zhanche;

    public float[] BulletSpan;

    int damage;
    float bulletSpan;
    GameObject zhancheGO;
    Gun zhancheGun;
    Monster currentFireMonster;

    // Use this for initialization
    void Start()
    {
        // A level above zero selects index 1 of both Damage and BulletSpan, so both arrays need at
        // least two entries.
        int heroLevel = DataCenter.Instance.GetData().HerosLevel[GameManager.Instance.CurrentPlayer.PlayerID];
        if (heroLevel > 0)
        {
            damage = Damage[1];
            bulletSpan = BulletSpan[1];
        }
        else
        {
            damage = Damage[0];
            bulletSpan = BulletSpan[0];
        }
    }

    public override void ReleaseSkill()
    {
        if (zhancheGO != null)
        {
            return;
        }

        if (!CostMagic())
        {
            return;
        }

        SoundManager.Instance.PlayUISoundIfEnabled(17);
        SoundManager.Instance.PlaySkillSound(24);
        zhancheGO = Instantiate(zhanche) as GameObject;
        zhancheGO.transform.position = RandomPositionGenerator.Instance.GetPlayerAroundRandomPosition();
        zhancheGun = zhancheGO.GetComponent<Gun>();
        zhancheGun.BulletInterval = bulletSpan;
        zhancheGun.FireDirection = zhancheGun.FirePoint;
        zhancheGun.Damage = damage;
        zhancheGun.BeginFire();

        // Clearing the target and calling Update right away aims the new object before its first
        // frame.
        currentFireMonster = null;
        StartCoroutine("SkillProducre");
        Update();
    }

    public override void EndSkill()
    {
        // Returns early when nothing was spawned, so zhancheGun is not touched before the first
        // cast.
        if (zhancheGO == null)
        {
            return;
        }
        SoundManager.Instance.StopBackgroundSound(24);
        zhancheGun.EndFire();
        Destroy(zhancheGO);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        yield return new WaitForSeconds(5.0f);
        EndSkill();
    }

    void Update()
    {
        if (zhancheGO == null)
        {
            return;
        }
        // The current target is kept until it compares equal to null, as a destroyed Unity object
        // does; then the nearest monster is searched again.
        if (currentFireMonster == null)
        {
            GameObject m = Utility.GetNearestMonster(zhancheGO.transform.position);
            if (m != null)
            {
                currentFireMonster = m.GetComponent<Monster>();
            }
        }

        if (currentFireMonster != null)
        {
            Vector3 direction = currentFireMonster.transform.position - zhancheGO.transform.position;
            direction.y = 0;
            zhancheGO.transform.rotation = Quaternion.LookRotation(direction);
        }
    }

    public override void OnTriggerEnterMonster(Monster monster)
    {
    }

    public override void OnTriggerStayMonster(Monster monster)
    {
    }
}
