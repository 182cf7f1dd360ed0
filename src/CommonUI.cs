/*
 * Shows the saved gold and kill totals from DataCenter, refreshing them on every enable or when
 * UpdateGoldAndKillLabel is called.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour
{

    public UILabel goldLabel;
    public UILabel killNumberLabel;

    void Start()
    {

    }

    void OnEnable()
    {
        UpdateGoldAndKillLabel();
    }

    public void UpdateGoldAndKillLabel()
    {
        goldLabel.text = DataCenter.Instance.Gold.ToString();
        killNumberLabel.text = DataCenter.Instance.KillNumber.ToString();
    }


}
