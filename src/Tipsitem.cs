/*
 * Holds the parts of a tip popup; deltip plays the open sound and then destroys the popup object.
 */
using UnityEngine;

public class Tipsitem : MonoBehaviour {

    public UILabel button1Label;
    public UILabel button2Label;
    public UILabel title;
    public bool kaiguan;
    public UIButtonMessage button1;
    public GameObject button2;
    // Use this for initialization
	void Start () {
	
	}
    public void deltip()
    {
        SoundManager.Instance.PlayOpenUISound(true);
            Destroy(gameObject);
    }
}
