/*
 * Makes an object and its child renderers blink before a time limit, driven by a timer that Update
 * advances each frame. Until FlickerStartTime nothing changes; after it, renderers cycle between
 * visible and hidden. Once the timer passes LifeTime, Update returns early and leaves the
 * renderers in their last state without destroying anything.
 */
using UnityEngine;

/// <summary>
/// 对象闪烁
/// </summary>
public class ObjectFlickerShow : MonoBehaviour {
    Renderer[] AllRender;
	// Use this for initialization
	void Start () {
        // Renderers are collected once here, so children added later are never toggled.
        AllRender=gameObject.GetComponentsInChildren<Renderer>();
	}
    //显隐怪物
    void Show(bool show)
    {
 
        for (int i = 0; i < AllRender.Length; i++)
        {
            AllRender[i].enabled = show;
        }
    }
    public float  LifeTime = 10;//x秒后销毁    
    public float  FlickerStartTime = 5;//y秒后开始闪烁 
    public float FlickerStartRate = 0.25f;   //闪烁的初始停留时间
    public float FlickEndRate = 0.25f;       //闪烁的最终停留时间
    public float HideRate = 0.25f;           //隐藏时间
    private float time;                       //计时器
    private float currentFlickRate;            //当前闪烁时间
    private float currentFlickerTime;         //当前闪烁时间
    void Update()
    {
        if (time > LifeTime)
        {
            return;
        }
        if (time > FlickerStartTime)
        {
            float process = (time - FlickerStartTime);
            // Fraction of the flicker window used so far: LifeTime 10, FlickerStartTime 5 and time
            // 7.5 give 2.5 / 5 = 0.5, so the visible time sits halfway between the start and end
            // rates.
            float percent = process / (LifeTime - FlickerStartTime);
            currentFlickRate = Mathf.Lerp(FlickerStartRate, FlickEndRate, percent);         //根据已闪烁时间，计算当前闪烁频率，逐渐加快频率        
            // Each cycle stays visible until the counter passes the visible time, stays hidden for
            // HideRate more, then is shown again with the counter reset to 0.
            if (currentFlickerTime > currentFlickRate + HideRate)
            {
                Show(true);
                currentFlickerTime = 0.0f;
            }
            else if (currentFlickerTime > currentFlickRate)
            {
                Show(false);
                currentFlickerTime += Time.deltaTime;
            }
            else
            {
                currentFlickerTime += Time.deltaTime;
            }
        }
        time += Time.deltaTime;
    }
    public void Set(float LifeTime,float FlickerStartTime)
    {
        this.LifeTime = LifeTime;
        this.FlickerStartTime = FlickerStartTime;
    }
}
