/*
 * Skill that records the player's position at release, plays the attack animation, and after
 * HoldTime launches a rigidbody projectile in an arc toward that spot. Completion waits for the
 * animation as in the shoot skill.
 */
using UnityEngine;
using System.Collections;

public class MonsterThrowSkill : MonsterSkillBase
{    
	public GameObject Bullet;
	public Transform ShootPoint;
	public float HoldTime = 0.1f;
	public float BulletSpeed = 10f;

	private GameObject  currentBullet;
	private Vector3 targetPosition;

	public bool PlayThrowAnimation = true;

	void Start ()
	{

	}

	public override void Release ()
	{
		base.Release();
		BeginShoot();
		StartCoroutine("ReleaseSkill");
	}
	
	IEnumerator ReleaseSkill ()
	{
		yield return new WaitForSeconds(HoldTime);
		Shoot();
		if (PlayThrowAnimation)
		{
			yield return null;
			while (CurrentMonster.TheAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.99f)
			{
				yield return null;
			}
		}
		
		isSkillEnd = true;
	}

	private void BeginShoot()
	{
		targetPosition = GameManager.Instance.GetPlayerPosition();
		if (PlayThrowAnimation)
		{
			CurrentMonster.PlayAnimtion(CharacterStatus.Attack);
		}
		CurrentMonster.FaceToPlayer();
	}
	
	private void Shoot()
	{
		currentBullet = Instantiate(this.Bullet) as GameObject;
		currentBullet.transform.position = ShootPoint.transform.position;
		
		Vector3 v = targetPosition - ShootPoint.transform.position;
		Vector3 v2 = v;
		v.y = 0;
		v.Normalize();
		float y = v2.y;
		v2.y = 0;
		float dis = v2.magnitude;
		
		// A horizontal impulse of mass times BulletSpeed gives a horizontal speed of BulletSpeed,
		// so this is the time needed to cover the flat distance.
		float flyTime = dis / BulletSpeed;
		
		currentBullet.rigidbody.AddForce(v * currentBullet.rigidbody.mass * BulletSpeed, ForceMode.Impulse);

		// An upward speed of g·t/2 brings the arc back to launch height after flyTime. For
		// distance 10, speed 10 and g 9.81, that is 1 s with 4.905 upward, peaking at 0.5 s.
		float addHeight = Mathf.Abs(Physics.gravity.y) * 0.5f * flyTime;
		currentBullet.rigidbody.AddForce(Vector3.up  * currentBullet.rigidbody.mass * addHeight, ForceMode.Impulse);
	}

	public override void BreakSkill()
	{
		StopCoroutine("ReleaseSkill");
		CurrentMonster.PlayAnimtion(CharacterStatus.Move);
	}
}
