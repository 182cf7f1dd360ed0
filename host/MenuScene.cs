// Stand-in for the menu scene file: builds in code the kept root with Main and every manager, the UI root
// with its camera and every screen in UIType order, and the tip popups, with the inspector fields they read.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using static Build;

public static class MenuScene
{
    /// <summary>
    /// An inactive root kept across loads that holds the templates (tip, dialog and what
    /// Prefabs.Fill adds); nothing under it runs while it stays there.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// Reads Config/&lt;name&gt;.json from beside the executable into a TextAsset; a missing file
    /// makes File.ReadAllText throw and stops the build.
    /// </summary>
    static TextAsset Config(string name) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", name + ".json")));

    /// <summary>
    /// One child per manager, named after its type, so paths such as 'Main/GameManager' are what
    /// the command line sees.
    /// </summary>
    static T Mgr<T>(GameObject root) where T : Component => Add<T>(root.transform, typeof(T).Name);

    // Built under deactivated roots, then activated: Awake and OnEnable run through them, Start on the first frame.
    public static void Make()
    {
        prefabs = Child(null, "Prefabs", active: false).transform;
        GameObject.DontDestroyOnLoad(prefabs.gameObject);
        // Both roots start inactive, so no manager's Awake runs before every inspector field below
        // is filled.
        var main = Child(null, "Main", active: false);
        var ui = Child(null, "UI Root", active: false);
        main.AddComponent<NotDestroy>();
        ui.AddComponent<NotDestroy>();

        Mgr<GameManager>(main);
        var sm = Mgr<SoundManager>(main);
        // 88 clips named clip0 to clip87, made in order so that index i holds clip i.
        sm.AllAudioClips = Enumerable.Range(0, 88).Select(i => new AudioClip("clip" + i)).ToArray();
        sm.audioobj = Child(sm.transform, "Audio");
        Mgr<HeroManager>(main).HeroConfig = Config("Hero");
        Mgr<LevelManager>(main).LevelConfig = Config("Level");
        Mgr<SkillManager>(main).skillConfig = Config("Skill");
        Mgr<EquipManager>(main).equipConfig = Config("Equip");
        Mgr<PropManager>(main).PropConfigText = Config("Prop");
        Mgr<PetManager>(main).PetConfigText = Config("Pet");
        Mgr<TaskManager>(main).taskConfig = Config("Task");
        Mgr<SignManager>(main).SignConfigText = Config("Sign");
        Prefabs.Fill(Mgr<ResourcesManager>(main), prefabs);
        Mgr<SceneManager>(main);
        Mgr<MonsterManager>(main);
        Mgr<RandomPositionGenerator>(main).gameObject.AddComponent<NavMeshAgent>();
        Mgr<FpsCounter>(main);
        // The auto-aim sphere (on the hero shots' layer: it meets monsters only) and, under it, the
        // pickup trigger (layer 17) move with the hero.
        var aim = Mgr<AutoAimManager>(main);
        aim.gameObject.layer = BattleBuild.Shot;
        var sphere = aim.gameObject.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 3;
        var pick = Add<PickupTrigger>(aim.transform, "Pickup");
        pick.gameObject.layer = LayerManager.PickupLayer;
        var cap = pick.gameObject.AddComponent<CapsuleCollider>();
        cap.isTrigger = true;
        // The capsule radius is copied from BaseRange here, while the root is still inactive; the
        // height is 2.
        cap.radius = pick.BaseRange;
        cap.height = 2;
        var follow = Mgr<GameCameraManager>(main);
        follow.gameObject.layer = 2;
        follow.DistanceToPlayer = 15;
        follow.gameObject.AddComponent<CharacterController>();

        // NGUI's UI root: 614 pixels fill the orthographic camera's height; kept far from the arena.
        var um = ui.AddComponent<UIManager>();
        // With scale 2/614, 614 UI units become 2 world units, exactly the height an orthographic
        // size of 1 shows (2 × size), so a widget at y = 307 sits on the top edge. The camera is a
        // child at local zero, so it looks at the UI's centre.
        ui.transform.position = new Vector3(0, -1000, 0);
        ui.transform.localScale = Vector3.one * (2f / 614);
        var camGo = Child(ui.transform, "Camera");
        var cam = camGo.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 1;
        um.UICamera = cam;
        // The screens below place widgets in this 1024 × 614 layout: x runs about ±512 and y about
        // ±307.
        um.ReferenceResolution = new Vector2(1024, 614);
        var c = camGo.transform;
        um.background1 = Background(c, "Bg1");
        um.background2 = Background(c, "Bg2");

        // Main is added only once the UI camera exists, so uiCamera can be set; Tips then fills
        // its template fields.
        var m = main.AddComponent<Main>();
        m.uiCamera = camGo;
        Tips(m);

        um.mainUI = MainUI(c, um);
        um.gameUI = GameUI(c);
        um.selectLevelUI = LevelUI(c);
        um.skillUI = SkillUI(c);
        um.equipUI = EquipUI(c);
        um.propUI = PropUI(c);
        um.startUI = StartUI(c);
        um.petUI = PetUI(c);
        um.taskUI = TaskUI(c);
        um.signUI = SignUI(c);
        var pay = Add<PayUI>(c, "PayUI", active: false);
        // Each pay button calls onBuyGold plus its amount on the PayUI: Gold8888 calls
        // onBuyGold8888.
        foreach (var n in new[] { "1000", "10000", "100000", "8888", "88888" }) Button(pay.transform, "Gold" + n, pay, "onBuyGold" + n);
        um.payUI = pay.gameObject;
        var gift = Add<PayUI>(c, "GiftUI", active: false);
        // GiftUI reuses the PayUI script with handlers onBuyGift1 to onBuyGift4; its Close goes to
        // UIManager.EnterMain instead.
        for (int i = 1; i <= 4; i++) Button(gift.transform, "Gift" + i, gift, "onBuyGift" + i);
        Button(gift.transform, "Close", um, "EnterMain");
        um.giftUI = gift.gameObject;

        // CommonUI starts hidden 280 above the centre; gold and kills sit at x 300 and 420, with
        // Buy between them at 360.
        var common = Add<CommonUI>(c, "CommonUI", 0, 280, false);
        common.goldLabel = Label(common.transform, "Gold", "", 300);
        common.killNumberLabel = Label(common.transform, "Kills", "", 420);
        Button(common.transform, "Buy", um, "EnterPayUI", 360);
        um.commonUI = common;
        (um.tabs1, um.tabs1Selected) = Tabs(c, "Tabs1", um, ("Hero", "EnterMain"), ("Skill", "EnterSkill"), ("Sign", "EnterTaskUI"));
        (um.tabs2, um.tabs2Selected) = Tabs(c, "Tabs2", um, ("Prop", "EnterProp"), ("Equip", "EnterEquip"), ("Pet", "EnterPetUI"));
        um.backButton = Button(c, "Back", um, "EnterMain", -470, 270, false);

        // Activation comes last, Main before UI Root, so the managers wake before any screen does.
        main.SetActive(true);
        ui.SetActive(true);
    }

    /// <summary>
    /// A hidden sprite of the 'bg' image covering the full 1024 × 614 area, with FillScreenTexture
    /// added.
    /// </summary>
    static GameObject Background(Transform c, string name)
    {
        var s = Sprite(c, name, "bg", active: false);
        s.width = 1024;
        s.height = 614;
        s.gameObject.AddComponent<FillScreenTexture>();
        return s.gameObject;
    }

    /// <summary>
    /// A hidden bar at (-400, 240). Buttons step 142 along x from 65 and sit 32 below it, so Hero,
    /// Skill and Sign land at 65, 207 and 349. The hidden 'Selected' sprite, made after the
    /// buttons, is returned as the marker.
    /// </summary>
    static (GameObject, GameObject) Tabs(Transform c, string name, UIManager um, params (string, string)[] tabs)
    {
        var bar = Child(c, name, -400, 240, false);
        for (int i = 0; i < tabs.Length; i++) Button(bar.transform, tabs[i].Item1, um, tabs[i].Item2, 65 + 142 * i, -32);
        return (bar, Sprite(bar.transform, "Selected", "xuanzhong", active: false).gameObject);
    }

    // Main.tipPrefab floats a line up; Main.dialogPrefab is the dialog whose OK runs the asked handler (button1) and closes.
    static void Tips(Main m)
    {
        var tip = Child(prefabs, "Tip", active: false);
        Label(tip.transform, "Tips");
        m.tipPrefab = tip;
        var d = Add<Tipsitem>(prefabs, "Dialog", active: false);
        d.title = Label(d.transform, "Title");
        d.button1Label = Label(d.transform, "OK", "", -80, -65);
        // OK carries two messages. The first, with no target and an empty name, is stored as
        // button1 so the asked handler can be filled in; the second calls deltip on the dialog.
        // show skips the first while its name stays empty.
        d.button1 = Msg(d.button1Label.gameObject, null, "");
        Msg(d.button1Label.gameObject, d, "deltip");
        // Cancel carries only deltip, so it closes without running any handler.
        d.button2Label = LabelButton(d.transform, "Cancel", d, "deltip", "", 80, -65);
        d.button2 = d.button2Label.gameObject;
        m.dialogPrefab = d.gameObject;
    }

    /// <summary>
    /// The settings panel starts active inside the hidden screen, while the about panel starts
    /// hidden. The slider handlers must be spelled SetMuisc and SetSonud, since EventDelegate finds
    /// its method by that string.
    /// </summary>
    static StartUI StartUI(Transform c)
    {
        var s = Add<StartUI>(c, "StartUI", active: false);
        var t = s.transform;
        Button(t, "Enter", s, "EnterMain", 0, -150);
        Button(t, "Settings", s, "GameSetting", 400, -250);
        Button(t, "Info", s, "GameInfo", 300, -250);
        s.moregameBtn = Button(t, "MoreGames", s, "MoreGame", -400, -250);
        s.setting = Child(t, "SettingsPanel");
        var p = s.setting.transform;
        s.musicSlider = Slider(p, "Music", s, "SetMuisc");
        s.soundSlider = Slider(p, "Sound", s, "SetSonud");
        Button(p, "Close", s, "Close");
        s.aboutBtn = Button(p, "About", s, "ShowAbout");
        s.aboutPanel = Child(t, "AboutPanel", active: false);
        Label(s.aboutPanel.transform, "Text", "单机射击游戏，版本 1.0");
        Button(s.aboutPanel.transform, "Close", s, "CloseAbout");
        return s;
    }

    /// <summary>
    /// The hero template has no message target, so a click sends OnSelectPlayer to the item's own
    /// object and reaches its PlayerItemUI. The hidden template is stored in HeroItemTemplate, and
    /// the list's Grid starts empty.
    /// </summary>
    static MainUI MainUI(Transform c, UIManager um)
    {
        var m = Add<MainUI>(c, "MainUI", active: false);
        var t = m.transform;
        m.currentHeroLabel = Label(t, "Current", "", 0, 200);
        m.selectHeroLabel = Label(t, "Name");
        m.selectHeroSkillLabel = Label(t, "Skill");
        m.selectHeroDescLabel = Label(t, "Desc");
        m.selectHeroBuyPriceLabel = Label(t, "Price");
        m.selectHeroStarLb = Label(t, "Stars");
        m.selectHeroUpgradePartLabel = Label(t, "Parts");
        // The parts bar is a UISlider with no change handler.
        m.ProgressBar = Slider(t, "PartsBar");
        m.starView = Add<UIGrid>(t, "StarView").gameObject;
        m.star = Sprite(t, "Star", "star", active: false).gameObject;
        m.HeroScrollViewPanel = Add<UIPanel>(t, "List", 0, -200);
        m.HeroScrollViewPanel.gameObject.AddComponent<UIScrollView>();
        m.heroListViewRoot = Add<UIGrid>(m.HeroScrollViewPanel.transform, "Grid").gameObject;
        var h = Add<PlayerItemUI>(t, "Hero", active: false);
        Box(h, 120);
        Msg(h.gameObject, null, "OnSelectPlayer");
        h.heroSprite = Sprite(h.transform, "Icon", "");
        h.lockGO = Sprite(h.transform, "Lock", "lock").gameObject;
        m.HeroItemTemplate = h.gameObject;
        m.HeroModelPoint = Child(t, "Model", -250).transform;
        m.buyHeroButton = Button(t, "Unlock", m, "BuyHero", 250, -80);
        // Advance and the Advanced mark share the spot (250, -120), while Unlock sits above them
        // at -80.
        m.Upgrade = Button(t, "Advance", m, "UpgradeHero", 250, -120);
        m.Upgraded = Sprite(t, "Advanced", "advanced", 250, -120).gameObject;
        Button(t, "Play", m, "StartGame", 420, -250);
        Button(t, "Home", m, "ReturnToStartUI", -470, 270);
        // These side buttons call UIManager directly, not MainUI.
        Button(t, "Gift", um, "EnterGiftUI", 470, 200);
        Button(t, "Prop", um, "EnterProp", 470, 120);
        Button(t, "Equip", um, "EnterEquip", 470, 60);
        Button(t, "Pet", um, "EnterPetUI", 470, 0);
        return m;
    }

    static GameUI GameUI(Transform c)
    {
        var g = Add<GameUI>(c, "GameUI", active: false);
        var t = g.transform;
        var stick = Add<MoveUI>(t, "Stick", -380, -200);
        g.MoveCenter = stick.gameObject;
        // One object carries two messages: PressMove on press and ReleaseMove on release, so
        // holding the stick takes a 'press' and later a 'release' on the command line.
        Msg(g.MoveCenter, g, "PressMove", UIButtonMessage.Trigger.OnPress);
        Msg(g.MoveCenter, g, "ReleaseMove", UIButtonMessage.Trigger.OnRelease);
        g.MoveIndicator = Sprite(stick.transform, "Knob", "knob").gameObject;
        var fire = Button(t, "Fire", g, "BeginFire", 400, -200);
        // Fire's click trigger is switched to press, so BeginFire runs when pressed, and a second
        // message runs EndFire on release.
        fire.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
        Msg(fire, g, "EndFire", UIButtonMessage.Trigger.OnRelease);
        var prop = Button(t, "Prop", g, "UseProp", 250, -240);
        g.PropTakeIcon = Sprite(prop.transform, "Icon", "");
        g.PropTakeCount = Label(prop.transform, "Count");
        var skill = Button(t, "Skill", g, "UseSpecialSkill", 400, -80);
        g.skillCD = Sprite(skill.transform, "CD", "cd");
        Button(t, "Pause", g, "OnPause", 470, 270);
        // Each row is at x -400 with its icons 40 apart: four icons sit at -60, -20, 20 and 60,
        // and three at -40, 0 and 40.
        g.Heartsbg = Icons(t, "HeartsBg", 270, "Bg", "heartbg", 4);
        g.Hearts = Icons(t, "Hearts", 270, "Heart", "heart", 4);
        g.Runes = Icons(t, "Runes", 230, "Rune", "rune", 3);
        // Runes are hidden one by one while their row stays active.
        foreach (var r in g.Runes) r.SetActive(false);
        g.killNumber = Label(t, "Kills", "0", -100, 270);
        g.goldNumber = Label(t, "Gold", "0", 100, 270);
        g.Mpbar = Slider(t, "Magic");
        g.petTimeBar = Slider(t, "PetTime", active: false).gameObject;
        g.AmmoSurplus = Add<UIBarAim>(t, "Ammo", 0, -270, false);
        var bit = Sprite(g.AmmoSurplus.transform, "Bit", "ammo", active: false);
        bit.width = 300;
        // The ammo bit is a hidden template 300 wide, handed to UIBarAim as BarItem.
        g.AmmoSurplus.BarItem = bit.gameObject;
        g.PropGoldobj = Child(t, "PigGold", 0, 230, false);
        g.PropGold = Label(g.PropGoldobj.transform, "Count");
        g.bosstips = Add<BossTips>(t, "BossWarning", active: false).gameObject;
        g.bosstips.AddComponent<UISprite>().spriteName = "boss";
        g.ScreenIndicator = Sprite(t, "Indicator", "", active: false);
        var hints = Child(t, "Hints").transform;
        string[] texts = { "按住摇杆移动", "按住开火键射击", "点击道具键使用道具", "点击技能键释放技能" };
        float[] hx = { -380, 400, 250, 400 }, hy = { -120, -120, -160, 0 };
        // texts, hx and hy are read at the same index for four hints, so each array needs at least
        // four entries. Each hint puts its label near the control it names, with an arrow carrying
        // LeadMove under it.
        g.hints = Enumerable.Range(0, 4).Select(i =>
        {
            var l = Label(hints, "Hint", texts[i], hx[i], hy[i]);
            Sprite(l.transform, "Arrow", "arrow").gameObject.AddComponent<LeadMove>();
            // The label is hidden after its arrow is added, so the arrow starts hidden with it.
            l.gameObject.SetActive(false);
            return l.gameObject;
        }).ToArray();
        g.PauseUI = Child(t, "PausePanel", active: false);
        Button(g.PauseUI.transform, "Continue", g, "ContinueGame");
        Button(g.PauseUI.transform, "End", g, "EndGame");
        g.ReviveDlg = Child(t, "Revive", active: false);
        Label(g.ReviveDlg.transform, "Text", "是否复活？");
        Button(g.ReviveDlg.transform, "Yes", g, "OnRevive");
        Button(g.ReviveDlg.transform, "No", g, "OnCloseReviveDlg");
        g.endGameBuyUI = Child(t, "CoinDialog", active: false);
        Button(g.endGameBuyUI.transform, "Buy", g, "onBuyEndGameCoin");
        Button(g.endGameBuyUI.transform, "Cancel", g, "onCancelBuyEndGameCoin");
        g.SceneFadeOut = Sprite(t, "Fade", "black", active: false);
        g.FadeOutTime = 1;

        // Score is added to the GameUI object itself, so it starts hidden with that screen; its
        // panel is a hidden child.
        var s = g.gameObject.AddComponent<Score>();
        s.ScoreUi = Child(t, "ScorePanel", active: false);
        var p = s.ScoreUi.transform;
        s.statLabels = new[] { "Kills", "KillScore", "Gold", "GoldScore", "Total", "Best" }.Select(n => Label(p, n)).ToArray();
        s.Awarditem = Sprite(p, "Award", "", active: false).gameObject;
        Label(s.Awarditem.transform, "shuzhi");
        s.uigrid = Add<UIGrid>(p, "Awards").gameObject;
        s.awardScrollBar = Add<UIScrollBar>(p, "Scroll");
        Button(p, "Return", s, "FanHui");
        Button(p, "Retry", s, "ZaiLai");
        // BuyCoin on the score panel calls GameUI, not Score.
        Button(p, "BuyCoin", g, "showBuyCoin");
        return g;
    }

    static GameObject[] Icons(Transform t, string row, float y, string name, string sprite, int n)
        => Row<UISprite>(Child(t, row, -400, y).transform, name, n, 40).Select(s => { s.spriteName = sprite; return s.gameObject; }).ToArray();

    /// <summary>
    /// The level template has a 200 square hit box and no message target, so OnSelectLevel goes to
    /// its own LevelItemUI; its lock and three stars start hidden. A change in the difficulty popup
    /// calls openDifficultychang on SelectLevelUI.
    /// </summary>
    static SelectLevelUI LevelUI(Transform c)
    {
        var l = Add<SelectLevelUI>(c, "SelectLevelUI", active: false);
        var t = l.transform;
        l.currentLevelDesc = Label(t, "Name");
        l.currentLevelDesc2 = Label(t, "Goal");
        l.MapExplain = Label(t, "Text");
        l.TakeButton = LabelButton(t, "Unlock", l, "UnlockMap");
        l.ButtonObj = l.TakeButton.gameObject;
        l.LevelScrollViewPanel = Add<UIPanel>(t, "List", 0, 100);
        l.LevelScrollViewPanel.gameObject.AddComponent<UIScrollView>();
        l.scrollViewRoot = Add<UIGrid>(l.LevelScrollViewPanel.transform, "Grid").gameObject;
        var it = Add<LevelItemUI>(t, "Level", active: false);
        Box(it, 200);
        Msg(it.gameObject, null, "OnSelectLevel");
        it.nameLabel = Label(it.transform, "Name");
        it.map = Sprite(it.transform, "Map", "");
        it.Lock = Sprite(it.transform, "Lock", "lock", active: false).gameObject;
        it.star1 = Sprite(it.transform, "Star1", "star", active: false).gameObject;
        it.star2 = Sprite(it.transform, "Star2", "star", active: false).gameObject;
        it.star3 = Sprite(it.transform, "Star3", "star", active: false).gameObject;
        l.levelItemTemplate = it.gameObject;
        l.Difficultyobj = Child(t, "Difficulty", 0, -150);
        var pop = Add<UIPopupList>(l.Difficultyobj.transform, "Popup");
        pop.items.AddRange(new[] { "简单", "困难", "噩梦" });
        pop.onChange.Add(new EventDelegate(l, "openDifficultychang"));
        l.difficultyPopup = pop;
        // The popup object also holds the difficulty sprite and a 100 hit box, and one label
        // serves both as the popup's text and as difficultyLabel.
        l.DifficultySprite = pop.gameObject.AddComponent<UISprite>();
        l.DifficultySprite.spriteName = "difficulty";
        l.Difficultybutton = Box(pop, 100);
        l.difficultyLabel = pop.textLabel = Label(pop.transform, "Label");
        Button(t, "OK", l, "OK", 400, -250);
        // The loading curtain lies over the game screen too, so it sits beside the screens.
        l.loadingPanel = Child(c, "Loading", active: false);
        // The curtains start at x ±1000, well outside the view's edges at ±512.
        l.leftCurtain = Sprite(l.loadingPanel.transform, "Left", "curtain", -1000).gameObject;
        l.rightCurtain = Sprite(l.loadingPanel.transform, "Right", "curtain", 1000).gameObject;
        var lt = Add<LoadTime>(l.loadingPanel.transform, "Bar", active: false);
        lt.progressBar = Slider(lt.transform, "Progress");
        lt.heroIcon = Sprite(lt.transform, "Hero", "");
        l.loadingBar = lt.gameObject;
        return l;
    }

    /// <summary>
    /// Eight skill items at x -420 to 420 in steps of 120; item i gets the SkillType whose value is
    /// i and sends OnItemSelect to itself. Upgrade, Reset and Back call SkillUI.
    /// </summary>
    static SkillUI SkillUI(Transform c)
    {
        var k = Add<SkillUI>(c, "SkillUI", active: false);
        var t = k.transform;
        k.skillName = Label(t, "Name");
        k.currentSkillDesc = Label(t, "Desc");
        k.levelLabel = Label(t, "Level");
        k.maxLevelLabel = Label(t, "Max");
        k.currentUpgradeInfo = Label(t, "Cost");
        k.SkillItems = Row<SkillItem>(Child(t, "Skills").transform, "Skill", 8);
        for (int i = 0; i < 8; i++)
        {
            var s = k.SkillItems[i];
            s.skillType = (SkillType)i;
            s.skillName = Label(s.transform, "Name");
            s.skillLevelLabel = Label(s.transform, "Level");
            Msg(s.gameObject, null, "OnItemSelect");
        }
        k.upgradeButton = Button(t, "Upgrade", k, "UpgradeCurrentSkill");
        k.resetSkillButton = Button(t, "Reset", k, "ResetCurrentSkill");
        Button(t, "Back", k, "Back");
        k.heroRoot = Add<UIGrid>(t, "Heroes", 0, 150).gameObject;
        var h = Add<heroItem>(t, "Hero", active: false);
        Msg(h.gameObject, null, "OnSelectPlayer");
        h.bg = h.gameObject.AddComponent<UISprite>();
        h.bg.spriteName = "2";
        h.heroSprite = Sprite(h.transform, "Icon", "");
        h.starSprite = Sprite(h.transform, "Star", "");
        h.skillPointLabel = Label(h.transform, "Points");
        k.heroItemTemplate = h.gameObject;
        return k;
    }

    /// <summary>
    /// Item i gets EquipType i and slot i gets SlotIndex i. Items and slots both send OnSelect to
    /// their own object, so each answers its own clicks. The two slots sit at x -60 and 60 inside
    /// the Slots row at (-300, -100).
    /// </summary>
    static EquipUI EquipUI(Transform c)
    {
        var e = Add<EquipUI>(c, "EquipUI", active: false);
        var t = e.transform;
        e.equipName = Label(t, "Name");
        e.levelLabel = Label(t, "Level");
        e.maxLevelLabel = Label(t, "Max");
        e.equipDesc = Label(t, "Desc");
        e.equipUpgradeDesc = Label(t, "Cost");
        e.equipList = Child(t, "Items", 0, 100);
        e.allEquipItems = Row<EquipItem>(e.equipList.transform, "Item", 8);
        for (int i = 0; i < 8; i++)
        {
            var it = e.allEquipItems[i];
            it.type = (EquipType)i;
            it.bg = it.gameObject.AddComponent<UISprite>();
            it.bg.spriteName = "2";
            it.Lock = Sprite(it.transform, "Lock", "lock");
            Msg(it.gameObject, null, "OnSelect");
        }
        e.allEquipSlots = Row<EquipSlot>(Child(t, "Slots", -300, -100).transform, "Slot", 2);
        for (int i = 0; i < 2; i++)
        {
            var s = e.allEquipSlots[i];
            s.SlotIndex = i;
            s.bg = s.gameObject.AddComponent<UISprite>();
            s.bg.spriteName = "2";
            s.Name = Label(s.transform, "Name");
            s.sprite = Sprite(s.transform, "Icon", "");
            Msg(s.gameObject, null, "OnSelect");
        }
        e.buyEquipButton = Button(t, "Buy", e, "BuyEquip");
        e.upgradeButton = Button(t, "Upgrade", e, "UpgradeEquip");
        e.equipButton = Button(t, "Equip", e, "Equip");
        return e;
    }

    /// <summary>
    /// Item i gets PropType i and sends OnItemSelect to itself; its Carried mark starts hidden. Buy
    /// is not stored, unlike Carry and Uncarry.
    /// </summary>
    static PropUI PropUI(Transform c)
    {
        var p = Add<PropUI>(c, "PropUI", active: false);
        var t = p.transform;
        p.PropDescName = Label(t, "Name");
        p.propDesc = Label(t, "Desc");
        p.propPriceDesc = Label(t, "Price");
        p.Propconunt = Label(t, "Count");
        p.AllPropItmes = Row<PropItem>(Child(t, "Items", 0, 100).transform, "Item", 8);
        for (int i = 0; i < 8; i++)
        {
            var it = p.AllPropItmes[i];
            it.type = (PropType)i;
            it.bg = it.gameObject.AddComponent<UISprite>();
            it.bg.spriteName = "2";
            it.ok = Sprite(it.transform, "Carried", "ok", active: false).gameObject;
            Msg(it.gameObject, null, "OnItemSelect");
        }
        Button(t, "Buy", p, "Purchase");
        p.usePropButton = Button(t, "Carry", p, "UseProp");
        p.unusePropButton = Button(t, "Uncarry", p, "UnuseProp");
        return p;
    }

    /// <summary>
    /// Five plain sprites act as the pet slots and are handed over twice, as pet and as petobj.
    /// Slot i calls Pet0 to Pet4 on PetUI rather than on itself. Its icon is tinted to 0.3 grey,
    /// and its lock sprite starts visible.
    /// </summary>
    static PetUI PetUI(Transform c)
    {
        var p = Add<PetUI>(c, "PetUI", active: false);
        var t = p.transform;
        var items = Row<UISprite>(Child(t, "Pets", 0, 100).transform, "Pet", 5);
        p.pet = items;
        p.petobj = items.Select(s => s.gameObject).ToArray();
        p.petIcon = new GameObject[5];
        p.Lockobj = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            items[i].spriteName = "2";
            Msg(items[i].gameObject, p, "Pet" + i);
            var icon = Sprite(items[i].transform, "Icon", "pet" + i);
            icon.color = new Color(0.3f, 0.3f, 0.3f);
            p.petIcon[i] = icon.gameObject;
            p.Lockobj[i] = Sprite(items[i].transform, "Lock", "lock");
        }
        p.ExName = Label(t, "Name");
        p.Exlevel = Label(t, "Level");
        p.Exmaxlevel = Label(t, "Max");
        p.ExEX = Label(t, "Text");
        p.Exmoney = Label(t, "Cost");
        p.BuyorUp = LabelButton(t, "Buy", p, "BuyPet");
        Button(t, "Carry", p, "TakePet");
        return p;
    }

    /// <summary>
    /// The task template's Claim label calls GetAward on the item itself, while ClaimAll and Sign
    /// call TaskUI.
    /// </summary>
    static TaskUI TaskUI(Transform c)
    {
        var k = Add<TaskUI>(c, "TaskUI", active: false);
        var t = k.transform;
        k.grid = Add<UIGrid>(Child(t, "List").transform, "Grid").gameObject;
        var it = Add<Taskitem>(t, "Task", active: false);
        it.Tasksp = Sprite(it.transform, "Icon", "");
        it.Taskname = Label(it.transform, "Name");
        it.Tip = Label(it.transform, "Tip");
        it.Award = Label(it.transform, "Award");
        it.buttonlabel = LabelButton(it.transform, "Claim", it, "GetAward");
        k.taskItemTemplate = it.gameObject;
        Button(t, "ClaimAll", k, "GetAllAward");
        Button(t, "Sign", k, "ShowSignUI");
        return k;
    }

    /// <summary>
    /// The day template sends Signing to itself, and its signed mark starts hidden. Tasks calls
    /// ShowTaskUI, and TaskUI's Sign calls ShowSignUI, so each screen opens the other.
    /// </summary>
    static SignUI SignUI(Transform c)
    {
        var s = Add<SignUI>(c, "SignUI", active: false);
        var t = s.transform;
        s.daysRoot = Child(t, "Days");
        var d = Add<SignItem>(t, "Day", active: false);
        Msg(d.gameObject, null, "Signing");
        d.Signlabel = Label(d.transform, "Reward");
        d.Signlabel1 = Label(d.transform, "Reward1");
        d.Signlabel2 = Label(d.transform, "Reward2");
        d.signedMark = Sprite(d.transform, "Signed", "signed", active: false).gameObject;
        s.signItemTemplate = d.gameObject;
        Button(t, "Tasks", s, "ShowTaskUI");
        return s;
    }
}
