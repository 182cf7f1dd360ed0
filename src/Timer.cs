/*
 * Keeps a protection effect on the player for duration seconds: Start begins the player's protection
 * for that span, and Update follows the player and destroys the object when time runs out.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    /// <summary>
    ///  计时器
    /// </summary>
    public float duration {get;set;}
    float startTime;
   // Use this for initialization
	void Start () {
        startTime = Time.time;
        
        GameManager.Instance.CurrentPlayer.StartProtect(duration);
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time - startTime >= duration)
        {
            Destroy(gameObject);
        }
        if(GameManager.Instance.CurrentPlayer!=null)
        transform.position = GameManager.Instance.CurrentPlayer.transform.position;
	}
}
