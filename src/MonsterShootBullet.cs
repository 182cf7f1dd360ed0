/*
 * An enemy bullet moved each frame at the fixed velocity set by Shoot, not by physics. On the
 * player, a SlowDown bullet slows them for 3 seconds, a ReduceMagic bullet cuts the game's Magic
 * to a quarter and a Damage bullet costs a life. The two flags decide whether player and scenery
 * hits remove it.
 */
using UnityEngine;

public class MonsterShootBullet : MonsterBullet
{
    public MonsterBulletBehaviour BulletBehaviour = MonsterBulletBehaviour.Damage;

    public bool HitOtherDestroy = true;
    public bool HitPlayerDestroy = true;

    Vector3 shootSpeed = Vector3.zero;

    void Update()
    {
        transform.position += shootSpeed * Time.deltaTime;
    }

    public void Shoot(Vector3 dir, float speed)
    {
        // dir is not normalized, so its length scales the speed: a dir of length 2 at speed 5
        // moves 10 units per second.
        shootSpeed = dir * speed;
        transform.rotation = Quaternion.LookRotation(dir);
    }

    protected override void OnHitPlayer()
    {
        Player player = GameManager.Instance.CurrentPlayer;
        if (BulletBehaviour == MonsterBulletBehaviour.SlowDown)
        {
            player.SetSlowDownTime(3f);
        }
        else if (BulletBehaviour == MonsterBulletBehaviour.ReduceMagic)
        {
            // Magic of 80 becomes 20.
            GameManager.Instance.Magic *= 0.25f;
        }
        else if (BulletBehaviour == MonsterBulletBehaviour.Damage)
        {
            player.Damage(1, Vector3.zero);
        }

        if (HitPlayerDestroy)
            Destroy(gameObject);

    }

    protected override void OnHitOther()
    {
        if (HitOtherDestroy)
            Destroy(gameObject);
    }
}
