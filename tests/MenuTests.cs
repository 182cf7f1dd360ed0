/*
 * Boots the game from a fresh temporary save file and drives it only through the host's typed
 * commands, checking the text those commands return. MenuPlay holds the shared state: the save
 * path, the running Game and a live view of the save data; Boot must run before Do, See or NotSee,
 * because those all send commands to the Game that Boot creates. MenuTests then walks each menu
 * screen: start settings, heroes, levels, skills, equipment, props, pets, sign-in, tasks and paid
 * packs. Each test first sets the save data, then clicks, then checks both the data and what the
 * screen shows.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Boots the game on a fresh save file and plays it through the host's typed commands, as a player would.
public class MenuPlay : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own empty save file, and
    /// Dispose deletes it afterwards.
    /// </summary>
    protected readonly string save = Path.GetTempFileName();
    /// <summary>
    /// Null until Boot runs; calling Boot again replaces it with a game reloaded from the same save
    /// file.
    /// </summary>
    protected Game g;
    /// <summary>
    /// Read anew on every use, so it always follows the save data of the game booted last; tests
    /// write to it directly to set up a case before clicking.
    /// </summary>
    protected static Data D => DataCenter.Instance.GetData();
    public void Dispose() => File.Delete(save);

    /// <summary>
    /// Runs the commands in order and returns all their output joined together; output containing
    /// "!! " or "no active object" fails the test, so a command the host rejects or aims at a
    /// hidden object stops the test.
    /// </summary>
    protected string Do(params string[] commands)
    {
        // Concat enumerates the whole Select before either check runs, so every command runs even
        // when an earlier one has already failed.
        string o = string.Concat(commands.Select(c => g.Run(c)));
        Assert.DoesNotContain("!! ", o);
        Assert.DoesNotContain("no active object", o);
        return o;
    }
    /// <summary>
    /// The commands passed here run straight after the game is created, so a test can boot and
    /// reach a screen in one call.
    /// </summary>
    protected void Boot(params string[] commands) { g = Game.Boot(save); Do(commands); }
    /// <summary>
    /// A single show of the path, and every part must appear somewhere in it; a part can be any
    /// fragment, such as Name: "..." or a child's path.
    /// </summary>
    protected void See(string path, params string[] parts) { var s = Do("show " + path); foreach (var p in parts) Assert.Contains(p, s); }
    /// <summary>
    /// Checks only one fragment, so an absence needs one call per fragment.
    /// </summary>
    protected void NotSee(string path, string part) => Assert.DoesNotContain(part, Do("show " + path));
    /// <summary>
    /// Counts non-overlapping occurrences: "x/Icon:y/Icon:" splits into three pieces, giving 2.
    /// </summary>
    protected static int Count(string s, string part) => s.Split(part).Length - 1;
    // The dialog tip says this; its OK closes it (and runs the asked handler, if any).
    protected void Tip(string title) { See("Dialog(Clone)", "Title: \"" + title + "\""); Do("click Dialog(Clone)/OK"); }
}

/// <summary>
/// Each test covers one screen's normal path or its refusals; the Chinese texts are the screens'
/// and tips' own strings and are matched exactly.
/// </summary>
public class MenuTests : MenuPlay
{
    [Fact]
    public void StartScreenSettingsAboutMoreGamesEnterAndEscapeQuits()
    {
        // A slide of 0.5 sets both the saved music value and background clip 35's volume.
        Boot("click StartUI/Settings", "slide StartUI/SettingsPanel/Music 0.5");
        Assert.Equal(0.5f, D.Musicvalue);
        Assert.Equal(0.5f, SoundManager.Instance.AllBackGroundSounds[35].volume);
        // A slide of 0.005 ends as 0 in the saved values and in the volume.
        Do("slide StartUI/SettingsPanel/Music 0.005", "slide StartUI/SettingsPanel/Sound 0.005");
        Assert.Equal(0f, D.Musicvalue);
        Assert.Equal(0f, D.Soundvalue);
        Assert.Equal(0f, SoundManager.Instance.AllBackGroundSounds[35].volume);
        Do("click StartUI/SettingsPanel/About");
        See("StartUI", "AboutPanel/Close");
        NotSee("StartUI", "SettingsPanel");
        Do("click StartUI/AboutPanel/Close");
        See("StartUI", "SettingsPanel/About");
        Do("click StartUI/SettingsPanel/Close", "click StartUI/Info");
        NotSee("StartUI", "SettingsPanel");
        // More games writes to the console, so the output is captured; the finally restores it
        // even when the click fails.
        var o = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { Do("click StartUI/MoreGames"); } finally { Console.SetOut(o); }
        Assert.Contains("More games", w.ToString());
        Do("click StartUI/Enter");
        See("", "MainUI/Name: \"激光战士\"", "CommonUI/Gold: \"2000\"", "CommonUI/Kills: \"0\"");
        Do("click MainUI/Home");
        // Going back home does not quit; only Escape does, and its output reports the save.
        Assert.False(g.Quit);
        Assert.Contains("saved", Do("key Escape"));
        Assert.True(g.Quit);
    }

    [Fact]
    public void HeroScreenListsSelectsUnlocksAndAdvancesAHero()
    {
        Boot("click StartUI/Enter");
        var list = Do("show MainUI/List");
        // The list shows 8 heroes, 4 of them locked on a fresh save.
        Assert.Equal(8, Count(list, "/Icon:"));
        Assert.Equal(4, Count(list, "/Lock:"));
        Do("click MainUI/List/Grid/Hero(Clone)[5]");
        See("MainUI", "Name: \"风暴女王\"", "Skill: \"特殊技[龙卷风]\"", "Desc: \"操控狂风", "Stars: \"4\"", "Star(Clone)[3]",
            "Parts: \"0/10\"", "Price: \"解锁需要杀敌数:500\"", "MainUI/Unlock");
        // Viewing a locked hero leaves the selected hero at Hero0.
        Assert.Equal(HeroType.Hero0, DataCenter.Instance.SelectedHero); // a locked choice is not kept
        D.Kill = 1800;
        // Unlocking costs 500 kills: 1800 - 500 = 1300; the level goes from -1 (locked) to 0, and
        // the hero becomes selected.
        Do("click MainUI/Unlock");
        Assert.Equal(0, D.HerosLevel[5]);
        Assert.Equal(1300, D.Kill);
        Assert.Equal(HeroType.Hero5, DataCenter.Instance.SelectedHero);
        Assert.Equal(1, D.Taskbool[(int)TaskType.HeroCount5Complete]);
        Assert.Equal(1, D.Taskbool[(int)TaskType.Hero5Complete]);
        Assert.Equal(3, Count(Do("show MainUI/List"), "/Lock:"));
        NotSee("MainUI", "MainUI/Unlock");
        D.AdvanceParts[5] = 10;
        // Choosing hero 0 and then 5 again refreshes the screen before Advance; the tip asks to
        // confirm a cost of 1200 kills, leaving 1300 - 1200 = 100.
        Do("click MainUI/List/Grid/Hero(Clone)[0]", "click MainUI/List/Grid/Hero(Clone)[5]", "click MainUI/Advance");
        Tip("英雄进阶需要消耗1200杀敌数");
        Assert.Equal(1, D.HerosLevel[5]);
        Assert.Equal(100, D.Kill);
        See("MainUI", "Name: \"风暴女王·进阶\"", "Parts: \"10/10\"");
    }

    [Fact]
    public void HeroScreenRefusesUnlockAndAdvanceWithoutKillsOrParts()
    {
        Boot();
        D.AdvanceParts[0] = 10;
        // With 0 kills, the advance still shows its cost tip first; the refusal comes only after
        // that tip's OK.
        Do("click StartUI/Enter", "click MainUI/Advance");
        Tip("英雄进阶需要消耗600杀敌数");
        Tip("杀敌数不足！");
        Assert.Equal(0, D.HerosLevel[0]);
        // Hero 7 stays at -1: its unlock and its advance are both refused.
        Do("click MainUI/List/Grid/Hero(Clone)[7]", "click MainUI/Unlock");
        Tip("杀敌数不够！");
        Do("click MainUI/Advance");
        Tip("进阶碎片不足！");
        Assert.Equal(-1, D.HerosLevel[7]);
    }

    [Fact]
    public void LevelSelectListsUnlocksPicksDifficultyAndStartsTheBattle()
    {
        Boot("click StartUI/Enter", "click MainUI/Play");
        // 0 marks an open level and -1 a locked one; a fresh save opens only the first.
        Assert.Equal(new[] { 0, -1, -1, -1, -1, -1, -1, -1 }, D.HiSScore.Take(8));
        var list = Do("show SelectLevelUI/List");
        Assert.Equal(8, Count(list, "/Name:"));
        Assert.Equal(7, Count(list, "/Lock:"));
        Assert.Contains("Level(Clone)[0]/Star1", list);
        Do("click SelectLevelUI/List/Grid/Level(Clone)[1]");
        See("SelectLevelUI", "Name: \"幽暗森林\"", "Text: \"森林深处", "Goal: \"解锁困难难度需要在简单难度下得到400分\"", "Unlock: \"(杀敌数达到100)\"");
        D.Kill = 150;
        // Unlocking level 1 costs 100 kills: 150 - 100 = 50; it also becomes the selected level.
        Do("click SelectLevelUI/Unlock");
        Assert.Equal(0, D.HiSScore[1]);
        Assert.Equal(50, D.Kill);
        Assert.Equal(1, D.SelectedLevel);
        Assert.Equal(1, D.Taskbool[(int)TaskType.Stage2Complete]);
        NotSee("SelectLevelUI/List/Grid/Level(Clone)[1]", "Lock");
        // Picking by its label sets difficulty 1 and shows the level's second star.
        Do("pick SelectLevelUI/Difficulty/Popup 困难");
        Assert.Equal(1, UIManager.Instance.selectLevelUI.difficulty);
        See("SelectLevelUI/Difficulty", "Popup/Label: \"困难\"");
        See("SelectLevelUI/List/Grid/Level(Clone)[1]", "Star2");
        // The loading screen is still up after 0.5 s; the battle UI appears after 2 s in all.
        Do("click SelectLevelUI/OK", "wait 0.5");
        See("Loading", "Loading/Bar");
        Do("wait 1.5");
        See("GameUI", "GameUI/Stick", "GameUI/Fire");
        Assert.NotNull(Scene.CurrentScene);
    }

    [Fact]
    public void LevelSelectRefusesUnlockWithoutKillsAndALockedDifficulty()
    {
        Boot("click StartUI/Enter", "click MainUI/Play");
        D.MapDifficulty[0] = 0; // SelectLevelUI.Start opens every difficulty on purpose
        // Hard is locked once MapDifficulty is 0, so the pick is refused and the popup goes back
        // to easy (0).
        Do("pick SelectLevelUI/Difficulty/Popup 困难");
        Tip("您还没有解锁该难度！");
        See("SelectLevelUI/Difficulty", "value 简单 of", "Popup/Label: \"简单\"");
        Assert.Equal(0, UIManager.Instance.selectLevelUI.difficulty);
        Do("click SelectLevelUI/List/Grid/Level(Clone)[2]", "click SelectLevelUI/Unlock");
        Tip("杀敌数不够！");
        Assert.Equal(-1, D.HiSScore[2]);
    }

    [Fact]
    public void SkillScreenUpgradesAndResetsASkill()
    {
        Boot();
        D.HeroSkillsLevel[0][2] = 2; // the selected hero's, which the screen's chosen hero 1 must not show
        // Skill 2 of hero 1 costs 100 gold at level 0 (2000 - 100 = 1900) and one of hero 1's 10
        // points; the next level costs 200.
        Do("click StartUI/Enter", "click Tabs1/Skill", "click SkillUI/Heroes/Hero(Clone)[1]", "click SkillUI/Skills/Skill[2]", "click SkillUI/Upgrade");
        Assert.Equal(1, D.HeroSkillsLevel[1][2]);
        Assert.Equal(1900, D.Gold);
        Assert.Equal(1, D.Taskbool[(int)TaskType.SkillUpGrade1]);
        See("SkillUI", "Name: \"索敌范围\"", "Level: \"目前等级：1\"", "Skill[2]/Level: \"1\"", "Hero(Clone)[1]/Points: \"9\"", "Cost: \"升级需要200\"");
        // Reset gives the point back and returns the level to 0.
        Do("click SkillUI/Reset");
        Tip("确认重置技能点");
        Assert.Equal(0, D.HeroSkillsLevel[1][2]);
        See("SkillUI", "Level: \"目前等级：0\"", "Skill[2]/Level: \"0\"", "Hero(Clone)[1]/Points: \"10\"");
        // Opened again, the screen follows the hero chosen on the hero screen.
        Do("click SkillUI/Back", "click MainUI/List/Grid/Hero(Clone)[2]", "click Tabs1/Skill", "click SkillUI/Upgrade");
        Assert.Equal(1, D.HeroSkillsLevel[2][0]);
        See("SkillUI", "Level: \"目前等级：1\"", "Skill[0]/Level: \"1\"");
    }

    [Fact]
    public void SkillScreenRefusesLockedHeroTooLittleGoldNoPointsAndTopLevel()
    {
        // A locked hero cannot be chosen, so the screen stays on Hero0.
        Boot("click StartUI/Enter", "click Tabs1/Skill", "click SkillUI/Heroes/Hero(Clone)[6]");
        Tip("该英雄暂未解锁！");
        Assert.Equal(HeroType.Hero0, UIManager.Instance.skillUI.CurrentSelectHero);
        D.Gold = 50;
        Do("click SkillUI/Upgrade");
        Tip("金钱不足！");
        Assert.Equal(0, D.HeroSkillsLevel[0].Sum());
        // Level 5 is the top, so no upgrade is offered for that skill.
        D.HeroSkillsLevel[0][2] = 5;
        Do("click SkillUI/Skills/Skill[2]");
        See("SkillUI", "Cost: \"已满级\"");
        NotSee("SkillUI", "SkillUI/Upgrade");
        // With skills 2 and 3 both at 5, all 10 points are spent and every other skill shows no
        // points left.
        D.HeroSkillsLevel[0][3] = 5;
        Do("click SkillUI/Skills/Skill[0]");
        See("SkillUI", "Cost: \"没有更多的技能点\"");
        NotSee("SkillUI", "SkillUI/Upgrade");
    }

    [Fact]
    public void EquipmentScreenBuysUpgradesAndEquipsIntoASlot()
    {
        Boot("click StartUI/Enter", "click MainUI/Equip", "click EquipUI/Items/Item[2]");
        // The level label shows "not unlocked" until the item is bought.
        See("EquipUI", "Name: \"散射枪\"", "Level: \"未解锁\"", "Cost: \"开启需800金币\"", "Item[2]/Lock");
        // Buying item 2 costs 800 (2000 - 800 = 1200) and sets its level to 0, which the screen
        // shows as 1.
        Do("click EquipUI/Buy");
        Assert.Equal(0, D.OwnEquipsLevel[2]);
        Assert.Equal(1200, D.Gold);
        Assert.Equal(1, D.Taskbool[(int)TaskType.Equip5Complete]);
        // The upgrade costs 200 (1200 - 200 = 1000); the next one costs 300.
        Do("click EquipUI/Upgrade");
        Assert.Equal(1, D.OwnEquipsLevel[2]);
        Assert.Equal(1000, D.Gold);
        See("EquipUI", "Level: \"当前等级：2\"", "Cost: \"升级需300金币\"");
        // Equipping into slot 1 turns hero 0's pair from items 0 and 4 into 0 and 2, so item 4
        // loses its mark.
        Do("click EquipUI/Slots/Slot[1]", "click EquipUI/Equip");
        Assert.Equal(new[] { 0, 2 }, D.AllHeroUsedEquips[0]);
        See("EquipUI", "Slot[1]/Name: \"散射枪\"", "Slot[0]/Name: \"激光炮\"", "Item[2]/Lock: [111]");
        NotSee("EquipUI", "Item[4]/Lock");
        // Opened for another hero, the marks are that hero's.
        Do("click Back", "click MainUI/List/Grid/Hero(Clone)[1]", "click MainUI/Equip");
        // Hero 1's pair holds item 4 but not item 2.
        See("EquipUI", "Item[4]/Lock: [111]");
        NotSee("EquipUI", "Item[2]/Lock");
    }

    [Fact]
    public void EquipmentUpgradesToTheTopAndCountsTowardTheUpgradeTasks()
    {
        Boot();
        D.Gold = 10000;
        Do("click StartUI/Enter", "click MainUI/Equip");
        // Eight upgrades take item 0 from level 0 to 8, costing 10000 - 3800 = 6200 in all; the
        // screen shows 9, and Upgrade goes away at the top.
        for (int i = 0; i < 8; i++) Do("click EquipUI/Upgrade");
        Assert.Equal(8, D.OwnEquipsLevel[0]);
        Assert.Equal(3800, D.Gold);
        See("EquipUI", "Level: \"当前等级：9\"");
        NotSee("EquipUI", "EquipUI/Upgrade");
        // Each upgrade adds to the count that the two upgrade tasks check.
        Assert.Equal(8, D.UpEquipCount);
        Assert.Equal(1, D.Taskbool[(int)TaskType.KillHero1Complete]);
        Assert.Equal(1, D.Taskbool[(int)TaskType.KillHero2Complete]);
        Do("click Back", "click Tabs1/Sign", "click SignUI/Tasks");
        See("TaskUI/List/Grid/Task(Clone)[7]", "Name: \"强化大师1\"", "Claim: \"已完成\"");
    }

    [Fact]
    public void EquipmentRefusesWithoutGoldAndEquipsAnItemOnce()
    {
        Boot();
        D.Gold = 100;
        // 100 gold is not enough to buy item 5 or to upgrade item 1.
        Do("click StartUI/Enter", "click MainUI/Equip", "click EquipUI/Items/Item[5]", "click EquipUI/Buy");
        Tip("金钱不足！");
        Assert.Equal(-1, D.OwnEquipsLevel[5]);
        Do("click EquipUI/Items/Item[1]", "click EquipUI/Upgrade");
        Tip("金钱不足！");
        Assert.Equal(0, D.OwnEquipsLevel[1]);
        // Item 1 goes into the default slot 0, giving items 1 and 4.
        Do("click EquipUI/Equip");
        Assert.Equal(new[] { 1, 4 }, D.AllHeroUsedEquips[0]);
        // Equip is hidden for an item already in a slot, whichever slot or item is chosen.
        NotSee("EquipUI", "EquipUI/Equip");
        Do("click EquipUI/Slots/Slot[1]");
        NotSee("EquipUI", "EquipUI/Equip");
        Do("click EquipUI/Items/Item[4]");
        NotSee("EquipUI", "EquipUI/Equip");
    }

    [Fact]
    public void PropScreenBuysCarriesAndStopsCarrying()
    {
        Boot("click StartUI/Enter", "click MainUI/Prop", "click PropUI/Items/Item[3]");
        See("PropUI", "Name: \"贪婪猪\"", "Price: \"价格:400\"", "Count: \"携带数量：0/999\"");
        // Prop 3 costs 400: 2000 - 400 = 1600; the shared gold label follows at once.
        Do("click PropUI/Buy");
        Assert.Equal(1, D.OwnProps[3]);
        Assert.Equal(1600, D.Gold);
        See("", "Count: \"携带数量：1/999\"", "CommonUI/Gold: \"1600\"");
        // Carrying sets the prop in use, and Uncarry sets it back to PropNone.
        Do("click PropUI/Carry");
        Assert.Equal((int)PropType.DoubleGold, D.CurrentPropUsed);
        See("PropUI", "Item[3]/Carried", "PropUI/Uncarry");
        Do("click PropUI/Uncarry");
        Assert.Equal((int)PropType.PropNone, D.CurrentPropUsed);
        NotSee("PropUI", "Carried");
    }

    [Fact]
    public void PropScreenRefusesPastTheCapAndWithoutGold()
    {
        Boot();
        // At the cap of 999 the buy is refused and no gold is taken.
        D.OwnProps[2] = 999;
        Do("click StartUI/Enter", "click MainUI/Prop", "click PropUI/Items/Item[2]", "click PropUI/Buy");
        Tip("已达到携带上限！");
        Assert.Equal(999, D.OwnProps[2]);
        Assert.Equal(2000, D.Gold);
        D.Gold = 50;
        // 50 gold is not enough for prop 0.
        Do("click PropUI/Items/Item[0]", "click PropUI/Buy");
        Tip("金钱不足！");
        Assert.Equal(0, D.OwnProps[0]);
    }

    [Fact]
    public void PetScreenBuysUpgradesAndCarriesAPet()
    {
        Boot("click StartUI/Enter", "click MainUI/Pet", "click PetUI/Pets/Pet[0]");
        See("PetUI", "Name: \"烈焰犬\"", "Level: \"未解锁\"", "Cost: \"[购买需要1500金币]\"", "Buy: \"购买\"", "Pet[0]/Lock: [lock]");
        // Buying pet 0 costs 1500 (2000 - 1500 = 500) and sets its level from -1 to 0, shown as 1;
        // the same button then upgrades for 300, leaving 200.
        Do("click PetUI/Buy");
        Assert.Equal(0, D.PetsUnlock[0]);
        Assert.Equal(500, D.Gold);
        Assert.Equal(1, D.Taskbool[(int)TaskType.Pet4Complete]);
        See("PetUI", "Level: \"当前等级：1\"", "Cost: \"[升级需要300金币]\"", "Buy: \"升级\"");
        Do("click PetUI/Buy");
        Assert.Equal(1, D.PetsUnlock[0]);
        Assert.Equal(200, D.Gold);
        Do("click PetUI/Carry");
        Assert.Equal(0, D.SelectedPet);
        See("PetUI", "Level: \"当前等级：2\"", "Pet[0]/Lock: [111]");
    }

    [Fact]
    public void PetScreenRefusesAtTheTopUnownedAndWithoutGold()
    {
        Boot();
        // Level 5 is the top for a pet.
        D.PetsUnlock[4] = 5;
        Do("click StartUI/Enter", "click MainUI/Pet", "click PetUI/Pets/Pet[4]");
        See("PetUI", "Cost: \"该宠物已达最高等级\"");
        Do("click PetUI/Buy");
        Tip("宠物已经最高级！");
        Assert.Equal(5, D.PetsUnlock[4]);
        D.Gold = 100;
        // Pet 0 is not owned, so carrying is refused; buying is refused with 100 gold, and it
        // stays at -1.
        Do("click PetUI/Pets/Pet[0]", "click PetUI/Carry");
        Tip("请先购买！");
        Do("click PetUI/Buy");
        Tip("金钱不足！");
        Assert.Equal(-1, D.PetsUnlock[0]);
        Assert.Equal(4, D.SelectedPet);
    }

    /// <summary>
    /// Today packed as year * 10000 + month * 100 + day, the same form the save uses for SignTime.
    /// </summary>
    static int Today => DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;

    [Fact]
    public void SignInTakesTheFirstDaysReward()
    {
        Boot("click StartUI/Enter", "click Tabs1/Sign");
        See("SignUI/Days", "Day(Clone)[6]/Reward: \"第7天", "Day(Clone)[0]/Reward1: \"[ffff00]替身");
        NotSee("SignUI/Days", "Signed");
        // Day 0 gives 200 gold and one prop 0; SignCount then holds 0, the index of the last day
        // signed.
        Do("click SignUI/Days/Day(Clone)[0]");
        Tip("领取成功！");
        Assert.Equal(2200, D.Gold);
        Assert.Equal(1, D.OwnProps[0]);
        Assert.Equal(0, D.SignCount);
        Assert.Equal(Today, D.SignTime);
        See("SignUI/Days", "Day(Clone)[0]/Signed");
    }

    [Fact]
    public void SignInGoesInOrderOnceADayAndStartsANewWeekAfterTheSeventh()
    {
        // Day 1 cannot come before day 0.
        Boot("click StartUI/Enter", "click Tabs1/Sign", "click SignUI/Days/Day(Clone)[1]");
        Tip("你还没有达到领取条件！");
        // SignCount 5 means days 0 to 5 are taken, and an earlier SignTime lets today's signing
        // through.
        D.SignCount = 5;
        D.SignTime = 20200101;
        Do("click SignUI/Days/Day(Clone)[0]");
        Tip("你已经领取过该奖励！");
        // Day 6 gives 1000 gold, 200 kills and three prop 7.
        Do("click SignUI/Days/Day(Clone)[6]");
        Tip("领取成功！");
        Assert.Equal(200, D.Kill);
        Assert.Equal(3, D.OwnProps[7]);
        // A second signing on the same day is refused.
        Do("click SignUI/Days/Day(Clone)[0]");
        Tip("今天你已经签过到了！");
        D.SignTime = 20200102;
        // With SignTime moved back again, day 0 starts a new week: SignCount is back to 0, and its
        // 200 gold brings the total to 3200.
        Do("click SignUI/Days/Day(Clone)[0]");
        Tip("领取成功！");
        Assert.Equal(0, D.SignCount);
        Assert.Equal(2000 + 1000 + 200, D.Gold);
    }

    [Fact]
    public void TasksShowStateClaimOneAndClaimAll()
    {
        // Buying prop 0 and one equipment upgrade cost 300 together, leaving 1700; they complete
        // tasks 4 and 7.
        Boot("click StartUI/Enter", "click MainUI/Prop", "click PropUI/Buy", "click Tabs2/Equip", "click EquipUI/Upgrade",
            "click Back", "click Tabs1/Sign", "click SignUI/Tasks");
        Assert.Equal(1700, D.Gold);
        See("TaskUI/List/Grid/Task(Clone)[0]", "Name: \"关卡开拓者1\"", "Tip: \"解锁的关卡达到2个\"", "Award: \"金币x400\"", "Claim: \"未完成\"");
        See("TaskUI/List/Grid/Task(Clone)[4]", "Name: \"道具商人1\"", "Claim: \"已完成\"");
        // Claiming gives 100 gold and sets the task to 2, and the row moves on to its next tier.
        Do("click TaskUI/List/Grid/Task(Clone)[4]/Claim");
        Assert.Equal(1800, D.Gold);
        Assert.Equal(2, D.Taskbool[(int)TaskType.KillMonster1Complete]);
        See("TaskUI/List/Grid/Task(Clone)[4]", "Name: \"道具商人2\"", "Claim: \"未完成\"");
        // Claim all takes task 7's 100 gold as well, bringing the total to 1900.
        Do("click TaskUI/ClaimAll");
        Assert.Equal(1900, D.Gold);
        Assert.Equal(2, D.Taskbool[(int)TaskType.KillHero1Complete]);
        See("TaskUI/List/Grid/Task(Clone)[7]", "Name: \"强化大师2\"", "Claim: \"未完成\"");
    }

    [Fact]
    public void TaskClaimRefusesUndoneAndClaimedTasks()
    {
        Boot();
        // Marking the task done by hand lets task 10 be claimed for 1000 gold (2000 + 1000 =
        // 3000).
        D.Taskbool[(int)TaskType.SkillAllMax] = 1;
        Do("click StartUI/Enter", "click Tabs1/Sign", "click SignUI/Tasks", "click TaskUI/List/Grid/Task(Clone)[0]/Claim");
        Tip("你还没有完成该挑战任务！");
        Do("click TaskUI/List/Grid/Task(Clone)[10]/Claim");
        Assert.Equal(3000, D.Gold);
        See("TaskUI/List/Grid/Task(Clone)[10]", "Claim: \"已领取\"");
        // A second claim is refused, and the gold stays unchanged.
        Do("click TaskUI/List/Grid/Task(Clone)[10]/Claim");
        Tip("你已经领过该任务奖励！");
        Assert.Equal(3000, D.Gold);
    }

    /// <summary>
    /// The first five buttons sit on the pay screen and the last four on the gift screen;
    /// OpenPackScreen picks the screen by the "Pay" prefix.
    /// </summary>
    static readonly string[] Packs = { "PayUI/Gold1000", "PayUI/Gold10000", "PayUI/Gold100000", "PayUI/Gold8888", "PayUI/Gold88888",
        "GiftUI/Gift1", "GiftUI/Gift2", "GiftUI/Gift3", "GiftUI/Gift4" };

    void OpenPackScreen(string pack) => Do(pack.StartsWith("Pay") ? "click CommonUI/Buy" : "click MainUI/Gift");

    [Fact]
    public void PayAndGiftPacksAskBillingWhichAnswersUnpaid()
    {
        Boot("click StartUI/Enter");
        foreach (var pack in Packs)
        {
            OpenPackScreen(pack);
            Do("click " + pack);
            // The test host answers billing as unpaid, so the buy index goes back to -1 and no
            // pack grants anything.
            Assert.Equal(-1, GameManager.sBuyIndex);
            Do(pack.StartsWith("Pay") ? "click Back" : "click GiftUI/Close");
        }
        Assert.Equal(2000, D.Gold);
        Assert.Equal(0, D.OwnProps.Sum());
        Assert.Equal(-1, D.PetsUnlock[0]);
        Assert.Equal(-1, D.HerosLevel[7]);
        Assert.Equal(-1, D.OwnEquipsLevel[7]);
        See("CommonUI", "Gold: \"2000\"");
    }

    [Fact]
    public void PaidPacksGrantTheirRewardsAndOneTimePacksTipAlreadyBought()
    {
        Boot("click StartUI/Enter");
        // Stands in for a paid answer: it sets the pack index and calls the success handler, which
        // clears the index back to -1.
        void Pay(int n) { GameManager.sBuyIndex = n; GameManager.Instance.OnBuyOk(); Assert.Equal(-1, GameManager.sBuyIndex); }
        int gold = 2000;
        // Packs 7 to 11 each add their gold; the running total is checked after each one.
        foreach (var (n, add) in new[] { (7, 1000), (8, 10000), (9, 100000), (10, 8888), (11, 88888) })
        {
            Pay(n);
            Assert.Equal(gold += add, D.Gold);
        }
        See("CommonUI", "Gold: \"" + gold + "\"");
        // Pack 1 gives one of every prop.
        Pay(1);
        Assert.All(D.OwnProps, c => Assert.Equal(1, c));
        // Pack 3 gives 5000 gold and one more each of props 0, 5 and 6, bringing each to 2.
        Pay(3);
        Assert.Equal(gold + 5000, D.Gold);
        Assert.Equal(new[] { 2, 2, 2 }, new[] { D.OwnProps[0], D.OwnProps[5], D.OwnProps[6] });
        Pay(2);
        Assert.Equal(new[] { 0, 0 }, D.PetsUnlock.Take(2));
        // Pack 4 opens hero 7 and puts equipment 7 at level 8.
        Pay(4);
        Assert.Equal(0, D.HerosLevel[7]);
        Assert.Equal(8, D.OwnEquipsLevel[7]);
        foreach (var pack in new[] { "PayUI/Gold8888", "PayUI/Gold88888", "GiftUI/Gift2", "GiftUI/Gift4" })
        {
            // Once bought, these four packs show a tip instead of asking billing.
            OpenPackScreen(pack);
            Do("click " + pack);
            See("Tip(Clone)", "Tips: \"你已经购买过了!\"");
            Assert.Equal(-1, GameManager.sBuyIndex);
            Do("wait 1", pack.StartsWith("Pay") ? "click Back" : "click GiftUI/Close");
        }
        // Gift1, already paid for by Pay(1), shows no already-bought tip.
        Do("click MainUI/Gift", "click GiftUI/Gift1");
        NotSee("", "Tip(Clone)");
    }
}
