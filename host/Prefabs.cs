// Start (host): builds in code the battle prefabs that the game's prefab files held (blank art) and
// fills ResourcesManager. Projectiles and sensors sit on LayerManager.EnemyHandLayer ("Pass"), which
// bullets of both sides ignore, so they do not destroy each other; hero shots on their own layer (Shot).
using UnityEngine;

public static class BattleBuild
{
    public const int Pass = LayerManager.EnemyHandLayer;
    /// <summary>
    /// Pass&lt;T&gt; moves the object of any Bullet-type shot to this layer; every other Pass
    /// template stays on Pass.
    /// </summary>
    public const int Shot = 8;

    /// <summary>
    /// Every builder below starts from this bare object, placed at pos relative to parent. With the
    /// defaults it sits at the parent's origin on layer 0.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, Vector3 pos = default, int layer = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = pos;
        go.layer = layer;
        return go;
    }

    // Something seen: a blank renderer; removed after life seconds when life > 0.
    public static GameObject Vis(string name, Transform parent, Vector3 pos = default, int layer = 0, float life = 0)
    {
        var go = Obj(name, parent, pos, layer);
        go.AddComponent<Renderer>();
        if (life > 0) go.AddComponent<LifeTime>().life = life;
        return go;
    }

    /// <summary>
    /// Triggers by default. Only the gold pickup passes false and gets a solid collider.
    /// </summary>
    public static SphereCollider Sphere(GameObject go, float r, bool trigger = true)
    {
        var c = go.AddComponent<SphereCollider>();
        c.radius = r;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// Always a trigger. center offsets the box from the object's origin: the laser's box, 8 long
    /// and centred 4 ahead, reaches from the origin to 8 in front.
    /// </summary>
    public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center)
    {
        var c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.center = center;
        c.isTrigger = true;
        return c;
    }
}

public static class Prefabs
{
    /// <summary>
    /// Parent of every template built here. Fill assigns it before building anything, and all
    /// builders read it.
    /// </summary>
    static Transform root;

    /// <summary>
    /// A visual-only template on layer 0 with no collider, at root's origin. A life above 0 makes
    /// it expire.
    /// </summary>
    static GameObject Fx(string name, float life = 0) => BattleBuild.Vis(name, root, default, 0, life);

    /// <summary>
    /// A trigger sphere of radius r on the Pass layer, with a blank renderer and no behaviour yet.
    /// </summary>
    static GameObject Pass(string name, float r)
    {
        var go = BattleBuild.Vis(name, root, default, BattleBuild.Pass);
        BattleBuild.Sphere(go, r);
        return go;
    }

    /// <summary>
    /// The Bullet test uses IsAssignableFrom on the type argument, so any subclass of Bullet also
    /// moves to the Shot layer. All other components keep the Pass layer.
    /// </summary>
    static T Pass<T>(string name, float r = 0.3f) where T : Component
    {
        var go = Pass(name, r);
        if (typeof(Bullet).IsAssignableFrom(typeof(T))) go.layer = BattleBuild.Shot;
        return go.AddComponent<T>();
    }

    // A hero skill's area: hands the monsters it touches to the skill.
    static GameObject SkillArea(string name, float r) => Pass<SpecialSkillScript>(name, r).gameObject;

    // Shots start 0.6 in front of the hero at height 1.35: clear of the hero's own capsule (radius 0.25),
    // inside a monster standing on the hero, and above the camera-follow capsule (top y 1).
    static T MakeGun<T>(string name, GameObject bullet, float y = 0) where T : Gun
    {
        var go = BattleBuild.Vis(name, root);
        var gun = go.AddComponent<T>();
        // The fire point sits 0.4 ahead of the gun's origin, raised by y. Hero and equipment guns
        // pass 0, the Turret 1.35.
        gun.FirePoint = BattleBuild.Obj("FirePoint", go.transform, new Vector3(0, y, 0.4f)).transform;
        gun.bulletTemplate = bullet;
        return gun;
    }

    static GameObject Equip<T>(GameObject bullet) where T : EquipGun
    {
        var gun = MakeGun<T>("EquipGun", bullet);
        // All eight equipment guns share this BulletSpan and BulletSpeed. ScatterGun and
        // LaserCannon read their level values themselves at Start.
        gun.BulletSpan = 0.25f;
        gun.BulletSpeed = 15f;
        return gun.gameObject;
    }

    /// <summary>
    /// Shared body for monsters, pets and the pig. The trigger capsule stands on the origin: height
    /// h puts its center at h/2, so h 2 spans y 0 to 2. scale multiplies the whole object, capsule
    /// included.
    /// </summary>
    static T Chara<T>(string name, int life, float speed, float r, float h, MonsterType type, float scale = 1) where T : Monster
    {
        var go = BattleBuild.Vis(name, root);
        go.transform.localScale = Vector3.one * scale;
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        var c = go.AddComponent<CapsuleCollider>();
        c.radius = r;
        c.height = h;
        c.center = new Vector3(0, h / 2, 0);
        c.isTrigger = true;
        var m = go.AddComponent<T>();
        m.Life = life;
        m.BaseSpeed = speed;
        m.monstertype = type;
        // Every body starts with MonsterAI. Fill switches pets to AIPet afterwards.
        m.aiType = AIType.MonsterAI;
        return m;
    }

    /// <summary>
    /// ReleaseRange packs min and max into one Vector2, for example (2, 7) for shooters. CD is
    /// stored as given.
    /// </summary>
    static T Skill<T>(Monster m, float min, float max, float cd) where T : MonsterSkillBase
    {
        var s = m.gameObject.AddComponent<T>();
        s.ReleaseRange = new Vector2(min, max);
        s.CD = cd;
        return s;
    }

    /// <summary>
    /// Each call adds its own child, 1.2 up and 0.8 ahead. A monster with two shooting skills
    /// therefore gets two separate points.
    /// </summary>
    static Transform ShootPoint(Monster m) => BattleBuild.Obj("ShootPoint", m.transform, new Vector3(0, 1.2f, 0.8f)).transform;

    /// <summary>
    /// Every call builds a fresh bullet template, so two shooters can carry different behaviours.
    /// All shooters share range 2 to 7, bullet speed 6, LifeTime 4 and HoldTime 0.5.
    /// </summary>
    static void Shooter(Monster m, string bullet, MonsterBulletBehaviour b, float cd)
    {
        var shot = Pass<MonsterShootBullet>(bullet);
        shot.BulletBehaviour = b;
        shot.LifeTime = 4;
        var s = Skill<MonsterShootSkill>(m, 2, 7, cd);
        s.Bullet = shot.gameObject;
        s.ShootPoint = ShootPoint(m);
        s.BulletSpeed = 6;
        s.HoldTime = 0.5f;
        s.HoldEffectPrefab = Fx("ShootHold");
    }

    // Thrown by impulse with the thrower's mass; it falls onto the arena's floor (CarLayer) and lies there.
    static T Thrower<T>(Monster m, string bullet) where T : MonsterBullet
    {
        var shot = Pass<T>(bullet, 0.4f);
        shot.LifeTime = 5;
        // The thrown bullet gets a physics-driven Rigidbody. The thrower's is kinematic, so
        // physics does not move the monster itself.
        shot.gameObject.AddComponent<Rigidbody>();
        m.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var s = Skill<MonsterThrowSkill>(m, 3, 12, 5);
        s.Bullet = shot.gameObject;
        s.ShootPoint = ShootPoint(m);
        s.BulletSpeed = 8;
        // Returned so the caller can set fields of the specific bullet type, as the WebBall's
        // StopTime below.
        return shot;
    }

    static void Rusher(Monster m) => Skill<MonsterRushSkill>(m, 3, 9, 6).skillEffect = Fx("RushEffect");

    static void SpeedUp(Monster m) => Skill<MonsterSpeedUp>(m, 4, 15, 8).speedUpEffect = Fx("SpeedUpEffect");

    static void Caller(Monster m, int id)
    {
        var s = Skill<MonsterCallSkill>(m, 0, 20, 10);
        s.CallMonsterID = id;
        s.CallMonsterCount = 3;
        s.MaxCallMonsterCount = 6;
    }

    static void Splitter(Monster m, int id, int count)
    {
        var s = m.gameObject.AddComponent<MonsterDeathSplit>();
        s.splitMonsterID = id;
        s.splitMonsterCount = count;
        s.splitMonsterScale = 0.7f;
    }

    /// <summary>
    /// Each call builds its own region template, named from the type (for example RegionRadial): a
    /// radius-2 Pass trigger with LifeTime 5.
    /// </summary>
    static void Leaver(Monster m, RegionType type)
    {
        var r = Pass<MonsterDeathRegion>("Region" + type, 2);
        r.regionType = type;
        r.LifeTime = 5;
        m.gameObject.AddComponent<MonsterDeathLeave>().leaveObject = r.gameObject;
    }

    // In the index order src/Config/Level.json names: small 0-1, middle 2-3, big 4-5, money 6-7, boss 8-9;
    // robots (JiXieLei) even, beasts (ShengWuLei) odd.
    static GameObject[] Monsters()
    {
        var J = MonsterType.JiXieLei;
        var S = MonsterType.ShengWuLei;
        // Columns are life, speed, capsule radius, capsule height, type and scale. The capsule
        // scales with the object: a boss of height 3 at scale 1.5 stands 4.5 tall.
        var m = new Monster[]
        {
            Chara<Monster>("SmallRobot", 4, 2.2f, 0.5f, 2, J),
            Chara<Monster>("SmallBeast", 5, 2, 0.5f, 2, S),
            Chara<Monster>("MiddleRobot", 10, 1.8f, 0.6f, 2.2f, J),
            Chara<Monster>("MiddleBeast", 10, 1.8f, 0.6f, 2.2f, S),
            Chara<Monster>("BigRobot", 24, 1.5f, 0.7f, 2.5f, J, 1.2f),
            Chara<Monster>("BigBeast", 24, 1.5f, 0.7f, 2.5f, S, 1.2f),
            Chara<MoneyMonster>("MoneyRobot", 6, 3, 0.5f, 2, J),
            Chara<MoneyMonster>("MoneyBeast", 8, 2.5f, 0.5f, 2, S),
            Chara<Monster>("BossRobot", 80, 1.8f, 0.8f, 3, J, 1.5f),
            Chara<Monster>("BossBeast", 100, 1.8f, 0.8f, 3, S, 1.5f),
        };
        // Skills attach by array index, so reordering the table above hands them to other
        // monsters.
        SpeedUp(m[1]);
        Shooter(m[2], "Shell", MonsterBulletBehaviour.Damage, 6);
        Splitter(m[2], 0, 3);
        Rusher(m[3]);
        Shooter(m[3], "SlowSpit", MonsterBulletBehaviour.SlowDown, 5);
        Leaver(m[3], RegionType.Radial);
        Thrower<IronStone>(m[4], "IronStone");
        Thrower<MonsterWebBullet>(m[5], "WebBall").StopTime = 1.5f;
        Leaver(m[5], RegionType.Magic);
        SpeedUp(m[7]);
        Caller(m[8], 0);
        Shooter(m[8], "ManaDrain", MonsterBulletBehaviour.ReduceMagic, 3);
        Rusher(m[8]);
        Caller(m[9], 1);
        Thrower<IronStone>(m[9], "BossStone");
        SpeedUp(m[9]);
        Splitter(m[9], 1, 4);
        // Monsters not named in the next three lines keep the component defaults for KillNumber
        // and CanBreak.
        m[4].KillNumber = m[5].KillNumber = 3;
        m[8].KillNumber = m[9].KillNumber = 10;
        m[4].CanBreak = m[8].CanBreak = m[9].CanBreak = false;
        // Same order as m, so an index here matches the table above.
        var list = new GameObject[m.Length];
        for (int i = 0; i < m.Length; i++) list[i] = m[i].gameObject;
        return list;
    }

    /// <summary>
    /// Hero i gets skill i. Fill passes 0 to 7, and any i of 7 or more falls to the default case,
    /// Skill7.
    /// </summary>
    static void HeroSkill(GameObject h, int i, GameObject bullet)
    {
        SkillBase s;
        switch (i)
        {
            case 0:
                // The laser is built by hand rather than through SkillArea because its area is a
                // box, not a sphere: 8 long, centred 4 ahead and 0.6 up, so it covers 0 to 8 in
                // front.
                var laser = BattleBuild.Vis("Laser", root, default, BattleBuild.Pass);
                BattleBuild.Box(laser, new Vector3(1, 1, 8), new Vector3(0, 0.6f, 4));
                laser.AddComponent<SpecialSkillScript>();
                s = h.AddComponent<Skill0>();
                ((Skill0)s).gangtiexiaEffect = laser;
                s.Damage = new[] { 2, 3 };
                break;
            case 1:
                s = h.AddComponent<Skill1>();
                ((Skill1)s).duizhangSkillEffect = SkillArea("Shield", 1);
                s.Damage = new[] { 10, 15 };
                break;
            case 2:
                var s2 = h.AddComponent<Skill2>();
                // The Turret is a full Gun that fires the shared hero bullet from a fire point at
                // height 1.35.
                s2.zhanche = MakeGun<Gun>("Turret", bullet, 1.35f).gameObject;
                s2.BulletSpan = new[] { 0.2f, 0.15f };
                s2.Damage = new[] { 3, 4 };
                break;
            case 3:
                s = h.AddComponent<Skill3>();
                ((Skill3)s).lvjurenSkillEffect = SkillArea("Quake", 0.5f);
                s.Damage = new[] { 20, 30 };
                break;
            case 4:
                var s4 = h.AddComponent<Skill4>();
                s4.life = new[] { 8f, 10f };
                s4.Damage = new[] { 2 };
                break;
            case 5:
                s = h.AddComponent<Skill5>();
                ((Skill5)s).WindPrefab = SkillArea("Wind", 1.5f);
                s.Damage = new[] { 2, 3 };
                break;
            case 6:
                var s6 = h.AddComponent<Skill6>();
                s6.SpiderWebEffectPrefab = SkillArea("WebBlast", 0.5f);
                s6.SpiderWebStopEffect = Fx("WebHold");
                s6.HoldMonsterTime = new[] { 3f, 4f };
                break;
            default:
                var s7 = h.AddComponent<Skill7>();
                s7.FlashEffectPrefab = SkillArea("Flash", 4);
                s7.FlashAttackEffectPrefab = Fx("FlashHit");
                s7.AttackSpan = new[] { 0.5f, 0.3f };
                s7.Damage = new[] { 15 };
                break;
        }
    }

    /// <summary>
    /// The mine template has two parts: its own trigger of radius 0.6, and a MineRange child with a
    /// larger sphere (3 or 5). Because the child is left inactive in the template, instances start
    /// with only the 0.6 trigger live.
    /// </summary>
    static GameObject Mine(string name, int damage, float range)
    {
        var mine = Pass<SmallMine>(name, 0.6f);
        mine.damage = damage;
        mine.MineRange = BattleBuild.Obj("MineRange", mine.transform, default, BattleBuild.Pass);
        BattleBuild.Sphere(mine.MineRange, range);
        mine.MineRange.AddComponent<MineRange>();
        mine.MineRange.SetActive(false);
        return mine.gameObject;
    }

    /// <summary>
    /// Pickup template on the Pass layer, with a trigger box 1 wide, 0.6 high and 1 deep, centred
    /// on the origin.
    /// </summary>
    static GameObject Drop(ScenePropType type)
    {
        var go = BattleBuild.Vis("Drop" + type, root, default, BattleBuild.Pass);
        BattleBuild.Box(go, new Vector3(1, 0.6f, 1), Vector3.zero);
        go.AddComponent<SceneProp>().propType = type;
        return go;
    }

    // An inactive template with a Timer, which its creator sets and activates.
    static GameObject Timed(string name)
    {
        var go = Fx(name);
        go.SetActive(false);
        go.AddComponent<Timer>();
        return go;
    }

    /// <summary>
    /// Assigns root first, because every builder parents to it. It then writes all templates
    /// straight into rm's fields: heroes and guns (eight of each, indexed by PlayerID), equipment,
    /// drops, monsters, pets and single effects.
    /// </summary>
    public static void Fill(ResourcesManager rm, Transform prefabRoot)
    {
        root = prefabRoot;
        // One hero bullet template, shared by all hero guns, the Turret, the laser cannon and the
        // scatter gun.
        var heroBullet = Pass<Bullet>("HeroBullet").gameObject;
        rm.AllPlayers = new GameObject[8];
        rm.AllWeapons = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Hero i sits on PlayerLayer, and its weapon points copy that layer through h.layer.
            var h = BattleBuild.Vis("Hero" + i, root, default, LayerManager.PlayerLayer);
            h.AddComponent<Animator>();
            var cc = h.AddComponent<CharacterController>();
            cc.radius = 0.25f;
            cc.height = 2;
            cc.center = new Vector3(0, 1, 0);
            var p = h.AddComponent<Player>();
            p.PlayerID = i;
            // The two weapon points sit 0.05 either side of centre, 1.35 up and 0.2 forward.
            p.WeaponPoint = BattleBuild.Obj("WeaponPoint", h.transform, new Vector3(0.05f, 1.35f, 0.2f), h.layer).transform;
            p.LeftWeaponPoint = BattleBuild.Obj("LeftWeaponPoint", h.transform, new Vector3(-0.05f, 1.35f, 0.2f), h.layer).transform;
            HeroSkill(h, i, heroBullet);
            rm.AllPlayers[i] = h;
            var gun = MakeGun<Gun>("Gun" + i, heroBullet);
            // Attack animations cycle 0, 1, 2 by hero index, so hero 4 uses 1. RightHand is false
            // only for heroes 3 and 7.
            gun.AttackAnimIndex = gun.MoveAttackAnimIndex = i % 3;
            gun.RightHand = i % 4 != 3;
            rm.AllWeapons[i] = gun.gameObject;
        }

        // Equipment in EquipType order, as src/Config/Equip.json describes each.
        var gama = Pass<GamaBullet>("GamaShot");
        // The bomb is a radius-2 Pass trigger that LifeTime removes after 3 seconds.
        gama.GamaBomb = Pass<GamaBomb>("GamaBomb", 2).gameObject;
        gama.GamaBomb.AddComponent<LifeTime>().life = 3;
        var ice = Pass<IceBullet>("IceShot");
        // A Pass visual that lasts 0.5 seconds, given a capsule trigger of radius 1 by the next
        // lines.
        ice.IceEffect = BattleBuild.Vis("IceBomb", root, default, BattleBuild.Pass, 0.5f);
        var iceArea = ice.IceEffect.AddComponent<CapsuleCollider>();
        iceArea.radius = 1;
        iceArea.isTrigger = true;
        ice.IceEffect.AddComponent<IceBomb>().IceEffect = Fx("IceHold");
        var web = Pass<SpiderManEquipBullet>("WebShot");
        web.SpiderWebEffect = Fx("WebStick");
        web.Life = 1.5f;
        // Slot i must match EquipType i. The plain EquipGun slots differ from each other only in
        // their bullet template.
        rm.AllEquips = new[]
        {
            Equip<LaserCannon>(heroBullet),
            Equip<EquipGun>(Pass<DunBullet>("ShieldShot").gameObject),
            Equip<ScatterGun>(heroBullet),
            Equip<EquipGun>(gama.gameObject),
            Equip<EquipGun>(Pass<StickBullet>("SplitShot").gameObject),
            Equip<EquipGun>(ice.gameObject),
            Equip<EquipGun>(web.gameObject),
            Equip<EquipGun>(Pass<LeishenEquipBullet>("ThunderShot").gameObject),
        };
        rm.AllEquipSceneProps = new GameObject[8];
        // Equipment slot i is paired with ScenePropType value i + 1, so slot 0 gets value 1 and
        // slot 7 gets value 8.
        for (int i = 0; i < 8; i++) rm.AllEquipSceneProps[i] = Drop((ScenePropType)(i + 1));
        rm.RuneGO = Drop(ScenePropType.Rune);

        rm.AllMonsters = Monsters();
        rm.AllPets = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Each pet has life 100000 and speed 6, far above every monster in the table, and is
            // then switched to pet AI.
            var pet = Chara<Pet>("Pet" + i, 100000, 6, 0.4f, 1.2f, MonsterType.ShengWuLei);
            pet.aiType = AIType.AIPet;
            rm.AllPets[i] = pet.gameObject;
        }

        rm.FakerGO = Fx("Faker");
        rm.FakerGO.AddComponent<Faker>();
        rm.SmallMine = Mine("SmallMine", 30, 3);
        rm.BigMine = Mine("BigMine", 100, 5);
        rm.SpiderWeb = Pass<SpiderWeb>("SpiderWeb", 3).gameObject;
        // Speed 0 gives the pig a base speed of zero.
        rm.GreedPig = Chara<GreedPig>("GreedPig", 10, 0, 0.5f, 1.5f, MonsterType.ShengWuLei).gameObject;
        // Gold gets the only non-trigger collider built here, on its own GoldLayer.
        rm.gold = BattleBuild.Vis("Gold", root, default, LayerManager.GoldLayer);
        BattleBuild.Sphere(rm.gold, 0.3f, false);
        rm.gold.AddComponent<Gold>();
        rm.shadowGo = Fx("Shadow");
        rm.petShadowGo = Fx("PetShadow");
        rm.HitEffect = Fx("HitSpark", 0.3f);
        rm.GoldPickupEffect = Fx("GoldPick", 0.5f);
        rm.SkillCastEffect = Timed("SkillCast");
        rm.PropUse = Timed("PropCast");
        rm.AllDeathEffects = new[] { Fx("RobotDeath", 1), Fx("BeastDeath", 1) };
    }
}
