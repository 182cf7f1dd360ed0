/*
 * Sets screen, sleep, random and frame-rate options on Awake, then offers helpers that spawn UI
 * under uiCamera: a rising floating tip, a small pop-up tip over a world point, and a one- or
 * two-button dialog. The dialog overloads with fewer arguments fill in defaults and forward to the
 * seven-argument version.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so it may still be null while other scripts run their Awake.
    /// </summary>
    public static Main Instance;

    public GameObject tipPrefab;
    public GameObject uiCamera;
    public GameObject dialogPrefab;

    void Awake()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // -1 is the value of SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        // Seeds from the current millisecond, 0 to 999, so only a thousand different seeds are
        // possible.
        UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
        Application.targetFrameRate = 60;

        DataCenter.Instance.Init();
    }

    void Start()
    {
        Instance = this;
    }

    void Update()
    {
    }
    public void ShowTips(float ShowTime, string ShowContent,Color color)
    {
        GameObject Obj = Instantiate(tipPrefab) as GameObject;
        UILabel label = Obj.transform.FindChild("Tips").GetComponent<UILabel>();
        label.text = ShowContent;
        label.color = color;
        // Setting parent keeps the world scale, so localScale is reset to one afterwards to match
        // the UI hierarchy.
        Obj.transform.parent = uiCamera.transform;
        Obj.transform.localScale = Vector3.one;
        Obj.SetActive(true);
        Obj.transform.localPosition = new Vector3(0, -100, 0);
        // The tip rises from y -100 to y 100 over 0.9 s; a ShowTime below 0.9 destroys it before
        // the tween finishes.
        TweenPosition.Begin(Obj, 0.9f, new Vector3(0, 100, 0));
        Destroy(Obj, ShowTime);
    }
    public void ShowTips(string ShowContent,Vector3 vec)
    {
        GameObject Obj = Instantiate(tipPrefab) as GameObject;
        // Maps the world point to viewport space through the scene camera, then back to a world
        // point through the UI camera, so the tip appears over the object on screen.
        Vector3 viewportPos = Scene.CurrentScene.sceneCamera.WorldToViewportPoint(vec);
        Vector3 pos = UIManager.Instance.UICamera.ViewportToWorldPoint(new Vector3(viewportPos.x, viewportPos.y, 0));
        Obj.gameObject.transform.localPosition = pos;
        UILabel label = Obj.transform.FindChild("Tips").GetComponent<UILabel>();
        label.text = ShowContent;
        label.color = new Color(0.6f, 50f / 255f, 0.8f);
        label.fontSize = 22;
        Obj.transform.parent = uiCamera.transform;
        Obj.transform.localScale = Vector3.one;
        TweenScale.Begin(Obj, 0.3f, Vector3.one * 1.5f);
        // Subtracting a negative y raises the tip by 40 local units.
        Obj.transform.localPosition -= new Vector3(0, -40, 0);
        Obj.SetActive(true);
        // Destroyed 0.4 s after spawning, shortly after the 0.3 s scale-up to 1.5.
        Destroy(Obj, 0.4f);
    }

    public void ShowTips(string  Titlecontent ,string button1content ,Color color)
    {
        // Single-button form: no callback target and empty second button and function, so the
        // seven-argument version hides button2 and leaves button1 without a callback.
        ShowTips(null, Titlecontent, button1content, string.Empty, string.Empty, color, new Vector3(0, 0, 0));
    }
     
    public void ShowTips(GameObject obj,string Titlecontent,string button1content,string button2content,string button1Function,Color color)
    {
        ShowTips(obj, Titlecontent, button1content, button2content, button1Function, color, new Vector3(0, 0, 0));
    }

    public void ShowTips(GameObject obj, string Titlecontent, string button1content, string button2content, string button1Function, Color color,Vector3 vec)
    {
        GameObject go = Instantiate(dialogPrefab) as GameObject;
        go.transform.parent =  uiCamera.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = vec;
        Tipsitem item = go.GetComponent<Tipsitem>();
        item.title.text = Titlecontent;
        item.button1Label.text = button1content;
        item.button2Label.text = button2content;
        // Only an empty string, not null, selects the one-button layout with button1 moved to y
        // -65.
        if (button2content == string.Empty)
        {
            item.button1.gameObject.transform.localPosition = new Vector3(0, -65, 0);
            item.button2.SetActive(false);
        }
        // Wires button1 to call button1Function on obj; with an empty name the button keeps
        // whatever target the prefab had.
        if (button1Function != string.Empty)
        {
            item.button1.target = obj;
            item.button1.functionName = button1Function;
        }
        go.SetActive(true);

    }


}
