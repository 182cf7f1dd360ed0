/*
 * One day slot of the sign-in calendar. It shows as signed if its zero-based day is at or below
 * the stored sign count, and it fills its labels from that day's config. A reward can be claimed
 * only on the next unclaimed day, and only once per calendar day.
 */
using UnityEngine;

public class SignItem : MonoBehaviour {

    public int day;
    public UILabel Signlabel;
    public UILabel Signlabel1;
    public UILabel Signlabel2;
    public GameObject signedMark;
    SignConfig config;
	// Use this for initialization
	void Start () {
        if (day <= DataCenter.Instance.SignCount)
        {
            signedMark.SetActive(true);
        }
        config = SignManager.Instance.GetSignConfig((Sign)day);
        // The day shown to the player is day + 1. The bracket tags are the label's color markup.
        Signlabel.text = "第" + (day + 1).ToString() + "天\n\n签到奖励:\n\n[ffff00]金币\n\nx" + config.Gold.ToString() + "\n[-]";
        // When the reward includes kills, kills take the second label and the prop takes the
        // third, but only if its ID is below PropCount. Otherwise the prop takes the second label.
        if (config.Kill != 0)
        {
            Signlabel1.text = "[ffff00]杀人数\n\nx" + config.Kill.ToString();
            if (config.PropID1 < (int)PropType.PropCount)
            {
                Signlabel2.text = "[ffff00]" + PropManager.Instance.GetPropConfig((PropType)config.PropID1).name + "\n\nx" + config.PropID1Count.ToString(); 
            }

        }
        else if (config.PropID1 < (int)PropType.PropCount)
        {
            Signlabel1.text = "[ffff00]" + PropManager.Instance.GetPropConfig((PropType)config.PropID1).name + "\n\nx" + config.PropID1Count.ToString();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Signing()
    {
        SoundManager.Instance.PlayOpenUISound(true);

        // Packs the date as year*10000 + month*100 + day, so a later day always gives a larger
        // integer.
        int today = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        if (today > DataCenter.Instance.SignTime)////这个点之后在签
        {
            // A claim records both the day and the date. Finishing DaySeven sets the count back to
            // -1, so the next claim starts again at day 0.
            if (day == DataCenter.Instance.SignCount + 1)////这个点要进行签到了
            {
                DataCenter.Instance.SignCount = day;
                DataCenter.Instance.SignTime = today;
                if (day == (int)Sign.DaySeven)
                {
                    DataCenter.Instance.SignCount = -1;
                }
                signedMark.SetActive(true);
                DataCenter.Instance.Gold += config.Gold;
                DataCenter.Instance.KillNumber += config.Kill;
                DataCenter.Instance.AddProp((PropType)config.PropID1, config.PropID1Count);
                Main.Instance.ShowTips("领取成功！", "知道了", Color.yellow);
                //领取成功获得道具
            }
                else if (day <= DataCenter.Instance.SignCount)
                {
                    Main.Instance.ShowTips("你已经领取过该奖励！", "知道了", Color.yellow);                    
                }
                else                    
            {
                Main.Instance.ShowTips("你还没有达到领取条件！", "知道了", Color.yellow);
                //没达到领取条件
            }
        }
        else
                Main.Instance.ShowTips("今天你已经签过到了！", "知道了", Color.yellow);
        
    }
}
