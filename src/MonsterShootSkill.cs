/*
 * Monster skill that turns to the player, shows an optional charge effect, and fires a straight
 * bullet after HoldTime along the direction captured at release. It reports finished once the
 * attack animation nearly completes, or right after firing when no throw animation plays.
 */
using UnityEngine;
using System.Collections;

public class MonsterShootSkill : MonsterSkillBase
{
	public GameObject Bullet;
	public Transform ShootPoint;
	public float BulletSpeed;

	public float HoldTime;
	public GameObject HoldEffectPrefab;
	private Vector3 shootVec = new Vector3();
	private GameObject HoldEffectGO;

	public bool PlayThrowAnimation = true;

	void Start ()
	{

	}

	public override void Release ()
	{
		base.Release();
		CurrentMonster.FaceToPlayer();
		if (HoldEffectPrefab != null)
		{
			HoldEffectGO = Instantiate(HoldEffectPrefab) as GameObject;
			HoldEffectGO.transform.position = transform.position;
		}
		CurrentMonster.FaceToPlayer();
		// The direction is fixed here with y zeroed, so the shot travels flat toward where the
		// player stood at release.
		Vector3 v = GameManager.Instance.CurrentPlayer.transform.position - transform.position;
		v.y = 0;
		v.Normalize();
		shootVec = v;
		if (PlayThrowAnimation)
		{
			CurrentMonster.PlayAnimtion(CharacterStatus.Attack);
		}
		// The coroutine is started by name so BreakSkill can stop it with StopCoroutine(string).
		StartCoroutine("ReleaseSkill");
	}

	IEnumerator ReleaseSkill ()
	{
		yield return new WaitForSeconds(HoldTime);
		GameObject bulletGo = Instantiate(this.Bullet) as GameObject;
		bulletGo.transform.position = ShootPoint.transform.position;
		bulletGo.GetComponent<MonsterShootBullet>().Shoot(shootVec, BulletSpeed);
		Destroy(this.HoldEffectGO);
		if (PlayThrowAnimation)
		{
			// Waiting one frame lets the animator enter the Attack state before its progress is
			// read.
			yield return null;
			while (CurrentMonster.TheAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.99f)
			{
				yield return null;
			}
		}
		isSkillEnd = true;
	}

	public override void BreakSkill ()
	{
		StopCoroutine("ReleaseSkill");
		Destroy(this.HoldEffectGO);
		CurrentMonster.PlayAnimtion(CharacterStatus.Move);
	}
}
