/*
 * Skill that attaches an effect to the monster and raises its speed to Speed for `time` seconds,
 * then restores GetMoveSpeed and removes the effect.
 */
using UnityEngine;
using System.Collections;

public class MonsterSpeedUp : MonsterSkillBase
{
	public const int SpeedUPPriority = 9;
	public GameObject speedUpEffect;
	public float Speed = 6;
	public float time = 5;

	private GameObject currentEffectGo;
	void Start ()
	{

	}
	
	public override void Release ()
	{
		base.Release();
		currentEffectGo = Instantiate(speedUpEffect) as GameObject;
		currentEffectGo.transform.position = transform.position;
		currentEffectGo.transform.parent = transform;
		currentEffectGo.transform.localRotation = Quaternion.identity;
		CurrentMonster.SetSpeed(this.Speed);
		// The skill is marked ended at once, so the monster can act while the boost runs in the
		// coroutine.
		isSkillEnd = true;
		StartCoroutine("ReleaseSkill");
	}

	IEnumerator ReleaseSkill()
	{
		yield return new WaitForSeconds(time);
		Destroy(currentEffectGo);
		CurrentMonster.SetSpeed(CurrentMonster.GetMoveSpeed());
	}

	/// <summary>
	/// Does nothing, so an interruption leaves the boost and its timer running.
	/// </summary>
	public override void BreakSkill()
	{

	}

	public override int GetPriority ()
	{
		return SpeedUPPriority;
	}
}
