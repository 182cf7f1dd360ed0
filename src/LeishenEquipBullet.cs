/*
 * An expanding blast: its sphere collider grows every frame at BulletRangeSpeed until it reaches
 * BaseRange × (1 + level value), and then the object is destroyed. Every monster the edge reaches
 * takes the weapon's damage, doubled when IsPlayerOwnEquip is true. Monsters that survive are
 * stopped for Life seconds.
 */
using UnityEngine;
using System.Collections;

public class LeishenEquipBullet : Bullet
{
    public float Life = 1f;
    public float BaseRange = 3f;
    public float BulletRangeSpeed = 10f;

    void Start()
    {
        StartCoroutine(Procedure());
    }

    IEnumerator Procedure()
    {
        SphereCollider sc = gameObject.collider as SphereCollider;
        // BaseRange 3 with level value 1 gives a radius of 6, which at speed 10 takes up to 0.6 s
        // to reach.
        float range = BaseRange * (1 + EquipManager.Instance.GetEquipConfig(GameManager.Instance.currentEquipType).Levels[GameManager.Instance.currentEquipLevel]);
        float bombSpeed = BulletRangeSpeed;
        while (sc.radius < range)
        {
            yield return null;
            // The last step can overshoot range by up to one frame's growth before the loop ends.
            sc.radius += bombSpeed * Time.deltaTime;
        }
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyHandLayer)
            return;
        Monster locMon = Utility.GetTopCharacterObject(other.gameObject) as Monster;
        if (locMon != null)
        {
            int damageNum = parentWeapon.GetDamage();
            if (GameManager.Instance.IsPlayerOwnEquip())
            {
                damageNum *= 2;
            }
            locMon.Damage(damageNum, flyDirection);
            // A monster killed by this hit gets no stop command.
            if (locMon.Life > 0)
            {
                locMon.AI.PushCommand(new CommandStopMonster(locMon, Life));
            }
           
        }
    }

}
