/*
 * Destroys its GameObject life seconds after Start, using the scaled time of WaitForSeconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 该组件会让组件所在的物体生命值持续life秒
/// </summary>
public class LifeTime : MonoBehaviour {

    public float life = 1f;

    IEnumerator Start () {

        yield return new WaitForSeconds(life);

        GameObject.Destroy(this.gameObject);
	}
	
	
}
