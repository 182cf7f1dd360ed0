/*
 * Counts frames over real-time intervals of just over a second and shows the last count in the
 * top-left corner, with F1 toggling the label.
 */
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    int frame=0;
    double frameStartTime;
    float fps;
    bool bShow;

    // Use this for initialization
    void Start()
    {
        frameStartTime = Time.realtimeSinceStartup;
        bShow = true;

    }

    // Update is called once per frame
    void Update()
    {
        ++frame;
        // realtimeSinceStartup ignores time scale, and the count is stored without dividing by
        // elapsed time, so 60 frames in 1.05 s show 60.00.
        if (Time.realtimeSinceStartup-frameStartTime>1)
        {
            fps =  frame;
            frame = 0;
            frameStartTime = Time.realtimeSinceStartup;
        }

        if (Input.GetKeyDown(KeyCode.F1))
            {
                if (bShow)
                    {
                        bShow = false;
                    }
                else
                    {
                        bShow = true;
                    }
            }

    }

    void OnGUI()
    {
        if(bShow)
        {

            GUI.Label(new Rect(0,0,200,20) ,"FPS : "+fps.ToString("f2"));
        }
    }

}
