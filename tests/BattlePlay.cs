// Starts a battle through the menus, as a player would, for the battle tests.
public class BattlePlay : MenuPlay
{
    protected static Player Hero => GameManager.Instance.CurrentPlayer;

    // Hero and level are opened in the save first when locked; hints false marks the tutorial as seen;
    // save edits the save data (D) before the menus are played.
    protected void Battle(int hero = 0, int level = 0, bool hints = false, System.Action save = null)
    {
        Boot();
        if (!hints) D.LeaderID = 4;
        save?.Invoke();
        if (D.HerosLevel[hero] < 0) D.HerosLevel[hero] = 0;
        if (D.HiSScore[level] < 0) D.HiSScore[level] = 0;
        Do("click StartUI/Enter", "click MainUI/List/Grid/Hero(Clone)[" + hero + "]", "click MainUI/Play",
            "click SelectLevelUI/List/Grid/Level(Clone)[" + level + "]", "click SelectLevelUI/OK", "wait 2");
        Xunit.Assert.NotNull(Hero);
    }

    // The battle with only the monsters a test places (no waves, no drops).
    protected void Quiet(int hero = 0, System.Action save = null)
    {
        Battle(hero, save: save);
        MonsterManager.Instance.End();
    }

    // Walks that many seconds with the stick dragged by (dx, dz) (each command runs 0.1 s on).
    protected void Walk(float dx, float dz, float seconds) => Do("press GameUI/Stick", System.FormattableString.Invariant($"drag GameUI/Stick {dx} {dz}"),
        System.FormattableString.Invariant($"wait {seconds - 0.2f}"), "release GameUI/Stick");

    // A floating note (Main.ShowTips) saying this.
    protected void Note(string text) => Xunit.Assert.Contains("Tips: \"" + text + "\"", Do("show"));

    // A monster of that kind (ResourcesManager.AllMonsters index) placed (dx, dz) from the hero, as the call skill places them.
    protected static Monster Near(int id, float dx, float dz = 0) => MonsterManager.Instance.GenerateMonsterAround(
        Hero.transform.position + new UnityEngine.Vector3(dx, 0, dz), id, 1, 0)[0].GetComponent<Monster>();
}
