using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void FirstLaunchGrants2000GoldAndUnreadableSaveStartsFresh()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "not json");
        PlayerPrefs.Load(path);
        DataCenter.Instance.Init();
        Assert.Equal(2000, DataCenter.Instance.GetData().Gold);
        Assert.Equal(-1, DataCenter.Instance.GetHisScore(1));
        PlayerPrefs.Save();
        PlayerPrefs.Load(path);
        Assert.Equal(1, PlayerPrefs.GetInt("award2000", 0));
    }
}
