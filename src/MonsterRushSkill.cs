/*
 * Charge skill: spawns skillEffect, stops the monster moving and turns it to the player, waits
 * HoldTime, then tweens it toward the player and sets isSkillEnd when the tween ends. BreakSkill
 * stops the coroutine, destroys the effect and cancels the tween.
 */
using UnityEngine;
using System.Collections;

public class MonsterRushSkill : MonsterSkillBase {

    public const int RushPriority = 10;
    public GameObject skillEffect;
    private GameObject currentEffectGo;
    public float HoldTime = 2f;
    public float RushSpeed = 10f;
    public float RushMaxDistance = 10f;
    public bool RushDirectionAfterHold = true;

	// Use this for initialization
	void Start () {
	
	}

    public override void Release()
    {
        base.Release();
        // Started by name so BreakSkill can stop it by name.
        StartCoroutine("ReleaseSkill");
    }

    IEnumerator ReleaseSkill()
    {
        currentEffectGo = GameObject.Instantiate(skillEffect) as GameObject;
        currentEffectGo.transform.position = transform.position;
        CurrentMonster.EnableMove(false);
        CurrentMonster.FaceToPlayer();
        // The target is captured at wind-up; when RushDirectionAfterHold is set, it is replaced by
        // the player's position after the hold.
        Vector3 playerPos = GameManager.Instance.CurrentPlayer.transform.position;

        yield return new WaitForSeconds(HoldTime);
        GameObject.Destroy(currentEffectGo);
        CurrentMonster.FaceToPlayer();
        if (RushDirectionAfterHold)
        {
            playerPos = GameManager.Instance.CurrentPlayer.transform.position;
        }

        Vector3 vecToPlayer = -CurrentMonster.transform.position + playerPos;
        float disToPlayer = vecToPlayer.magnitude;
        Vector3 dest = GameManager.Instance.CurrentPlayer.transform.position;

        // The rush always covers RushMaxDistance along the direction to the target, however near
        // or far the player is; with defaults the move takes 10 / 10 = 1 second.
        disToPlayer = RushMaxDistance;
        vecToPlayer.Normalize();
        dest = CurrentMonster.transform.position + vecToPlayer * disToPlayer;
        float moveTime = disToPlayer / RushSpeed;
        LeanTween.move(CurrentMonster.gameObject, dest, moveTime);
        while(LeanTween.isTweening(CurrentMonster.gameObject))
        {
            yield return null;
        }
        isSkillEnd = true;
        

    }

    public override void BreakSkill()
    {
        StopCoroutine("ReleaseSkill");
        GameObject.Destroy(currentEffectGo);
        LeanTween.cancel(CurrentMonster.gameObject);
    }

    public override int GetPriority()
    {
        return RushPriority;
    }

}
