// Start (host): builds in code the battle prefabs that the game's prefab files held (blank art) and
// fills ResourcesManager. Layer 20 (LayerManager.EnemyHandLayer, which bullets of both sides pass)
// holds every projectile and sensor, so they neither hit each other nor die on the aim sphere.
using UnityEngine;

public static class BattleBuild
{
    public const int Pass = LayerManager.EnemyHandLayer;

    public static GameObject Obj(string name, Transform parent, Vector3 pos = default, int layer = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = pos;
        go.layer = layer;
        return go;
    }

    // A visible thing: blank renderer, removed after life seconds when life > 0.
    public static GameObject Vis(string name, Transform parent, Vector3 pos = default, int layer = 0, float life = 0)
    {
        var go = Obj(name, parent, pos, layer);
        go.AddComponent<Renderer>();
        if (life > 0) go.AddComponent<LifeTime>().life = life;
        return go;
    }

    public static SphereCollider Sphere(GameObject go, float r, bool trigger = true)
    {
        var c = go.AddComponent<SphereCollider>();
        c.radius = r;
        c.isTrigger = trigger;
        return c;
    }

    public static CapsuleCollider Capsule(GameObject go, float r, float h)
    {
        var c = go.AddComponent<CapsuleCollider>();
        c.radius = r;
        c.height = h;
        c.center = new Vector3(0, h / 2, 0);
        c.isTrigger = true;
        return c;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger = true)
    {
        var c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.center = center;
        c.isTrigger = trigger;
        return c;
    }
}

public static class Prefabs
{
    static Transform root;

    static GameObject Fx(string name, float life = 0) { return BattleBuild.Vis(name, root, default, 0, life); }

    static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

    // A trigger on the pass layer that hands the monsters it touches to the hero's skill.
    static GameObject SkillArea(string name, float r)
    {
        var go = BattleBuild.Vis(name, root, default, BattleBuild.Pass);
        BattleBuild.Sphere(go, r);
        go.AddComponent<SpecialSkillScript>();
        return go;
    }

    static T Shot<T>(string name, float r = 0.3f) where T : Component
    {
        var go = BattleBuild.Vis(name, root, default, BattleBuild.Pass);
        BattleBuild.Sphere(go, r);
        return go.AddComponent<T>();
    }

    static T MakeGun<T>(string name, GameObject bullet, Transform parent) where T : Gun
    {
        var go = BattleBuild.Vis(name, parent);
        var gun = go.AddComponent<T>();
        gun.FirePoint = BattleBuild.Obj("FirePoint", go.transform, new Vector3(0, 0, 0.4f)).transform;
        gun.bulletTemplate = bullet;
        return gun;
    }

    static T Equip<T>(int type, GameObject bullet) where T : EquipGun
    {
        var gun = MakeGun<T>("Equip" + type, bullet, root);
        gun.BulletSpan = 0.25f;
        gun.BulletSpeed = 15f;
        return gun;
    }

    static T Chara<T>(string name, float life, float speed, float r, float h, MonsterType type, float scale) where T : Monster
    {
        var go = BattleBuild.Vis(name, root);
        go.transform.localScale = Vector3.one * scale;
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        BattleBuild.Capsule(go, r, h);
        var m = go.AddComponent<T>();
        m.Life = (int)life;
        m.BaseSpeed = speed;
        m.monstertype = type;
        m.aiType = AIType.MonsterAI;
        return m;
    }

    static T Skill<T>(Monster m, float min, float max, float cd) where T : MonsterSkillBase
    {
        var s = m.gameObject.AddComponent<T>();
        s.ReleaseRange = new Vector2(min, max);
        s.CD = cd;
        return s;
    }

    static Transform Point(Monster m) { return BattleBuild.Obj("ShootPoint", m.transform, new Vector3(0, 1.2f, 0.8f)).transform; }

    static GameObject ShootBullet(string name, MonsterBulletBehaviour b)
    {
        var s = Shot<MonsterShootBullet>(name, 0.3f);
        s.BulletBehaviour = b;
        s.LifeTime = 4;
        return s.gameObject;
    }

    static GameObject Thrown<T>(string name) where T : MonsterBullet
    {
        var s = Shot<T>(name, 0.4f);
        s.LifeTime = 5;
        s.gameObject.AddComponent<Rigidbody>();
        return s.gameObject;
    }

    static void Shooter(Monster m, GameObject bullet, float cd)
    {
        var s = Skill<MonsterShootSkill>(m, 2, 7, cd);
        s.Bullet = bullet;
        s.ShootPoint = Point(m);
        s.BulletSpeed = 6;
        s.HoldTime = 0.5f;
        s.HoldEffectPrefab = Fx("ShootHold");
    }

    static void Thrower(Monster m, GameObject bullet)
    {
        m.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var s = Skill<MonsterThrowSkill>(m, 3, 12, 5);
        s.Bullet = bullet;
        s.ShootPoint = Point(m);
        s.BulletSpeed = 8;
    }

    static void Rusher(Monster m) { Skill<MonsterRushSkill>(m, 3, 9, 6).skillEffect = Fx("RushEffect"); }

    static void SpeedUp(Monster m) { Skill<MonsterSpeedUp>(m, 4, 15, 8).speedUpEffect = Fx("SpeedUpEffect"); }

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

    static void Leaver(Monster m, RegionType type)
    {
        var r = Shot<MonsterDeathRegion>("Region" + type, 2f);
        r.regionType = type;
        r.LifeTime = 5;
        m.gameObject.AddComponent<MonsterDeathLeave>().leaveObject = r.gameObject;
    }

    // Index order is the one src/Config/Level.json names: small 0-1, middle 2-3, big 4-5, money 6-7, boss 8-9.
    static GameObject[] Monsters()
    {
        var J = MonsterType.JiXieLei; var S = MonsterType.ShengWuLei;
        var m = new Monster[10];
        m[0] = Chara<Monster>("SmallRobot", 4, 2.2f, 0.5f, 2, J, 1);
        m[1] = Chara<Monster>("SmallBeast", 5, 2, 0.5f, 2, S, 1);
        SpeedUp(m[1]);
        m[2] = Chara<Monster>("MiddleRobot", 10, 1.8f, 0.6f, 2.2f, J, 1);
        Shooter(m[2], ShootBullet("Shell", MonsterBulletBehaviour.Damage), 6);
        Splitter(m[2], 0, 3);
        m[3] = Chara<Monster>("MiddleBeast", 10, 1.8f, 0.6f, 2.2f, S, 1);
        Rusher(m[3]);
        Shooter(m[3], ShootBullet("SlowSpit", MonsterBulletBehaviour.SlowDown), 5);
        Leaver(m[3], RegionType.Radial);
        m[4] = Chara<Monster>("BigRobot", 24, 1.5f, 0.7f, 2.5f, J, 1.2f);
        m[4].CanBreak = false;
        m[4].KillNumber = 3;
        Thrower(m[4], Thrown<IronStone>("IronStone"));
        m[5] = Chara<Monster>("BigBeast", 24, 1.5f, 0.7f, 2.5f, S, 1.2f);
        m[5].KillNumber = 3;
        var web = Thrown<MonsterWebBullet>("WebBall");
        web.GetComponent<MonsterWebBullet>().StopTime = 1.5f;
        Thrower(m[5], web);
        Leaver(m[5], RegionType.Magic);
        m[6] = Chara<MoneyMonster>("MoneyRobot", 6, 3, 0.5f, 2, J, 1);
        m[7] = Chara<MoneyMonster>("MoneyBeast", 8, 2.5f, 0.5f, 2, S, 1);
        SpeedUp(m[7]);
        m[8] = Chara<Monster>("BossRobot", 80, 1.8f, 0.8f, 3, J, 1.5f);
        Caller(m[8], 0);
        Shooter(m[8], ShootBullet("ManaDrain", MonsterBulletBehaviour.ReduceMagic), 3);
        Rusher(m[8]);
        m[9] = Chara<Monster>("BossBeast", 100, 1.8f, 0.8f, 3, S, 1.5f);
        Caller(m[9], 1);
        Thrower(m[9], Thrown<IronStone>("BossStone"));
        SpeedUp(m[9]);
        Splitter(m[9], 1, 4);
        m[8].CanBreak = m[9].CanBreak = false;
        m[8].KillNumber = m[9].KillNumber = 10;
        var list = new GameObject[10];
        for (int i = 0; i < 10; i++) list[i] = m[i].gameObject;
        return list;
    }

    static void HeroSkill(GameObject h, int i, GameObject bullet)
    {
        switch (i)
        {
            case 0:
                var s0 = h.AddComponent<Skill0>();
                var laser = BattleBuild.Vis("Laser", root, default, BattleBuild.Pass);
                BattleBuild.Box(laser, new Vector3(1, 1, 8), new Vector3(0, 0.6f, 4));
                laser.AddComponent<SpecialSkillScript>();
                s0.gangtiexiaEffect = laser;
                s0.Damage = new[] { 2, 3 };
                break;
            case 1:
                var s1 = h.AddComponent<Skill1>();
                s1.duizhangSkillEffect = SkillArea("Shield", 1);
                s1.Damage = new[] { 10, 15 };
                break;
            case 2:
                var s2 = h.AddComponent<Skill2>();
                var car = MakeGun<Gun>("Turret", bullet, root);
                car.FirePoint.localPosition = new Vector3(0, 1.2f, 0.9f);
                s2.zhanche = car.gameObject;
                s2.BulletSpan = new[] { 0.2f, 0.15f };
                s2.Damage = new[] { 3, 4 };
                break;
            case 3:
                var s3 = h.AddComponent<Skill3>();
                s3.lvjurenSkillEffect = SkillArea("Quake", 0.5f);
                s3.Damage = new[] { 20, 30 };
                break;
            case 4:
                var s4 = h.AddComponent<Skill4>();
                s4.life = new[] { 8f, 10f };
                s4.Damage = new[] { 2 };
                break;
            case 5:
                var s5 = h.AddComponent<Skill5>();
                s5.WindPrefab = SkillArea("Wind", 1.5f);
                s5.Damage = new[] { 2, 3 };
                break;
            case 6:
                var s6 = h.AddComponent<Skill6>();
                s6.SpiderWebEffectPrefab = SkillArea("WebBlast", 0.5f);
                s6.SpiderWebStopEffect = Fx("WebHold");
                s6.HoldMonsterTime = new[] { 3f, 4f };
                s6.Damage = new[] { 0, 0 };
                break;
            default:
                var s7 = h.AddComponent<Skill7>();
                s7.FlashEffectPrefab = SkillArea("Flash", 4);
                s7.FlashAttackEffectPrefab = Fx("FlashHit");
                s7.AttackSpan = new[] { 0.5f, 0.3f };
                s7.Damage = new[] { 15, 20 };
                break;
        }
    }

    static GameObject Prop<T>(string name, float r) where T : Component
    {
        var go = BattleBuild.Vis(name, root, default, BattleBuild.Pass);
        BattleBuild.Sphere(go, r);
        go.AddComponent<T>();
        return go;
    }

    static GameObject Mine(string name, int damage, float range)
    {
        var go = Prop<SmallMine>(name, 0.6f);
        var area = BattleBuild.Obj("MineRange", go.transform, default, BattleBuild.Pass);
        BattleBuild.Sphere(area, range);
        area.AddComponent<MineRange>();
        area.SetActive(false);
        var mine = go.GetComponent<SmallMine>();
        mine.damage = damage;
        mine.MineRange = area;
        return go;
    }

    static GameObject Drop(ScenePropType type)
    {
        var go = BattleBuild.Vis("Drop" + type, root, default, BattleBuild.Pass);
        BattleBuild.Box(go, new Vector3(1, 0.6f, 1), Vector3.zero);
        go.AddComponent<SceneProp>().propType = type;
        return go;
    }

    public static void Fill(ResourcesManager rm, Transform prefabRoot)
    {
        root = prefabRoot;
        var heroBullet = Shot<Bullet>("HeroBullet").gameObject;

        rm.AllPlayers = new GameObject[8];
        rm.AllWeapons = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            var h = BattleBuild.Vis("Hero" + i, root, default, LayerManager.PlayerLayer);
            h.AddComponent<Animator>();
            var cc = h.AddComponent<CharacterController>();
            cc.radius = 0.25f;
            cc.height = 2;
            cc.center = new Vector3(0, 1, 0);
            var p = h.AddComponent<Player>();
            p.PlayerID = i;
            p.WeaponPoint = BattleBuild.Obj("WeaponPoint", h.transform, new Vector3(0.05f, 1.35f, 0.2f), LayerManager.PlayerLayer).transform;
            p.LeftWeaponPoint = BattleBuild.Obj("LeftWeaponPoint", h.transform, new Vector3(-0.05f, 1.35f, 0.2f), LayerManager.PlayerLayer).transform;
            HeroSkill(h, i, heroBullet);
            rm.AllPlayers[i] = h;
            var gun = MakeGun<Gun>("Gun" + i, heroBullet, root);
            gun.AttackAnimIndex = gun.MoveAttackAnimIndex = i % 3;
            gun.RightHand = i % 4 != 3;
            rm.AllWeapons[i] = gun.gameObject;
        }

        var gama = Prop<GamaBomb>("GamaBomb", 2);
        gama.AddComponent<LifeTime>().life = 3;
        var ice = BattleBuild.Vis("IceBomb", root, default, BattleBuild.Pass, 0.5f);
        BattleBuild.Capsule(ice, 1, 1);
        ice.AddComponent<IceBomb>().IceEffect = Fx("IceHold");
        var gamaShot = Shot<GamaBullet>("GamaShot");
        gamaShot.GamaBomb = gama;
        var iceShot = Shot<IceBullet>("IceShot");
        iceShot.IceEffect = ice;
        var webShot = Shot<SpiderManEquipBullet>("WebShot");
        webShot.SpiderWebEffect = Fx("WebStick");
        webShot.Life = 1.5f;
        rm.AllEquips = new GameObject[]
        {
            Equip<GTXJGP>(0, heroBullet).gameObject,
            Equip<EquipGun>(1, Shot<DunBullet>("ShieldShot").gameObject).gameObject,
            Equip<BFXBFBGun>(2, heroBullet).gameObject,
            Equip<EquipGun>(3, gamaShot.gameObject).gameObject,
            Equip<EquipGun>(4, Shot<StickBullet>("SplitShot").gameObject).gameObject,
            Equip<EquipGun>(5, iceShot.gameObject).gameObject,
            Equip<EquipGun>(6, webShot.gameObject).gameObject,
            Equip<EquipGun>(7, Shot<LeishenEquipBullet>("ThunderShot").gameObject).gameObject,
        };
        rm.AllEquips[2].GetComponent<BFXBFBGun>().AngleSpan = 10;
        rm.AllEquips[4].GetComponent<EquipGun>().bulletTemplate.GetComponent<StickBullet>().SplitAngle = 15;

        rm.AllMonsters = Monsters();
        rm.AllPets = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var pet = Chara<Pet>("Pet" + i, 100000, 6, 0.4f, 1.2f, MonsterType.ShengWuLei, 1);
            pet.aiType = AIType.AIPet;
            rm.AllPets[i] = pet.gameObject;
        }

        rm.AllEquipSceneProps = new GameObject[8];
        for (int i = 0; i < 8; i++) rm.AllEquipSceneProps[i] = Drop((ScenePropType)(i + 1));
        rm.RuneGO = Drop(ScenePropType.Rune);

        rm.FakerGO = Fx("Faker");
        rm.FakerGO.AddComponent<Faker>();
        rm.SmallMine = Mine("SmallMine", 30, 3);
        rm.BigMine = Mine("BigMine", 100, 5);
        rm.SpiderWeb = Prop<SpiderWeb>("SpiderWeb", 3);
        var pig = Chara<GreedPig>("GreedPig", 10, 0, 0.5f, 1.5f, MonsterType.ShengWuLei, 1);
        rm.GreedPig = pig.gameObject;
        var gold = BattleBuild.Vis("Gold", root, default, LayerManager.GoldLayer);
        BattleBuild.Sphere(gold, 0.3f, false);
        gold.AddComponent<Gold>();
        rm.gold = gold;
        rm.shadowGo = Fx("Shadow");
        rm.zhuanhuan = Fx("PetShadow");
        rm.TongyongShouji = Fx("HitSpark", 0.3f);
        rm.shiqujinbi = Fx("GoldPick", 0.5f);
        rm.ZJ_JN_shifang = Inactive(Fx("SkillCast"));
        rm.ZJ_JN_shifang.AddComponent<Timer>();
        rm.PropUse = Inactive(Fx("PropCast"));
        rm.PropUse.AddComponent<Timer>();
        rm.AllDethPlay = new[] { Fx("DeathSparks", 1), Fx("DeathBlood", 1) };
    }
}
