/*
 * MonsterBullet sorts whatever it touches, by collision or by trigger, into a player, monster or
 * scenery hit and passes each to a virtual hook. By default the player loses 1 and the bullet
 * vanishes on the player or on scenery. It also removes itself after LifeTime seconds when
 * LifeTime is positive. IronStone keeps the player hit, but on scenery it freezes in place with
 * its collider off for StayTime seconds before it is destroyed.
 */
using System.Collections;
using UnityEngine;

public class IronStone : MonsterBullet
{

    public float StayTime = 1f;
    protected override void OnHitPlayer()
    {
        base.OnHitPlayer();
    }

    protected override void OnHitOther()
    {
        StartCoroutine("ProcessHitOther");
    }


    IEnumerator ProcessHitOther()
    {
        // A kinematic body stops moving under physics, and the disabled collider prevents any
        // further hits while it lies there.
        rigidbody.isKinematic = true;
        collider.enabled = false;
        yield return new WaitForSeconds(StayTime);
        Destroy(gameObject);
    }
}

public class MonsterBullet : MonoBehaviour
{
    public float LifeTime;
    // Use this for initialization
    IEnumerator Start()
    {
        // A LifeTime of zero or less leaves the bullet alive until a hit destroys it.
        if (LifeTime > 0)
        {
            yield return new WaitForSeconds(LifeTime);
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // Contacts are checked in order. The first player contact ends the loop, so the player is
        // hit at most once per collision, while each monster or scenery contact calls its hook.
        for (int i = 0, iMax = collision.contacts.Length; i < iMax; i++)
        {
            ContactPoint locPoint = collision.contacts[i];
            if (locPoint.otherCollider.gameObject.layer == LayerManager.EnemyHandLayer)
                continue;
            Character locChara = Utility.GetTopCharacterObject(locPoint.otherCollider.gameObject);
            if (locChara is Player)
            {
                OnHitPlayer();
                break;
            }
            else if (locChara is Monster)
            {
                OnHitMonster(locChara as Monster);
            }
            else if (locPoint.otherCollider.gameObject.layer == LayerManager.DefaultLayer || locPoint.otherCollider.gameObject.layer == LayerManager.CarLayer)
            {
                OnHitOther();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.EnemyHandLayer)
            return;
        // This applies the same sorting as OnCollisionEnter to a single trigger collider.
        Character locChara = Utility.GetTopCharacterObject(other.gameObject);
        if (locChara is Player)
        {
            OnHitPlayer();
        }
        else if (locChara is Monster)
        {
            OnHitMonster(locChara as Monster);
        }
        else if (other.gameObject.layer == LayerManager.DefaultLayer || other.gameObject.layer == LayerManager.CarLayer)
        {
            OnHitOther();
        }
    }

    protected virtual void OnHitPlayer()
    {
        GameManager.Instance.CurrentPlayer.Damage(1, Vector3.zero);
        Destroy(gameObject);
    }

    protected virtual void OnHitOther()
    {
        Destroy(gameObject);
    }

    protected virtual void OnHitMonster(Monster monster)
    {

    }
}
