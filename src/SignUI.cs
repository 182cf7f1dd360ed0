using UnityEngine;

public class SignUI : MonoBehaviour {
    int signtime;
    int signtimenow;
    int signcount;
    public GameObject signitem;
    public GameObject signui;

	// Use this for initialization
	void Start () {
        signtime = DataCenter.Instance.SignTime;
        signtimenow = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        signcount = DataCenter.Instance.SignCount;
        creatsignitem();
    }

    void OnEnable()
    {
    }
    private void creatsignitem()
    {
        for (int i = 0; i < 7; i++)
        {
            GameObject go = Instantiate(signitem) as GameObject;
            go.transform.parent = signui.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(-420 + i*140, -75, 0);
            go.GetComponent<SignItem>().SignTime = i;
            go.SetActive(true);
        }
     }

    public void ShowTaskUI()
    {
        UIManager.Instance.ShowUI(UIType.TaskUI);
    }
}
