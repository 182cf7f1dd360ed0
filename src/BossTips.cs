/*
 * Animates the boss warning each time it is enabled: it slides in from the left, then rocks back
 * and forth while a warning sound plays three times.
 */
using UnityEngine;
using System.Collections;

public class BossTips : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}

    private void OnEnable()
    {
        transform.localPosition = new Vector3(-100, 40, 0);
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(100, 40, 0));
        // Unity stops these coroutines when the object is deactivated, so both restart on the next
        // enable.
        StartCoroutine(Rock());
        StartCoroutine(PlayWarningSounds());
    }
    IEnumerator Rock()
    {
        yield return new WaitForSeconds(0.5f);
        TweenRotation.Begin(gameObject, 0.1f,new Quaternion(0, 0, 0.2f, 1));
        yield return new WaitForSeconds(0.1f);
        TweenRotation.Begin(gameObject, 0.1f,Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        TweenRotation.Begin(gameObject, 0.1f, new Quaternion(0, 0, 0.2f, 1));
        yield return new WaitForSeconds(0.1f);
        TweenRotation.Begin(gameObject, 0.1f,Quaternion.identity);
        // Restarts itself, so the rocking repeats for as long as the object stays active.
        StartCoroutine(Rock());
    }
    IEnumerator PlayWarningSounds()
    {
        SoundManager.Instance.PlayUISoundIfEnabled(26);
        yield return new WaitForSeconds(1.1f);
        SoundManager.Instance.PlayUISoundIfEnabled(26);
        yield return new WaitForSeconds(1.1f);
        SoundManager.Instance.PlayUISoundIfEnabled(26);
        yield return new WaitForSeconds(1.1f);
    }
}
