using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Battle jobs 5-7 and 12-14 (JOBS.md): move and fire, waves and boss, gold, tutorial hints, pause and end, death and score.
public class BattleTests : BattlePlay
{
    static GameManager G => GameManager.Instance;

    static float Yaw => Hero.transform.rotation.eulerAngles.y;

    static void Face(Component c)
    {
        var d = c.transform.position - Hero.transform.position;
        d.y = 0;
        Hero.transform.rotation = Quaternion.LookRotation(d);
    }

    static float Dist(Component c)
    {
        var d = c.transform.position - Hero.transform.position;
        d.y = 0;
        return d.magnitude;
    }

    static int Count(string name) => Engine.Roots.Count(r => r.name == name && r.activeSelf);

    static AudioSource[] Sounds(int clip) => Engine.Roots.Select(r => r.GetComponent<AudioSource>())
        .Where(a => a != null && a.isPlaying && a.clip == SoundManager.Instance.AllAudioClips[clip]).ToArray();

    // Shot dead at once (its life set to 1), facing it.
    void Kill(Monster m)
    {
        m.Life = 1;
        Face(m);
        Do("press GameUI/Fire", "release GameUI/Fire");
    }

    // The next case: no monsters, and the protection, slowing and stop run out.
    void Next()
    {
        MonsterManager.Instance.End();
        Do("wait 3.1");
        Hero.Life = 3;
        G.Magic = 6;
    }

    static string Kinds(string world) => string.Join(" ", new[] { "Small", "Middle", "Big", "Money", "Boss" }.Where(k => world.Contains("monster " + k)));

    static readonly string[] Hints = { "按住摇杆移动", "按住开火键射击", "点击道具键使用道具", "点击技能键释放技能" };

    void Await(int hint)
    {
        for (int n = 0; n < 50 && !Do("show GameUI/Hints").Contains(Hints[hint]); n++) Do("wait 0.1");
    }

    // Waits for hint i, checks that it froze the game, and uses its control (0 move, 1 fire, 2 prop, 3 skill).
    void Hint(int i, params string[] use)
    {
        Await(i);
        See("GameUI/Hints", "Hint: \"" + Hints[i] + "\"");
        float t = Time.time;
        Do("wait 1");
        Do(i == 0 ? new[] { "click GameUI/Prop" } : new[] { "press GameUI/Stick", "release GameUI/Stick" }); // another control does not end it
        Assert.Equal(t, Time.time);
        See("GameUI/Hints", Hints[i]);
        Do(use);
        Do("wait 0.6");
        Assert.True(Time.time > t);
        NotSee("GameUI/Hints", Hints[i]);
    }

    void Die()
    {
        Hero.Life = 1;
        Near(0, 0.5f);
        Do("wait 0.3");
        See("GameUI/Revive", "Text: \"是否复活？\"", "Yes", "No");
        Assert.Contains("lives 0", Do("world"));
    }

    // Job 5
    [Fact]
    public void StickMovesTheHeroAndFireTurnsToTheNearestMonsterAndShootsItDead()
    {
        Quiet(save: () => { D.KillM = 8; D.Soundvalue = 0.5f; });
        Walk(0, 50, 1); // up: away from the camera
        Assert.InRange(Hero.transform.position.z, 4.5f, 5.5f);
        Assert.InRange(Hero.transform.position.x, -0.01f, 0.01f);
        Walk(50, 0, 0.6f);
        Assert.InRange(Hero.transform.position.x, 2.5f, 3.5f);
        var near = Near(0, -1.5f);
        var far = Near(0, 0, -2.8f);
        Do("press GameUI/Fire", "wait 0.2");
        Assert.InRange(Yaw, 269, 271); // faces the nearer one, on its left
        Assert.InRange(near.Life, 1, 3);
        Do("wait 0.5");
        Assert.True(near == null);
        Assert.Equal(0.5f, Sounds(5).Single().volume); // its death sound at the sound setting
        Assert.InRange(Yaw, 170, 190);
        Assert.Contains("kills 1", Do("world"));
        See("GameUI/Kills", "Kills: \"1\"");
        Do("wait 1");
        Assert.True(far == null);
        See("GameUI/Kills", "Kills: \"2\"");
        Assert.Equal(1, D.Taskbool[(int)TaskType.KillBoss10Complete]); // the tenth kill ever
    }

    // The stick turns with the camera; firing with nothing aimed backs off; the aim range grows with its skill; a
    // kill counts the monster's kill number, doubled by the lucky kill skill ("X2"); the death effect by kind.
    [Fact]
    public void StickFollowsTheCameraFireReachesTheAimRangeAndLuckyKillsCountDouble()
    {
        Quiet(save: () => { D.HeroSkillsLevel[0][4] = 10; D.HeroSkillsLevel[0][2] = 5; });
        Scene.CurrentScene.sceneCamera.transform.rotation = Quaternion.Euler(new Vector3(50, 90, 0));
        Walk(0, 50, 1); // up: the camera now looks along +x
        Assert.InRange(Hero.transform.position.x, 4.5f, 5.5f);
        Assert.InRange(Hero.transform.position.z, -0.01f, 0.01f);
        Do("press GameUI/Fire");
        Walk(0, 50, 0.5f); // firing with nothing aimed, the hero backs off facing away from its way
        Assert.InRange(Yaw, 269, 271);
        var m = Near(4, 0, 5.5f); // in the aim range of 6 that the skill level 5 gives (3 without)
        Do("wait 0.5");
        Assert.InRange(Yaw, -1, 1);
        Assert.True(m.Life < 24);
        m.Life = 1;
        for (int i = 0; m != null && i < 20; i++) Do("wait 0.05");
        Assert.Contains("kills 6", Do("world")); // a big monster counts 3, doubled by the lucky kill skill
        Note("X2");
        Assert.Equal(1, Count("RobotDeath(Clone)"));
    }

    // The project's layer collision matrix: shots meet monsters only, and the auto-aim looks for monsters only.
    [Fact]
    public void ShotsOfTheHeroItsTurretAndDecoyCopyPassTheHeroesAndPetsAndAimSkipsPets()
    {
        Quiet(2);
        Do("click GameUI/Skill");
        var turret = Engine.Roots.First(r => r.name == "Turret(Clone)");
        var d = Hero.transform.position - turret.transform.position;
        d *= 4 / d.magnitude;
        var m = Near(0, d.x, d.z); // the turret shoots it through the hero
        Do("wait 1");
        Assert.True(m == null);
        Assert.Equal(3, Hero.Life);

        Quiet(4);
        G.Runes = 3;
        Do("click GameUI/Skill", "wait 0.2");
        var copy = Engine.Roots.Select(r => r.GetComponent<Player>()).Single(p => p != null && p != Hero);
        var pet = Engine.Roots.Select(r => r.GetComponent<Pet>()).Single(p => p != null);
        Face(copy);
        Do("press GameUI/Fire", "wait 1");
        Assert.Equal(1, copy.Life);
        Face(pet);
        float yaw = Yaw, life = pet.Life;
        Do("wait 1");
        Assert.Equal(yaw, Yaw);
        Assert.Equal(life, pet.Life);
        Assert.Equal(3, Hero.Life);
        NotSee("GameUI", "Revive");
        Do("wait 6"); // the copy's time runs out (Skill4.Enabled, static, would outlive the battle)
    }

    // Job 6
    [Fact]
    public void WavesBringMonstersByKindWithinCapsAndTheBossAfterTheWaveTimeWhoseDeathStartsTheNext()
    {
        Battle();
        Hero.StartProtect(1000); // the hero lives through the wave
        var mm = MonsterManager.Instance;
        Do("wait 28"); // one a second: small and middle ones up to their caps
        Assert.Equal("Small Middle", Kinds(Do("world")));
        Assert.Equal(15, mm.smallMonsters.Count);
        Assert.Equal(5, mm.middleMonsters.Count);
        Do("wait 3"); // after 30 s money ones, and big ones when fewer than 20 others are out
        Assert.Equal("Small Middle Money", Kinds(Do("world")));
        Do("press GameUI/Fire", "wait 1", "release GameUI/Fire");
        for (int i = 0; i < 20 && mm.bigMonsters.Count == 0; i++) Do("wait 0.5");
        Assert.Contains("Big Money", Kinds(Do("world")));
        Assert.Single(mm.bigMonsters);
        Assert.InRange(mm.moneyMonsters.Count, 1, 2);
        Assert.InRange(mm.smallMonsters.Count + mm.middleMonsters.Count + mm.bigMonsters.Count, 1, 20);
        NotSee("GameUI", "BossWarning");
        Do(FormattableString.Invariant($"wait {91.5f - Time.time}")); // 60 s more: the boss, with its warning
        Assert.Contains("monster BossRobot(Clone)", Do("world"));
        See("GameUI", "BossWarning: [boss]");
        var boss = mm.Boss.GetComponent<Monster>();
        Hero.transform.position = new Vector3(0, 0, 10); // away from the crowd, the boss before it
        boss.transform.position = new Vector3(0, 0.2f, 12);
        Do("wait 0.1");
        Kill(boss);
        Do("wait 0.1");
        Assert.True(boss == null);
        NotSee("GameUI", "BossWarning");
        Assert.Equal(1, mm.CurrentWave); // the next wave
    }

    // Each skill kind, as the host's prefabs spread them among the monster kinds (host/Prefabs.cs Monsters).
    [Fact]
    public void MonstersChaseTheHeroAndShootRushCallThrowAndSpeedUp()
    {
        Quiet();
        var m = Near(0, 6); // no skill: it chases at its speed
        Do("wait 1");
        Assert.InRange(Dist(m), 3.4f, 3.8f);
        Next();
        Near(2, 5); // shoots a shell: a life
        Do("wait 1.5");
        Assert.Equal(2, Hero.Life);
        Next();
        Near(3, 2.5f); // spits: slowed
        Do("wait 1");
        Assert.True(Hero.SlowDown);
        Next();
        m = Near(3, 6); // holds, then rushes 10 m through the hero
        Do("wait 1.8");
        Assert.InRange(Dist(m), 5.9f, 6.1f);
        Do("wait 1.2");
        Assert.InRange(m.transform.position.x, -4.2f, -3.8f);
        Assert.Equal(2, Hero.Life);
        Next();
        Near(8, 2.5f); // the boss calls three small ones, then drains magic to a quarter
        Do("wait 0.5");
        Assert.Equal(3, Count("SmallRobot(Clone)"));
        Do("wait 1.5");
        Assert.Equal(1.5f, G.Magic);
        Next();
        Near(4, 6); // throws an iron stone: a life
        Do("wait 0.8");
        Assert.Equal(2, Hero.Life);
        Next();
        Near(5, 6); // throws a web: the hero stands still
        Do("wait 0.8");
        Walk(-50, 0, 1);
        Assert.InRange(Hero.transform.position.x, -0.01f, 0.01f);
        Next();
        m = Near(1, 6); // speeds up to 6 m/s
        Do("wait 0.5");
        Assert.InRange(Dist(m), 2.2f, 2.6f);
    }

    // The death effects: a split, a lasting region (radial: slows; magic: hurts the hero, kills monsters for double).
    [Fact]
    public void DyingMonstersSplitOrLeaveARegionThatSlowsOrHurtsTheHeroAndKillsMonsters()
    {
        Quiet();
        var m = Near(9, 2.5f);
        Kill(m);
        Do("wait 0.1");
        Assert.True(m == null);
        var split = Engine.Roots.Where(r => r.name == "SmallBeast(Clone)").ToList();
        Assert.Equal(4, split.Count); // smaller, without skills or death effects
        Assert.All(split, s => Assert.Equal(0.7f, s.transform.localScale.x, 3));
        Assert.All(split, s => Assert.Null(s.GetComponent<MonsterSkillBase>()));
        Next();
        m = Near(3, 1.5f); // a radial region: slowed
        Kill(m);
        Do("wait 0.6");
        Assert.Equal(1, Count("RegionRadial(Clone)"));
        Assert.True(Hero.SlowDown);
        Next();
        int kills = G.KillNumber;
        m = Near(5, 1.5f); // a magic region: a life, and kills monsters in it for double
        Near(0, 2.5f);
        Kill(m);
        Do("wait 0.6");
        Assert.Equal(2, Hero.Life);
        Assert.Equal(kills + 3 + 2, G.KillNumber);
        Do("wait 5");
        Assert.Equal(0, Count("RegionMagic(Clone)"));
    }

    // A touch costs a life and protects the hero 3 s; hits within 3 s + the protection skill's level of the last
    // one miss (the avoid skill's miss: a "Miss" note) and protect 3 s again; the avoid skill's level lowers the chance of a hit.
    [Fact]
    public void ATouchingMonsterCostsALifeThenTheHeroIsProtectedAndHitsSoonAfterMiss()
    {
        Quiet(save: () => D.HeroSkillsLevel[0][6] = 2);
        Near(0, 1);
        Do("wait 0.2");
        Assert.Equal(2, Hero.Life);
        Do("wait 2.6");
        Assert.Equal(2, Hero.Life); // protected for 3 s
        Do("wait 0.3");
        Note("Miss"); // within 5 s of the last hit
        Assert.Equal(2, Hero.Life);
        Do("wait 2");
        Assert.Equal(2, Hero.Life); // the miss protects for 3 s, past the hit's 5 s
        Do("wait 1");
        Assert.Equal(1, Hero.Life);
        Quiet(save: () => D.HeroSkillsLevel[0][5] = 20); // 5 % less per level
        Near(0, 1);
        Do("wait 0.2");
        Note("Miss");
        Assert.Equal(3, Hero.Life);
    }

    // Job 7: money monsters throw their gold when they die; it lands, flickers, and is picked up within reach.
    [Fact]
    public void AKilledMoneyMonsterThrowsGoldThatIsPickedUpWithinReach()
    {
        Quiet(save: () => D.HeroSkillsLevel[0][7] = 5); // reach 0.1 + 2.5
        Kill(Near(6, 2));
        Assert.Contains("gold at", Do("world"));
        Assert.Equal(10, Count("Gold(Clone)") + G.GoldNumber);
        Do("wait 1.5");
        Walk(50, 0, 0.5f); // onto where it fell
        Assert.Equal(10, G.GoldNumber); // 1 each in the first wave
        See("GameUI/Gold", "Gold: \"10\"");
        Assert.Equal(0, Count("Gold(Clone)"));
    }

    // Big monsters whose attacks cannot be broken throw gold too; the lucky kill doubles a money monster's coins;
    // out of reach a coin flickers from 20 s and is gone at 30 s.
    [Fact]
    public void UnbreakableMonstersThrowGoldLuckyKillsDoubleItAndCoinsOutOfReachVanish()
    {
        Quiet(save: () => D.HeroSkillsLevel[0][4] = 10);
        Kill(Near(4, 4)); // far enough that no coin falls within reach
        Do("wait 0.2");
        Assert.Equal(10, Count("Gold(Clone)"));
        Do("wait 20");
        var coin = Engine.Roots.First(r => r.name == "Gold(Clone)").GetComponent<Renderer>();
        bool seen = true;
        for (int i = 0; i < 10; i++) { Do("wait 0.1"); seen &= coin.enabled; }
        Assert.False(seen); // flickers
        Do("wait 9");
        Assert.Equal(0, Count("Gold(Clone)"));
        Assert.Equal(0, G.GoldNumber);
        Kill(Near(7, 2));
        Assert.Equal(20, Count("Gold(Clone)"));
    }

    // Job 12
    [Fact]
    public void HintsFreezeTheGameUntilTheirControlIsUsedAndHint2GrantsADecoy()
    {
        Battle(hints: true);
        Assert.Equal(0, D.LeaderID);
        Hint(0, "press GameUI/Stick", "release GameUI/Stick");
        Hint(1, "press GameUI/Fire", "release GameUI/Fire");
        Assert.Equal(1, D.LeaderID);
        Await(2);
        See("GameUI/Prop", "Count: \"1\""); // hint 2 grants a decoy
        Assert.Equal(1, D.OwnProps[0]);
        Hint(2, "click GameUI/Prop");
        Assert.Contains("prop Faker(Clone)", Do("world"));
        Hint(3, "click GameUI/Skill");
        Assert.Equal(3, G.Magic);
        Do("wait 2.5");
        Assert.Equal(4, D.LeaderID);
        Do("quit");
        Boot();
        Assert.Equal(4, D.LeaderID); // saved: no hints in the next battle
    }

    // Job 13
    [Fact]
    public void PauseFreezesContinueResumesAndEndBanksTheBattleAndFadesBackToTheHeroScreen()
    {
        Battle(save: () => { D.Gold = 100; D.Kill = 5; D.HiSScore[0] = 50; });
        Do("click GameUI/Skill"); // the laser's sound loops while it lasts
        Do("click GameUI/Pause");
        See("GameUI/PausePanel", "Continue", "End");
        var w = Do("world");
        Do("wait 2");
        Assert.Equal(w, Do("world")); // time, monsters and hero stand still
        Do("click GameUI/PausePanel/Continue", "wait 0.5");
        NotSee("GameUI", "PausePanel");
        Assert.NotEqual(w, Do("world"));
        G.KillNumber = 30; // a battle's tally
        G.AddGold(50);
        Do("click GameUI/Pause", "click GameUI/PausePanel/End");
        See("GameUI", "Fade: [black]");
        Do("wait 1");
        NotSee("", "GameUI");
        See("", "MainUI/Play", "CommonUI/Gold: \"150\"", "CommonUI/Kills: \"35\"");
        Assert.Equal(130, D.HiSScore[0]); // kills + 2 x gold
        Assert.Contains("no battle running", Do("world"));
        Assert.Empty(Sounds(15)); // the laser's sound ended with the battle
        Do("click MainUI/Play", "click SelectLevelUI/OK", "wait 2");
        Assert.Contains("kills 0  gold 0", Do("world"));
        Assert.Contains("hero Hero0(Clone) at (0.0, 0.0) lives 3", Do("world"));
    }

    // Job 14
    [Fact]
    public void AtNoLivesReviveAsksBillingAndDecliningShowsTheScoreAwardsPropsOpensADifficultyAndReturns()
    {
        Quiet();
        G.KillNumber = 100; // a battle's tally
        G.AddGold(100);
        Die();
        Do("click GameUI/Revive/Yes"); // unpaid: no revive
        See("GameUI/Revive", "Yes");
        Assert.Contains("lives 0", Do("world"));
        D.MapDifficulty[0] = 0; // the level screen opens every difficulty on purpose
        int props = D.OwnProps.Sum(), gold = D.Gold;
        Do("click GameUI/Revive/No");
        NotSee("GameUI", "Revive");
        See("GameUI/ScorePanel", "Kills: \"100\"", "KillScore: \"100\"", "Gold: \"100\"", "GoldScore: \"200\"", "Total: \"300\"", "Best: \"300\"");
        Assert.Equal(300, D.HiSScore[0]);
        Assert.Equal(props + 2, D.OwnProps.Sum()); // 300 points: two props
        See("GameUI/ScorePanel/Awards", "Award(Clone)");
        Tip("恭喜您解锁本地图的困难难度！");
        Assert.Equal(1, D.MapDifficulty[0]);
        Do("click GameUI/ScorePanel/Return", "wait 1");
        See("", "MainUI/Play", "CommonUI/Kills: \"100\"");
        Assert.Equal(gold + 100, D.Gold);
    }

    // The score screen's award roll (from the best tier the score reaches down): a part below 10 parts, else 1000
    // gold; the best score is kept when higher; the buy-coin dialog (unpaid) and its cancel show the score again;
    // retry banks the battle and starts the level anew.
    [Fact]
    public void TheScoreRollsAPartOr1000GoldKeepsAHigherBestAndRetryBanksAndRestarts()
    {
        Quiet(save: () => D.HiSScore[0] = 5000);
        G.KillNumber = 3000;
        Die();
        Do("click GameUI/Revive/No");
        See("GameUI/ScorePanel", "Total: \"3000\"", "Best: \"5000\"");
        Assert.Equal(5000, D.HiSScore[0]);
        int parts = D.AdvanceParts[0], gold = D.Gold;
        Do("click GameUI/ScorePanel/BuyCoin");
        NotSee("GameUI", "ScorePanel");
        Do("click GameUI/CoinDialog/Buy"); // unpaid
        NotSee("GameUI", "CoinDialog");
        See("GameUI/ScorePanel", "Total: \"3000\"");
        for (int i = 0; i < 20 && D.AdvanceParts[0] == parts; i++) Do("click GameUI/ScorePanel/BuyCoin", "click GameUI/CoinDialog/Cancel");
        Assert.Equal(parts + 1, D.AdvanceParts[0]);
        See("GameUI/ScorePanel/Awards", "[part0]", "shuzhi: \"进阶碎片x1\"");
        Assert.Equal(gold, D.Gold);
        D.AdvanceParts[0] = 10;
        for (int i = 0; i < 20 && D.Gold == gold; i++) Do("click GameUI/ScorePanel/BuyCoin", "click GameUI/CoinDialog/Cancel");
        Assert.Equal(gold + 1000, D.Gold);
        Assert.Equal(10, D.AdvanceParts[0]);
        Note("由于该英雄已进阶或进阶碎片满足需求，所以转换成金币");
        Do("click GameUI/ScorePanel/Retry", "wait 1");
        Assert.Equal(3000, D.Kill);
        var w = Do("world");
        Assert.Contains("kills 0  gold 0", w);
        Assert.Contains("lives 3", w);
    }
}
