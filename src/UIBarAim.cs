/*
 * Splits a template sprite's width into BarItemCount equal clones laid side by side. The bar is
 * rebuilt when the count changes after Start and removed on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBarAim : MonoBehaviour
{
    public GameObject BarItem;
    int barItemcount = 30;
    List<GameObject> AllBarItem = new List<GameObject>();
    float BarItemWidth;
    bool started;
    //进度条长度设置
    public int BarItemCount
    {
        get
        {
            return barItemcount;
        }
        set
        {
            barItemcount = value;
            // After Start, clears the clones and rebuilds them with the new count.
            if (started == true)
            {
                OnDisable();
                Start();
            }
        }
    }
    //进度条显示进度
    public int BarItemValue
    {
        get
        {
            return BarItemCount;
        }
        set
        {
            barItemcount = value;
            // Sets the count field without a rebuild and destroys the clone at that index, which
            // stays in the list. The value must be below the list's Count.
            Destroy(AllBarItem[barItemcount]);
        }
    }
    void Start()
    {
        // Width 300 with count 30 gives 10 per item. Clones are spaced by this float step but
        // sized to its truncated int, so width 100 with count 30 places them 3.33 apart at width
        // 3.
        BarItemWidth = (float)BarItem.GetComponent<UISprite>().width / BarItemCount;
       
        CreateBarItem();
        started = true;
    }
    void CreateBarItem()
    {
        for (int i = 0; i < BarItemCount; i++)
        {
            GameObject a = Instantiate(BarItem) as GameObject;
            a.transform.parent = transform;
            a.transform.localScale = Vector3.one;
            a.transform.localPosition = new Vector3(BarItem.transform.localPosition.x + i*BarItemWidth, BarItem.transform.localPosition.y, BarItem.transform.localPosition.z);
            a.GetComponent<UISprite>().width = (int)BarItemWidth;
            a.SetActive(true);
            AllBarItem.Add(a);
        }
    }
    void OnDisable()
    {
        for (int i = 0; i < AllBarItem.Count; i++)
        {
            Destroy(AllBarItem[i]);
        }
        AllBarItem.Clear();
    }
}
