/*
 * Spins this object about its vertical axis, starting from a random heading and then turning speed
 * degrees every second.
 */
using UnityEngine;

public class SwarmCenter : MonoBehaviour {
    public float speed;

	// Use this for initialization
	void Start () {
        transform.Rotate(new Vector3(0, Random.Range(0, 360), 0));
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0,  speed * Time.deltaTime, 0));
	}
}
