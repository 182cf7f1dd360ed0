/*
 * Places a decoy on the player's spot after a short entry tween, then destroys it after FakerTime
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Faker : MonoBehaviour
{
	private const float FakerTime = 10;
	public static Faker Instance;
	
	void Start ()
	{
		Instance = this;
		StartCoroutine(MoveToFloor());
		StartCoroutine(Run());
	}
	
	IEnumerator MoveToFloor()
	{
		Vector3 startPos = GameManager.Instance.CurrentPlayer.transform.position;
		Vector3 endPos = startPos;
		// The decoy starts two units against the camera's forward, so it sits nearer the camera
		// and tweens over one second onto the player's spot.
		startPos -= Scene.CurrentScene.sceneCamera.transform.forward * 2;
		transform.position = startPos;
		yield return new WaitForSeconds(0.3f);
		TweenPosition.Begin(gameObject, 1, endPos);
	}
	
	IEnumerator Run()
	{
		yield return new WaitForSeconds(FakerTime);
		Destroy(gameObject);
	}

}
