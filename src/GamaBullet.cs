/*
 * A bullet that drops a single GamaBomb area at the first monster it hits, with the area's radius
 * set by the equipment level.
 */
using UnityEngine;

public class GamaBullet : Bullet
{
    public GameObject GamaBomb;
    float level;

    void Start()
    {
        level = EquipManager.Instance.GetEquipConfig(GameManager.Instance.currentEquipType).Levels[GameManager.Instance.currentEquipLevel];
    }

    bool hasBombed;
    protected override void OnHitMonster(Character monster)
    {
        // A piercing bullet reaches this hook once per monster, and this flag limits it to one
        // bomb.
        if (hasBombed)
        {
            return;
        }
        hasBombed = true;
        GameObject locBomb = Instantiate(GamaBomb) as GameObject;
        locBomb.transform.position = monster.transform.position;
        locBomb.transform.Translate(new Vector3(0f, 0.1f, 0f));
        // The radius is (1 + level value) × 2, so a level value of 1.5 gives 5.
        float range = (1f + level) * 2f;
        (locBomb.collider as SphereCollider).radius = range;
        base.OnHitMonster(monster);
    }

}
