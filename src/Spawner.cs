/*
 * Places this object at startPosition when it starts, and puts it back there on any frame it is
 * found below the height underY.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
    public Vector3 startPosition;
    public float underY;
	// Use this for initialization
	void Start () {
        this.transform.position = startPosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (this.transform.position.y < underY)
            this.transform.position = startPosition;
	}
}
