/*
 * A bullet that spawns an IceEffect at the monster it hits and scales the effect's capsule radius
 * by 1 plus the equipment level value: a radius of 0.5 with level value 2 becomes 1.5.
 */
using UnityEngine;

public class IceBullet : Bullet
{
    public GameObject IceEffect;
    float level;
    void Start()
    {
        level = EquipManager.Instance.GetEquipConfig(GameManager.Instance.currentEquipType).Levels[GameManager.Instance.currentEquipLevel];
    }
    protected override void OnHitMonster(Character monster)
    {
        GameObject locIceEffect = Instantiate(IceEffect) as GameObject;
        var radiusScale = 1f + level;
        var pictureOri = (locIceEffect.collider as CapsuleCollider).radius;
        (locIceEffect.collider as CapsuleCollider).radius = pictureOri * radiusScale;
        locIceEffect.transform.position = monster.transform.position;
        base.OnHitMonster(monster);
    }
}
