/*
 * Builds the sign-in row by cloning the SignItem template once per day in Sign.DayCount. The
 * clones are placed 140 units apart starting at x = -420, so day 6 lands at 420.
 */
using UnityEngine;

public class SignUI : MonoBehaviour {
    int signtime;
    int signtimenow;
    int signcount;
    public GameObject signItemTemplate;
    public GameObject daysRoot;

	// Use this for initialization
	void Start () {
        signtime = DataCenter.Instance.SignTime;
        signtimenow = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        signcount = DataCenter.Instance.SignCount;
        CreateSignItems();
    }

    void OnEnable()
    {
    }
    private void CreateSignItems()
    {
        for (int i = 0; i < (int)Sign.DayCount; i++)
        {
            GameObject go = Instantiate(signItemTemplate) as GameObject;
            go.transform.parent = daysRoot.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(-420 + i*140, -75, 0);
            // day is assigned before the clone is activated, so SignItem.Start reads the correct
            // day.
            go.GetComponent<SignItem>().day = i;
            go.SetActive(true);
        }
     }

    public void ShowTaskUI()
    {
        UIManager.Instance.ShowUI(UIType.TaskUI);
    }
}
