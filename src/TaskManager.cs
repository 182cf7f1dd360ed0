/*
 * Loads task definitions from a JSON text asset into TaskConfig records and returns them by
 * TaskType.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft;
public class TaskConfig
{
    public string Taskname;
    public string Iconname;
    public string Tis;
    public string AwardContent;
    public int AwardGold;
    public int AwardKill;
    public int PropID;
    public int PropCount;
}

public class TaskManager : MonoBehaviour
{
    public static TaskManager Instance;
    public TextAsset taskConfig;
    TaskConfig[] alltaskConfig;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        alltaskConfig = JsonConvert.DeserializeObject<TaskConfig[]>(taskConfig.text);
    }



    public int GetTaskCount()
    {
        return alltaskConfig.Length;
    }
    public TaskConfig GetTaskConfig(TaskType id)
    {
        // The TaskType value is used as the array index, so the JSON order must match the enum.
        // Calls made before Start find the array still null.
        return alltaskConfig[(int)id];
    }

}
