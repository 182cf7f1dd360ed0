// Start (host): the one battle arena that stands in for every level's scene file (blank art).
using UnityEngine;
using static BattleBuild;

public static class Arena
{
    const float Size = 40;

    /// <summary>
    /// Builds the arena under a root kept inactive until every child and component is in place,
    /// then activates it so their Awake and OnEnable run with the Scene fields already set;
    /// levelIndex only goes into the root's name.
    /// </summary>
    public static void Build(int levelIndex)
    {
        var root = new GameObject("Arena" + levelIndex);
        root.SetActive(false);
        var t = root.transform;
        var scene = root.AddComponent<Scene>();
        root.AddComponent<Fog>().fogColor = new Color(0.5f, 0.6f, 0.7f);

        var cam = Obj("SceneCamera", t, new Vector3(0, 12, -10));
        cam.tag = "MainCamera";
        cam.transform.localRotation = Quaternion.Euler(new Vector3(50, 0, 0));
        scene.sceneCamera = cam.AddComponent<Camera>();

        // The ground's top is y = 0; just under it lies a floor on CarLayer where thrown stones land.
        var ground = Vis("Ground", t, new Vector3(0, -0.5f, 0), LayerManager.TerrainLayer);
        ground.transform.localScale = new Vector3(Size, 1, Size);
        ground.AddComponent<BoxCollider>();
        // The floor is centred 0.05 below the ground's centre, so its box spans y -1.05 to -0.05
        // and its layer is what sets it apart from the ground.
        var floor = Obj("Floor", t, new Vector3(0, -0.55f, 0), LayerManager.CarLayer);
        floor.transform.localScale = new Vector3(Size, 1, Size);
        floor.AddComponent<BoxCollider>();

        scene.PlayerStartPosition = Obj("PlayerStart", t).transform;
        scene.MonsterRebornPositions = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight points at 45° steps on a circle of radius 16 (0.4 × 40): point 0 is at (16, 0,
            // 0), point 2 at (0, 0, 16) and point 4 at (-16, 0, 0).
            float a = i * Mathf.PI / 4, r = Size * 0.4f;
            scene.MonsterRebornPositions[i] = Obj("Reborn" + i, t, new Vector3(Mathf.Cos(a) * r, 0, Mathf.Sin(a) * r)).transform;
        }
        scene.PropBornRootPosition = Obj("PropBorn", t).transform;
        for (int i = 0; i < 4; i++)
            Obj("Prop" + i, scene.PropBornRootPosition, new Vector3(i % 2 == 0 ? -6 : 6, 0, i < 2 ? -6 : 6));
        for (int i = 0; i < 4; i++)
            Vis("Foliage" + i, t, new Vector3(i % 2 == 0 ? -12 : 12, 1, i < 2 ? -12 : 12)).AddComponent<BillboardLaub>();
        root.SetActive(true);
    }
}
