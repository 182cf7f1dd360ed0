/*
 * Plays a first session that moves the music slider to 0.5 and buys the prop at index 5, quits,
 * then boots twice more: once to check that the slider, the gold and the owned prop came back, and
 * once after overwriting the save with text that isn't JSON, to check a fresh 2000 gold and no
 * props.
 */
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests : MenuPlay
{
    [Fact]
    public void FirstLaunchGrantsGoldOnceProgressComesBackAndAnUnreadableSaveStartsFresh()
    {
        Boot("click StartUI/Settings", "slide StartUI/SettingsPanel/Music 0.5", "click StartUI/SettingsPanel/Close",
            "click StartUI/Enter", "click MainUI/Prop", "click PropUI/Items/Item[5]", "click PropUI/Buy", "quit");
        Assert.True(g.Quit);
        Boot("click StartUI/Settings");
        See("StartUI/SettingsPanel/Music", "value 0.5");
        Assert.Equal(1900, D.Gold);
        Assert.Equal(1, D.OwnProps[5]);
        Do("click StartUI/SettingsPanel/Close", "click StartUI/Enter");
        See("CommonUI", "Gold: \"1900\"");
        File.WriteAllText(save, "{not json");
        Boot();
        Assert.Equal(2000, D.Gold);
        Assert.Equal(0, D.OwnProps[5]);
    }
}
