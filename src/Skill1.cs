/*
 * An orbiting skill effect. After magic is spent, the effect circles the current player at
 * skillRadius, turning skillAngleSpeed degrees per second for skillMaxCircle full turns, and then
 * EndSkill destroys it. Each monster entering its trigger is damaged once per entry.
 */
using UnityEngine;
using System.Collections;

public class Skill1 : SkillBase
{
    public GameObject duizhangSkillEffect;

    public float skillRadius = 3;
    public float skillAngleSpeed = 180;
    public int skillMaxCircle = 2;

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

        SoundManager.Instance.PlaySkillSound(16);
        EffectGO = Instantiate(duizhangSkillEffect) as GameObject;

        StartCoroutine("SkillProducre");
    }

    public override void EndSkill()
    {
        SoundManager.Instance.StopBackgroundSound(16);
        Destroy(EffectGO);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        float angle = 0;
        // With the defaults of 2 circles at 180 degrees per second, the loop runs until 720
        // degrees, which takes about four seconds depending on frame time.
        while (angle < skillMaxCircle * 360)
        {
            yield return null;

            float delta = skillAngleSpeed * Time.deltaTime;
            float radiusAngle = angle * Mathf.Deg2Rad;
            Vector3 localPos = new Vector3(Mathf.Cos(radiusAngle) * skillRadius, 0, Mathf.Sin(radiusAngle) * skillRadius);
            // The position is recomputed from the player every frame, so the orbit follows a
            // moving player. The y offset lifts the effect 0.5 above the player's pivot.
            Vector3 worldPos = localPos + GameManager.Instance.CurrentPlayer.transform.position;
            worldPos.y += 0.5f;
            EffectGO.transform.position = worldPos;
            EffectGO.transform.localRotation = Quaternion.LookRotation(Vector3.up, -localPos);

            angle += delta;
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
