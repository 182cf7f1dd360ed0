/*
 * Shows one row of the task list: the first unclaimed task of its group, whose reward it claims on
 * request. TaskUI fills tasktype and calls UpdateUI, and GetAward relies on the CurrentTask,
 * isCompleted and isClaimed values that UpdateUI leaves behind.
 */
using UnityEngine;
using System.Collections.Generic;

public class Taskitem : MonoBehaviour
{
    public UILabel Taskname;
    public UILabel Award;
    public UILabel Tip;
    public UILabel buttonlabel;
    public UISprite Tasksp;
    bool isCompleted, isClaimed;
    public List<TaskType> tasktype=new List<TaskType>();
    int CurrentTask = -1;
    // Use this for initialization
    void Start()
    {
       


    }

    private void showtask(TaskType i)
    {
        Tasksp.spriteName = TaskManager.Instance.GetTaskConfig(i).Iconname;
        Taskname.text = TaskManager.Instance.GetTaskConfig(i).Taskname;
        Award.text = TaskManager.Instance.GetTaskConfig(i).AwardContent;
        Tip.text = TaskManager.Instance.GetTaskConfig(i).Tis;
    }

    public void UpdateUI()
    {
        
        // Tasks are checked in group order. A state of 0 or 1 stops the loop and becomes
        // CurrentTask; any other state counts as claimed and the loop moves on. With states 2, 1,
        // 0, task 1 is shown as 已完成 with CurrentTask 1. If all tasks are claimed, the last one is
        // shown and CurrentTask keeps its previous value.
        for (int i = 0; i < tasktype.Count; i++)
        {
            isCompleted = false;
            isClaimed = false;
            int state = DataCenter.Instance.GetTaskState((int)tasktype[i]);
            if (state == 0)
            {
                buttonlabel.text = "未完成";
                showtask(tasktype[i]);
                CurrentTask = i;
                break;
            }
            else if (state == 1)
            {
                buttonlabel.text = "已完成";
                showtask(tasktype[i]);
                isCompleted = true;
                CurrentTask = i;
                break;
            }
            isCompleted = true;
            isClaimed = true;
            showtask(tasktype[i]);
            buttonlabel.text = "已领取";
        }
    }
    public void GetAward()
    {
        // A value of -1 means UpdateUI has never stopped on a task, so the call does nothing.
        if (CurrentTask != -1)
        {
            SoundManager.Instance.PlayOpenUISound(true);
            if (isCompleted)
            {
                if (isClaimed)
                {
                    Main.Instance.ShowTips("你已经领过该任务奖励！", "知道了", Color.yellow);
                }
                else
                {
                    TaskUI.Instance.GetTheAward(tasktype[CurrentTask]);
                    // Incrementing the counter records the claim, and the UpdateUI call below then
                    // reads the new state.
                    DataCenter.Instance.GetData().Taskbool[(int)tasktype[CurrentTask]]++;
                    DataCenter.Instance.SaveData();
                    UpdateUI();
                }
            }
            else
            {
                Main.Instance.ShowTips("你还没有完成该挑战任务！", "知道了", Color.yellow);
            }
        }
    }
}
