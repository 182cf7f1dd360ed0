/*
 * An expanding web blast that grows at BulletRangeSpeed to BaseRange × (1 + level value) and then
 * removes itself. Each monster it reaches takes the weapon's damage with no ZS bonus. The monster
 * also gets a web effect that lasts Life seconds and, if still alive, is stopped for the same
 * time.
 */
using UnityEngine;
using System.Collections;

public class SpiderManEquipBullet : Bullet
{
    public GameObject SpiderWebEffect;
    public float Life = 1f;
    public float BaseRange = 3f;
    public float BulletRangeSpeed = 5f;
    void Start()
    {
        StartCoroutine(Procedure());
    }

    IEnumerator Procedure()
    {
        SphereCollider sc = gameObject.collider as SphereCollider;
        // BaseRange 3 with level value 2 gives a radius of 9, which at speed 5 takes up to 1.8 s
        // to reach.
        float range = BaseRange * (1 + EquipManager.Instance.GetEquipConfig(GameManager.Instance.currentEquipType).Levels[GameManager.Instance.currentEquipLevel]);
        float bombSpeed = BulletRangeSpeed;
        while (sc.radius < range)
        {
            yield return null;
            sc.radius += bombSpeed * Time.deltaTime;
        }
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyHandLayer)
            return;
        // Characters that are not monsters fail the cast and are skipped.
        Monster locMon = Utility.GetTopCharacterObject(other.gameObject) as Monster;
        if (locMon != null)
        {
            locMon.Damage(parentWeapon.GetDamage(), flyDirection);
            var locSpiderWeb = Instantiate(SpiderWebEffect) as GameObject;
            locSpiderWeb.transform.position = locMon.transform.position;
            locSpiderWeb.AddComponent<LifeTime>().life = Life;
            if (locMon.Life > 0)
            {
                locMon.AI.PushCommand(new CommandStopMonster(locMon, Life));
            }
        }
    }
}
