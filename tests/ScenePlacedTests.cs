/*
 * Drives the real game through Boot, Battle and Do, then checks each small script by the state it
 * leaves on scene objects or by the text a show command returns. Objects are reached by full
 * hierarchy paths, so renaming anything on such a path breaks these tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The small scene scripts that the game's own scenes carry, where the start places them.
public class ScenePlacedTests : BattlePlay
{
    /// <summary>
    /// GameObject.Find returns null for a missing path, so reading transform then throws instead of
    /// returning null.
    /// </summary>
    static Transform T(string path) => GameObject.Find(path).transform;

    [Fact]
    public void FpsCounterShowsFramesAndF1HidesIt()
    {
        Boot("wait 1.5");
        // A prefix check: any reading whose digits begin with 6 passes.
        Assert.Contains("FPS : 6", Do("show"));
        Assert.DoesNotContain("FPS", Do("key F1", "show"));
        // The second F1 press brings the counter back.
        Assert.Contains("FPS", Do("key F1", "show"));
    }

    [Fact]
    public void LoadingBarFillsWithTheHerosSpriteThenHides()
    {
        Boot("click StartUI/Enter", "click MainUI/List/Grid/Hero(Clone)[2]", "click MainUI/Play", "click SelectLevelUI/OK", "wait 0.6");
        var bar = GameObject.Find("UI Root/Camera/Loading/Bar/Progress").GetComponent<UISlider>();
        // After 0.6 s the bar is partly filled, neither empty nor near full.
        Assert.InRange(bar.value, 0.1f, 0.5f);
        See("Loading/Bar", "[hero2]");
        // One more second finishes the load, and the bar's object goes inactive.
        Do("wait 1");
        Assert.False(bar.gameObject.activeInHierarchy);
    }

    [Fact]
    public void HintArrowsBobWhileTheGameIsFrozen()
    {
        Battle(hints: true);
        Do("wait 2");
        var arrow = T("UI Root/Camera/GameUI/Hints/Hint/Arrow");
        float y = arrow.localPosition.y;
        Do("wait 0.2");
        Assert.NotEqual(y, arrow.localPosition.y);
        // The hero has not moved, so the game stayed frozen while the arrow moved.
        Assert.Equal(0f, Hero.transform.position.x);
    }

    [Fact]
    public void ArenaKeepsTheMenuRootsSetsFogAndTurnsFoliageToTheCamera()
    {
        Battle();
        Assert.Contains(Engine.Roots, r => r.name == "Main");
        Assert.Contains(Engine.Roots, r => r.name == "UI Root");
        Assert.Equal(new Color(0.5f, 0.6f, 0.7f), RenderSettings.fogColor);
        var cam = Scene.CurrentScene.sceneCamera.transform;
        var leaf = Engine.Roots.First(r => r.name.StartsWith("Arena")).transform.FindChild("Foliage0");
        var toCam = cam.position - leaf.position;
        // Flattening to the ground plane compares only the turn about the vertical axis; a dot
        // product above 0.99 means within about 8 degrees.
        toCam.y = 0;
        toCam.Normalize();
        Assert.True(Vector3.Dot(leaf.forward, toCam) > 0.99f);
        Assert.True(leaf.GetComponent<Renderer>().enabled);
        // Five units behind the camera, the leaf is out of view and its renderer should switch
        // off.
        leaf.position = cam.position - cam.forward * 5;
        Do("wait 0.1");
        Assert.False(leaf.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void BossWarningSlidesInAndRocks()
    {
        Battle();
        MonsterManager.Instance.gameObject.SendMessage("NewBoss");
        var tips = T("UI Root/Camera/GameUI/BossWarning");
        Do("wait 0.5");
        Assert.Equal(100f, tips.localPosition.x, 1);
        bool rocked = false;
        // Euler angles wrap into 0 to 360, so a tilt either way reads above 1 degree; up to six
        // steps of 0.1 s are allowed.
        for (int i = 0; i < 6 && !rocked; i++) { Do("wait 0.1"); rocked = tips.rotation.eulerAngles.z > 1f; }
        Assert.True(rocked);
    }

    [Fact]
    public void OffScreenMonsterGetsAnEdgeMarkerUntilItComesOnScreen()
    {
        Battle();
        Do("click GameUI/Pause"); // the others stand still meanwhile
        int before = Count(Do("show GameUI"), "Indicator(Clone)");
        var m = Object.Instantiate(ResourcesManager.Instance.AllMonsters[0]) as GameObject;
        m.transform.position = Hero.transform.position + new Vector3(60, 0, 0);
        Assert.Equal(before + 1, Count(Do("wait 0.1", "show GameUI"), "Indicator(Clone)"));
        m.transform.position = Hero.transform.position + new Vector3(2, 0, 0);
        // Two units from the hero is on screen, so the extra marker must go again.
        Assert.Equal(before, Count(Do("wait 0.1", "show GameUI"), "Indicator(Clone)"));
    }

    [Fact]
    public void DroppedGoldFlickersBeforeItVanishes()
    {
        Battle();
        var gold = Object.Instantiate(ResourcesManager.Instance.gold) as GameObject;
        gold.transform.position = Hero.transform.position + new Vector3(15, 0, 0);
        gold.GetComponent<Gold>().Life = 3;
        // Renderers are collected once, so each step checks the same set.
        var r = gold.GetComponentsInChildren<Renderer>();
        bool hidden = false;
        // The loop ends early once the gold object is destroyed (it then tests false) or any
        // renderer is off; 30 steps cover its 3-second life.
        for (int i = 0; i < 30 && gold && !hidden; i++) { Do("wait 0.1"); hidden = r.Any(x => !x.enabled); }
        Assert.True(hidden);
    }
}
