/*
 * Summoning skill: on release it plays the attack animation, spawns CallMonsterCount monsters
 * around itself after ReleaseMonsterTime, and ends once the animation finishes. It listens for
 * monster deaths for its whole lifetime so the list of live summons shrinks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 召唤小怪的技能.
/// </summary>
public class MonsterCallSkill : MonsterSkillBase {

    public int CallMonsterID;
    public int CallMonsterCount = 5;
    public int MaxCallMonsterCount = 10;
    public float ReleaseMonsterTime = 0.3f;
    //当前召唤出来的所有怪
    List<GameObject> allCallMonsters = new List<GameObject>();

    void Start () {
        MonsterManager.Instance.RegisterMonsterDeathEvent(true, this.gameObject);
	}
	
    /// <summary>
    /// 召唤的怪数量超过最大召唤数则不召唤
    /// </summary>
    public override bool CanRelease()
    {
        // Strict greater-than: with defaults a release is still allowed at 10 live summons, and
        // adding 5 more can reach 15.
        if (allCallMonsters.Count >  MaxCallMonsterCount)
        {
            return false;
        }
        return base.CanRelease();
    }

    public override void Release()
    {
        base.Release();
        // Started by name so BreakSkill can stop it by name; Unity stops only string-started
        // coroutines that way.
        StartCoroutine("ReleaseSkill");
    }

    IEnumerator ReleaseSkill()
    {
        CurrentMonster.PlayAnimtion(CharacterStatus.Attack);
        yield return new WaitForSeconds(ReleaseMonsterTime);
        allCallMonsters.AddRange(MonsterManager.Instance.GenerateMonsterAround(transform.position, CallMonsterID, CallMonsterCount, 2f));
        yield return null;
        while (CurrentMonster.TheAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.99f)
        {
            yield return null;
        }        
        isSkillEnd = true;

    }    

    public override void BreakSkill()
    {
        StopCoroutine("ReleaseSkill");
    }
    void OnMonsterDeath(GameObject go)
    {
        // Called through SendMessage from MonsterManager for monsters in its other container,
        // which GenerateMonsterAround fills, so summons are removed here as they die.
        allCallMonsters.Remove(go);
    }

    void OnDestroy()
    {
        MonsterManager.Instance.RegisterMonsterDeathEvent(false, this.gameObject);

    }
    public override int GetPriority()
    {
        return 11;
    }

}
