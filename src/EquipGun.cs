/*
 * A gun for equipment that asks the game manager for permission before every shot and disables
 * firing when it is refused. Its shot interval and bullet speed come from inspector fields instead
 * of hero data.
 */
using UnityEngine;
public class EquipGun : Gun
{

    public float BulletSpan = 1f;
    public float BulletSpeed = 10f;
    void Start()
    {

    }

    protected override void Fire()
    {
        if (!GameManager.Instance.OnEquipShoot())
        {
            enableFire = false;
            return;
        }
        base.Fire();
    }
    public override float GetBulletSpan()
    {
        return BulletSpan;
    }
    public override float GetBulletSpeed()
    {
        return BulletSpeed;
    }
}
