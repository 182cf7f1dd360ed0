/*
 * A web projectile. On the player it stops them for StopTime, freezes its own physics, glides onto
 * the player's position over 0.3 s with LeanTween and disappears after StopTime. On scenery it
 * freezes in place for the same time before it is removed.
 */
using System.Collections;
using UnityEngine;

public class MonsterWebBullet : MonsterBullet
{

    public float StopTime = 1f;
    protected override void OnHitPlayer()
    {
        StartCoroutine("ProcessStop");
    }
    IEnumerator ProcessStop()
    {
        GameManager.Instance.CurrentPlayer.StopAWhile(StopTime);
        rigidbody.isKinematic = true;
        collider.enabled = false;
        // The target is the player's position at the moment of the hit, so the tween does not
        // follow the player afterward.
        LeanTween.move(gameObject, GameManager.Instance.CurrentPlayer.transform.position, 0.3f);
        yield return new WaitForSeconds(StopTime);
        Destroy(gameObject);
    }

    protected override void OnHitOther()
    {
        StartCoroutine("ProcessHitOther");
    }


    IEnumerator ProcessHitOther()
    {
        rigidbody.isKinematic = true;
        collider.enabled = false;
        yield return new WaitForSeconds(StopTime);
        Destroy(gameObject);
    }

}
