/*
 * Base for monster skills. It tracks a cooldown, a band of player distances in which the skill may
 * fire, and an end flag. Release stamps the time and clears the flag, and subclasses set the flag
 * when they finish.
 */
using UnityEngine;

public class MonsterSkillBase : MonoBehaviour
{
	public Vector2 ReleaseRange = new Vector2(0, 5);
	public float CD = 5;
	public const int DefaultPriority = 0;
	protected Monster CurrentMonster;
	private float LastReleaseTime;
	protected bool isSkillEnd = false;
	void Awake ()
	{
		CurrentMonster = gameObject.GetComponent<Monster>();
		// This time lies far in the past, so the first cooldown check passes.
		LastReleaseTime = -10000.0f;
	}

	public virtual bool CanRelease ()
	{
		if (Time.time - LastReleaseTime < CD)
		{
			return false;
		}
		float dis = GetDistanceToPlayerSqr();
		// Comparing squared values avoids a square root. With range (0,5), a distance of 4 gives
		// 16, which is inside (0,25), so the skill may fire.
		if (dis > ReleaseRange.x * ReleaseRange.x && dis < ReleaseRange.y * ReleaseRange.y)
		{
			return true;
		}
		return false;
	}
		
	protected  float GetDistanceToPlayerSqr()
	{
		return (CurrentMonster.transform.position - GameManager.Instance.CurrentPlayer.transform.position).sqrMagnitude;
	}
		
	public virtual void Release ()
	{
		LastReleaseTime = Time.time;
		isSkillEnd = false;
	}

	public bool IsSkillEnd()
	{
		return isSkillEnd;
	}

	public virtual void BreakSkill()
	{
	}

	public virtual int GetPriority()
	{
		return DefaultPriority;
	}
}
