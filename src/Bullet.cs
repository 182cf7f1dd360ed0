/*
 * Moves a player projectile in a straight line at the weapon's bullet speed, damages the character
 * it touches and removes itself on contact or after a fixed lifetime. StartFly must be called
 * right after instantiation, because it stores the owning weapon and the velocity that Update and
 * OnTriggerEnter rely on. Subclasses add effects through OnHitMonster, which runs before the
 * damage is applied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : MonoBehaviour
{
    protected Vector3 flyDirection;
    protected Weapon parentWeapon;
    public bool Pierce;
    private const float MaxLife = 3f;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyHandLayer)
            return;
        Character locMon = Utility.GetTopCharacterObject(other.gameObject);
        if (locMon != null)
        {
            OnHitMonster(locMon);
            locMon.Damage(parentWeapon.GetDamage(), flyDirection);
        }
        // A non-piercing bullet is destroyed on any character hit, and every bullet is destroyed
        // when it touches a collider that has no character.
        if ((!Pierce && locMon != null) || locMon == null)
            GameObject.Destroy(gameObject);
    }

    protected virtual void OnHitMonster(Character monster)
    {
    }

    public void StartFly(Vector3 flyDir, Weapon weapon)
    {
        parentWeapon = weapon;
        flyDirection = flyDir;
        flyDirection.Normalize();
        // The direction becomes a velocity in units per second: (3,0,4) at speed 20 normalizes to
        // (0.6,0,0.8) and scales to (12,0,16).
        flyDirection *= weapon.GetBulletSpeed();
        transform.rotation = Quaternion.LookRotation(flyDirection);
        StartCoroutine(DelayDestroy());
    }

    void Update()
    {
        transform.position += flyDirection * Time.deltaTime;
    }

    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(MaxLife);
        GameObject.Destroy(gameObject);
    }

}
