using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

// Battle jobs 8-11 (JOBS.md): carried prop, hero skill, runes and pet, drops and equipment.
public class BattleGearTests : BattlePlay
{
    static GameManager G => GameManager.Instance;

    static float Flat(Component a, Component b)
    {
        var d = a.transform.position - b.transform.position;
        d.y = 0;
        return d.magnitude;
    }

    // Walks straight to that ground point (the stick turns with the camera's pitch; 5 m/s).
    void WalkTo(Vector3 p)
    {
        var d = p - Hero.transform.position;
        var f = Scene.CurrentScene.sceneCamera.transform.forward;
        Walk(d.x * 10, d.z * 10 / Mathf.Sqrt(f.x * f.x + f.z * f.z), Mathf.Sqrt(d.x * d.x + d.z * d.z) / 5);
    }

    [Fact]
    public void EachCarriedPropWorksInBattle()
    {
        for (int p = 0; p < 8; p++)
        {
            Quiet(save: () => { D.OwnProps[p] = 5; D.CurrentPropUsed = p; });
            int take = Math.Min(PropManager.Instance.GetPropMaxTake((PropType)p), 5);
            See("GameUI/Prop", "[prop" + p + "]", "Count: \"" + take + "\"");
            Hero.Life = 2; // for the life and magic props
            G.Magic = 0;
            var m = p == 0 ? Near(0, 0, 6) : p == 4 ? Near(0, 5) : p == 5 || p == 6 ? Near(8, 1) : null;
            Do("click GameUI/Prop");
            See("GameUI/Prop", "Count: \"" + (take - 1) + "\"");
            Assert.Equal(4, D.OwnProps[p]);
            Assert.Equal(1, D.Taskbool[(int)TaskType.Gold2]); // the first prop used
            switch ((PropType)p)
            {
                case PropType.Faker: // monsters go for the decoy where the hero stood, not the hero walking off
                    Walk(50, 0, 1.5f);
                    Do("wait 1.5");
                    Assert.Contains("prop Faker(Clone) at (0.0, 0.0)", Do("world"));
                    Assert.True(Flat(m, Faker.Instance) < 1.5f && Flat(m, Hero) > 5);
                    break;
                case PropType.Life: // +1 up to the maximum
                    See("GameUI/Hearts", "Heart[2]");
                    Do("click GameUI/Prop");
                    Assert.Equal(3, Hero.Life);
                    break;
                case PropType.Magic:
                    Assert.Contains("magic 6/6", Do("world"));
                    See("GameUI/Magic", "value 1");
                    break;
                case PropType.DoubleGold: // picked gold goes double into the pig, paid out when the pig is shot
                    Assert.Contains("greed pig GreedPig(Clone)", Do("world"));
                    G.AddGold(5);
                    See("GameUI", "PigGold/Count: \"10\"", "GameUI/Gold: \"0\"");
                    Do("press GameUI/Fire", "wait 3", "release GameUI/Fire");
                    Assert.DoesNotContain("greed pig", Do("world"));
                    See("GameUI", "GameUI/Gold: \"10\"");
                    NotSee("GameUI", "PigGold");
                    break;
                case PropType.SpiderWeb: // the monster walking in stops at its edge
                    Do("wait 3");
                    Assert.Contains("prop SpiderWeb(Clone)", Do("world"));
                    Assert.True(Flat(m, Hero) > 3);
                    break;
                case PropType.SmallMine: // blows up on the boss stepping on it: 30 of its 80
                case PropType.BigMine: // 100: the boss dies
                    Do("wait 2");
                    Assert.DoesNotContain("Mine(Clone)", Do("world"));
                    if (p == 5) Assert.Equal(50, m.Life);
                    else Assert.True(m == null);
                    break;
                case PropType.Runes:
                    Assert.Contains("runes 1", Do("world"));
                    See("GameUI/Runes", "Runes/Rune: [rune]");
                    break;
            }
        }
    }

    [Fact]
    public void CarriedCountIsTheSmallerOfTakeLimitAndOwnedAndTipsWhenNoneCarriedOrLeft()
    {
        Quiet(save: () => { D.OwnProps[1] = 1; D.CurrentPropUsed = 1; }); // life: limit 2, 1 owned
        See("GameUI/Prop", "Count: \"1\"");
        Do("click GameUI/Prop", "click GameUI/Prop");
        Note("该道具不足！");
        Assert.Equal(0, D.OwnProps[1]);
        Quiet(save: () => { D.OwnProps[0] = 5; D.CurrentPropUsed = 0; }); // decoy: limit 3 of 5 owned
        Do("click GameUI/Prop", "click GameUI/Prop", "click GameUI/Prop", "click GameUI/Prop");
        Note("该道具不足！");
        See("GameUI/Prop", "Count: \"0\"");
        Assert.Equal(2, D.OwnProps[0]);
        Quiet(save: () => D.CurrentPropUsed = (int)PropType.PropNone);
        See("GameUI/Prop", "Icon: [GameUI12]");
        NotSee("GameUI/Prop", "Count");
        NotSee("GameUI/HeartsBg", "Bg[3]"); // three slots for three lives
        Do("click GameUI/Prop");
        Note("没有携带任何道具！");
        // A prop carried again shows its count in the next battle of the same run.
        Do("click GameUI/Pause", "click GameUI/PausePanel/End", "wait 1", "click MainUI/Prop", "click PropUI/Carry", "click Back",
            "click MainUI/Play", "click SelectLevelUI/OK", "wait 2");
        See("GameUI/Prop", "Count: \"");
    }

    [Fact]
    public void EachHeroSkillWorksForItsMagic()
    {
        for (int h = 0; h < 8; h++)
        {
            Quiet(h);
            // Where each skill meets it: laser ahead, strike circling 3 m round, turret, blast, copy, wind starting
            // on the hero, web growing out, flashes within 4 m; unless stopped it walks into the hero.
            var m = Near(0, h == 1 ? -3 : 0, h == 2 ? 5 : h == 5 ? 0.5f : h == 6 ? 5 : 3);
            var n = h == 0 || h == 5 ? Near(0, 0, h == 0 ? 4 : -0.5f) : null; // a second one in the laser or wind
            int cost = HeroManager.Instance.GetHeroConfig(h).SkillCost;
            Do("click GameUI/Skill");
            if (n) Assert.True(m.Life < 4 && n.Life < 4, "both hurt at once, hero " + h);
            See("GameUI/Skill", "CD: [cd] fill 0.9");
            Assert.Contains(Invariant($"magic {6 - cost}/6"), Do("world"));
            switch (h)
            {
                case 4: // a decoy copy that shoots the monsters
                    Assert.Equal(2, Count(Do("world"), "hero Hero4(Clone)"));
                    break;
                case 6: // the web holds the monster where it reached it
                    Do("wait 1");
                    var at = m.transform.position;
                    Do("wait 1.5");
                    Assert.Equal(at, m.transform.position);
                    Assert.True(Flat(m, Hero) > 1.5f);
                    break;
            }
            Do("wait 2");
            if (h != 6) Assert.True(m == null, "hero " + h);
            Assert.Contains(Invariant($"magic {6 - cost}/6"), Do("world")); // no regrowth at its level 0
            if (h == 4) Do("wait 6"); // the copy's 8 s end (and with it the static Skill4.Enabled)
        }
    }

    [Fact]
    public void SkillNeedsMagicCoolsDownForItsCDAndMagicRegrowsWithItsLevel()
    {
        Quiet(save: () => D.HeroSkillsLevel[0][1] = 5); // regrows 5/180 of the maximum a second
        G.Magic = 2; // SkillCost 3
        Do("click GameUI/Skill");
        Note("魔法值不够！");
        See("GameUI/Skill", "[cd] fill 0\n");
        Assert.True(G.Magic < 3);
        G.Magic = 6;
        Do("click GameUI/Skill", "click GameUI/Skill");
        Note("技能尚未冷却完毕！");
        float magic = G.Magic;
        Assert.InRange(magic, 3, 3.2f);
        Do("wait 3");
        See("GameUI/Skill", "[cd] fill 0.4");
        Do("wait 2.8");
        See("GameUI/Skill", "[cd] fill 0\n");
        Assert.InRange(G.Magic - magic, 0.8f, 1.2f); // about 6 s of 1/6
        magic = G.Magic;
        Do("click GameUI/Skill");
        Assert.Equal(magic - 3, G.Magic, 0.2f);
    }

    // Runes from the carried rune prop (limit 3), from rune drops taken, the carried pet Pet0 at level 1 (18 s).
    void PetBattle() => Quiet(save: () => { D.OwnProps[7] = 3; D.CurrentPropUsed = 7; D.SelectedPet = 0; D.PetsUnlock[0] = 1; });

    [Fact]
    public void ThreeRunesCallThePetWhichChasesAndHurtsMonstersForItsTime()
    {
        PetBattle();
        Do("click GameUI/Prop", "click GameUI/Prop");
        See("GameUI/Runes", "Rune[1]");
        NotSee("GameUI", "PetTime");
        var m = Near(1, 6);
        Do("click GameUI/Prop");
        var pet = Engine.Roots.Select(r => r.GetComponent<Pet>()).First(c => c != null);
        Assert.InRange(Flat(pet, Hero), 1, 2.1f); // called next to the hero
        Assert.Contains(Enumerable.Range(0, 20), _ => RandomPositionGenerator.Instance.GetPlayerAroundRandomPosition().z < Hero.transform.position.z); // on any side
        var w = Do("world");
        Assert.Contains("pet Pet0(Clone)", w);
        Assert.Contains("runes 0", w);
        Assert.Equal(1, D.Taskbool[(int)TaskType.SignMoth1]); // the first pet called
        See("GameUI", "PetTime: value 0.9");
        Do("wait 3");
        Assert.True(m == null);
        Assert.Contains("kills 1", w = Do("world"));
        Assert.Contains("pet Pet0(Clone)", w);
        Do("wait 12");
        Assert.Contains("pet Pet0(Clone)", Do("world"));
        Do("wait 3");
        Assert.DoesNotContain("pet ", Do("world"));
        NotSee("GameUI", "PetTime");
    }

    // A drop laid at the hero's feet, so that the hero stands on it: the rune for -1, else equipment k.
    static void Lay(int k)
    {
        var r = ResourcesManager.Instance;
        (UnityEngine.Object.Instantiate(k < 0 ? r.RuneGO : r.AllEquipSceneProps[k]) as GameObject).transform.position = Hero.transform.position;
    }

    [Fact]
    public void RunesTakenWhileThePetIsOutLengthenItsTime()
    {
        PetBattle();
        Do("click GameUI/Prop", "click GameUI/Prop", "click GameUI/Prop", "wait 10");
        See("GameUI", "PetTime: value 0.4");
        Lay(-1);
        Do("wait 0.1");
        Assert.Contains("runes 0", Do("world"));
        Assert.Equal(10, G.PetAddTime);
        See("GameUI", "PetTime: value 0.6"); // 18 of 28 s left
        Do("wait 17");
        Assert.Contains("pet Pet0(Clone)", Do("world"));
        Do("wait 1");
        Assert.DoesNotContain("pet ", Do("world"));
        Assert.Equal(0, G.PetAddTime);
    }

    static Vector3 At(string world, string what)
    {
        var m = System.Text.RegularExpressions.Regex.Match(world, what + @" at \(([-\d.]+), ([-\d.]+)\)");
        Assert.True(m.Success, what);
        return new Vector3(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 0,
            float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void EveryFifteenSecondsARuneOrAnEquippedItemDropsAndWalkingOntoItTakesIt()
    {
        Battle(); // equipped: Type0 and Type4
        Hero.StartProtect(40); // alive among the waves while waiting
        Do("wait 12");
        Assert.DoesNotContain("drop", Do("world"));
        Do("wait 2");
        var w = Do("world");
        var kind = new[] { "Rune", "SpecialWeapon1", "SpecialWeapon5" }.Single(k => w.Contains("drop " + k + " "));
        var at = At(w, "drop " + kind);
        Assert.Equal(6, Math.Abs(at.x));
        Assert.Equal(6, Math.Abs(at.z));
        Walk(0, 50, 3); // on, till it is behind the camera's view
        See("GameUI", kind == "Rune" ? "[yuntiejinshi]" : "[weapon" + kind[^1] + "]");
        WalkTo(at);
        w = Do("world");
        Assert.DoesNotContain("drop", w);
        if (kind == "Rune") Assert.Contains("runes 1", w);
        else
        {
            Assert.Contains("equip Type" + (kind[^1] - '1'), w);
            Assert.Equal(30, Count(Do("show GameUI/Ammo"), "Bit(Clone)"));
        }
    }

    int Bits() => Count(Do("show GameUI/Ammo"), "Bit(Clone)");

    static int Shots() => Engine.Roots.Count(r => r.name == "HeroBullet(Clone)");

    [Fact]
    public void EquipmentSwapsTheGunTillItsAmmoRunsOutAndTakingItAgainRaisesItsLevel()
    {
        Quiet(save: () => D.OwnEquipsLevel[2] = 1); // the fan: 3 bullets a shot at level 1, 4 at level 2
        Lay(2);
        Do("wait 0.1");
        Assert.Contains("equip Type2", Do("world"));
        Assert.IsType<ScatterGun>(Hero.GetComponentsInChildren<Weapon>().Single());
        Assert.Equal(30, Bits());
        Do("press GameUI/Fire", "release GameUI/Fire");
        Assert.Equal(29, Bits());
        Assert.Equal(3, Shots());
        Lay(2);
        Do("wait 3");
        Assert.Equal(30, Bits());
        Do("press GameUI/Fire", "release GameUI/Fire");
        Assert.Equal(4, Shots());
        Do("press GameUI/Fire", "wait 8");
        Assert.Contains("equip EquipNone", Do("world"));
        NotSee("GameUI", "GameUI/Ammo");
        Assert.Equal("Gun0(Clone)", Hero.GetComponentsInChildren<Weapon>().Single().name);
    }

    [Fact]
    public void EachEquipmentGunAndBulletDoesItsWork()
    {
        Quiet(save: () => { for (int i = 0; i < 8; i++) D.OwnEquipsLevel[i] = 0; D.HeroSkillsLevel[0][2] = 5; }); // aims 6 m far
        Hero.StartProtect(60); // the placed monsters walk into the hero
        for (int k = 0; k < 8; k++)
        {
            MonsterManager.Instance.End();
            Monster a = Near(0, 0, k == 2 ? 4 : 3), b = k == 1 ? Near(0, 2.5f, 3) : k == 3 ? Near(0, 1.5f, 3.5f) : k == 4 ? Near(0, 0, 5.5f) : k == 5 ? Near(0, 1, 3) : null;
            Lay(k);
            Do("wait 0.1", "press GameUI/Fire");
            if (k == 2) Assert.Equal(3, Shots()); // a fan of three
            Do("release GameUI/Fire", "wait 0.3");
            Assert.Contains("equip Type" + k, Do("world"));
            if (k == 2) Assert.True(a == null || a.Life < 4);
            else Assert.Equal(k == 0 ? 1 : 2, a.Life); // 2 a shot; the laser cannon's level adds 1
            Vector3 at = a.transform.position, bt = b ? b.transform.position : at;
            switch (k)
            {
                case 1: // bounces on to the next monster
                case 4: // splits into three that fly on
                    Assert.True(b.Life < 4, "kind " + k);
                    break;
                case 3: // a bomb that slows the monsters around
                    Assert.Equal(1.1f, a.GetNavAgent().speed);
                    Assert.Equal(1.1f, b.GetNavAgent().speed);
                    break;
                case 5: // ice that holds the monsters around for 2 s
                case 6: // a web blast that holds them for 1.5 s
                case 7: // a thunder blast that holds them for 1 s
                    Do("wait 0.1");
                    Assert.Equal(at, a.transform.position);
                    if (b) Assert.Equal(bt, b.transform.position);
                    break;
            }
        }
        // The last gamma or ice shot still hits with its gun's level after the gun has switched back.
        foreach (int k in new[] { 3, 5 })
        {
            MonsterManager.Instance.End();
            var f = Hero.transform.forward * 8; // ahead, out of the aim range
            Monster a = Near(0, f.x, f.z);
            Lay(k);
            Do("wait 0.1");
            G.currentEquipLeftBullet = 1;
            Do("press GameUI/Fire", "wait 0.7", "release GameUI/Fire");
            Assert.Contains("equip EquipNone", Do("world"));
            var at = a.transform.position;
            Do("wait 0.1");
            if (k == 3) Assert.Equal(1.1f, a.GetNavAgent().speed); // slowed by the bomb
            else Assert.Equal(at, a.transform.position); // held by the ice
        }
        // A split shot stops at a wall (terrain) in its way.
        MonsterManager.Instance.End();
        var wall = BattleBuild.Obj("Wall", null, Hero.transform.position + new Vector3(0, 1, 2), LayerManager.TerrainLayer);
        wall.transform.localScale = new Vector3(4, 3, 0.5f);
        wall.AddComponent<BoxCollider>();
        Monster c = Near(0, 0, 4.5f);
        Lay(4);
        Do("wait 0.1", "press GameUI/Fire", "release GameUI/Fire", "wait 0.3");
        Assert.Equal(4, c.Life);
    }

    [Fact]
    public void HeroesGetTheExclusiveBonusesOfTheirOwnEquipment()
    {
        for (int h = 3; h < 8; h++)
        {
            Quiet(h, () => { for (int i = 0; i < 8; i++) D.OwnEquipsLevel[i] = 0; });
            Hero.StartProtect(30);
            Monster a = Near(h == 3 ? 2 : 0, 0, 3), b = h == 4 ? Near(0, 0, -4.5f) : null;
            Lay(h);
            Do("wait 0.1");
            if (h == 6)
            {
                Walk(50, 0, 1); // at 5.5 m/s
                Assert.InRange(Hero.transform.position.x, 5.4f, 5.6f);
                continue;
            }
            Do("press GameUI/Fire", "release GameUI/Fire", h == 3 ? "wait 1" : "wait 0.3");
            switch (h)
            {
                case 3: // the slowing bomb also hurts 20 a second (3 + 20 of 10); the fan gets twice the ammo
                    Assert.True(a == null);
                    Lay(2);
                    Do("wait 0.1");
                    Assert.Equal(60, Bits());
                    break;
                case 4: // the split shoots a second fan backwards, and only three copies fly on ahead
                    Assert.True(b.Life < 4);
                    Assert.Equal(3, Engine.Roots.Count(r => r.name == "SplitShot(Clone)" && r.transform.position.z > 3));
                    break;
                case 5: // the ice holds for 3 s
                    var at = a.transform.position;
                    Do("wait 1.8");
                    Assert.Equal(at, a.transform.position);
                    break;
                case 7: // the thunder hurts double (6 of 4)
                    Assert.True(a == null);
                    break;
            }
        }
    }
}
