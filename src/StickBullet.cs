/*
 * A splitting bullet. The first monster an original bullet hits spawns three copies: one along the
 * current path and two turned by plus and minus SplitAngle. The copies skip that monster and never
 * split again. When the player's ID equals the current equipment type's value, a second fan is
 * aimed backward. Piercing and destruction follow the plain Bullet rules.
 */
using UnityEngine;

public class StickBullet : Bullet
{
    public float SplitAngle = 10f;


    public bool isSplitCopy
    {
        get;
        set;
    }

    public Character skipMonster
    {
        get;
        set;
    }


    /// <summary>
    /// These defaults mark an original bullet, and FireBullet overwrites both on each copy right
    /// after instantiating it.
    /// </summary>
    public StickBullet()
    {
        isSplitCopy = false;
        skipMonster = null;
    }

    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyHandLayer)
            return;
        Character locMon = Utility.GetTopCharacterObject(other.gameObject);
        // Returning here also skips destruction, so copies pass through the monster they split
        // from.
        if (locMon != null && skipMonster == locMon)
        {
            return;
        }
        if (locMon != null)
        {
            OnHitMonster(locMon);
            locMon.Damage(parentWeapon.GetDamage(), flyDirection);
            if (isSplitCopy == false)
            {
                bool isOwnEquip = GameManager.Instance.CurrentPlayer.PlayerID == (int)GameManager.Instance.currentEquipType;
                Split3Bullet(flyDirection, locMon);
                if (isOwnEquip)
                {
                    Split3Bullet(-flyDirection, locMon);
                }
            }
        }
        if ((!Pierce && locMon != null) || locMon == null)
            GameObject.Destroy(gameObject);
    }

    void Split3Bullet(Vector3 dir, Character skipMonster)
    {
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(0, SplitAngle, 0);
        // The side directions are dir turned about the vertical axis, so SplitAngle 10 turns them
        // 10° one way and 10° the other.
        Vector3 dir1 = rotation * dir;
        FireBullet(dir1, skipMonster);
        FireBullet(dir, skipMonster);
        rotation.eulerAngles = new Vector3(0, -SplitAngle, 0);
        Vector3 dir2 = rotation * dir;
        FireBullet(dir2, skipMonster);
    }

    void FireBullet(Vector3 direction, Character skipMonster)
    {
        // Copies come from the owning Gun's bulletTemplate, so the parent weapon must be a Gun.
        var bullet = (GameObject.Instantiate((parentWeapon as Gun).bulletTemplate) as GameObject);
        bullet.transform.position = transform.position;
        StickBullet locBulletScript = bullet.GetComponent<StickBullet>();
        locBulletScript.isSplitCopy = true;
        locBulletScript.skipMonster = skipMonster;
        locBulletScript.StartFly(direction, parentWeapon);
    }
}
