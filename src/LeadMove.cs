/*
 * Bobs the guide arrow up and down on a repeating 0.6-second cycle measured in real time, so time
 * scale has no effect on it.
 */
using UnityEngine;

public class LeadMove : MonoBehaviour {

    //表示引导箭头的上下浮动
    float timestart;
    void Start () 
    {
        timestart = Time.realtimeSinceStartup;
	}
	
	void Update () 
    {
        // Moves 1 local unit per frame, not per second: at 60 fps the arrow rises about 18 units
        // in 0.3 s, then falls the same amount.
        if (Time.realtimeSinceStartup - timestart < 0.3f)
        {
            transform.localPosition += new Vector3(0, 1, 0);
        }
        else if (Time.realtimeSinceStartup - timestart < 0.6f)
        {
            transform.localPosition -= new Vector3(0, 1, 0);
        }
        else if (Time.realtimeSinceStartup - timestart > 0.6f)
        {
            timestart = Time.realtimeSinceStartup;
        }
	}
}
