/*
 * A web placed at the player's position that lasts holdTime seconds. Every monster entering it
 * gets a stop command for holdTime, and the object is destroyed 0.1 seconds after that.
 */
using UnityEngine;
using System.Collections;

public class SpiderWeb : MonoBehaviour {
    public static SpiderWeb Instance;

    private float holdTime=4;
	// Use this for initialization
	void Start () {
        Instance = this;

        transform.position = GameManager.Instance.CurrentPlayer.transform.position;
        StartCoroutine(DestroyAfterHold());
	}
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == (int)(Layers.LAYER_MONSTER))
        {
            Monster m = other.gameObject.GetComponent<Monster>();
            m.AI.PushCommand(new CommandStopMonster(m, holdTime));
        }
    }
    IEnumerator DestroyAfterHold()
    {
        yield return new WaitForSeconds(holdTime);
        Destroy(gameObject, 0.1f);
    }
}
