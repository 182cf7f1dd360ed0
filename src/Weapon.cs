/*
 * The base weapon. It holds animation settings and damage, and exposes virtual getters for fire
 * interval, bullet speed and damage, plus empty BeginFire and EndFire hooks that Gun overrides.
 * The default bullet speed comes from the current hero's data through HeroManager.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public int AttackAnimIndex;
    public int MoveAttackAnimIndex;
    public bool RightHand = true;


	// Use this for initialization
	void Start ()
    {
	
	}

    public float BulletSpeed
    {
        get;
        set;
    }

    public float BulletInterval
    {
        get;
        set;
    }

    public int Damage
    {
        get;
        set;
    }

    public virtual int GetDamage()
    {
        return Damage;
    }


    /// <summary>
    /// Gun's Update reloads its countdown from this value after every shot.
    /// </summary>
    public virtual float GetBulletSpan()
    {
        return BulletInterval;
    }

    public virtual float GetBulletSpeed()
    {
        return HeroManager.Instance.GetHeroBulletSpeed((HeroType)GameManager.Instance.CurrentPlayer.PlayerID);
    }

    public Weapon()
    {
        BulletSpeed = 20f;
    }

    public virtual void BeginFire()
    {

    }

    public virtual void EndFire()
    {

    }


}
