/*
 * Keeps a protection effect on the player for timer seconds: Start begins the player's protection
 * for that span, and Update follows the player and destroys the object when time runs out.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    /// <summary>
    ///  计时器
    /// </summary>
    public float timer {get;set;}
    float timer1;
   // Use this for initialization
	void Start () {
        timer1 = Time.time;
        
        GameManager.Instance.CurrentPlayer.StartProtect(timer);
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time - timer1 >= timer)
        {
            Destroy(gameObject);
        }
        if(GameManager.Instance.CurrentPlayer!=null)
        transform.position = GameManager.Instance.CurrentPlayer.transform.position;
	}
}
