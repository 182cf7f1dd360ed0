// Starts a battle through the menus, as a player would, for the battle tests.
public class BattlePlay : MenuPlay
{
    protected static Player Hero => GameManager.Instance.CurrentPlayer;

    // Hero and level are opened in the save first when locked; hints false marks the tutorial as seen.
    protected void Battle(int hero = 0, int level = 0, bool hints = false)
    {
        Boot();
        if (!hints) D.LeaderID = 4;
        if (D.HerosLevel[hero] < 0) D.HerosLevel[hero] = 0;
        if (D.HiSScore[level] < 0) D.HiSScore[level] = 0;
        Do("click StartUI/Enter", "click MainUI/List/Grid/Hero(Clone)[" + hero + "]", "click MainUI/Play",
            "click SelectLevelUI/List/Grid/Level(Clone)[" + level + "]", "click SelectLevelUI/OK", "wait 2");
        Xunit.Assert.NotNull(Hero);
    }
}
