/// <summary>
/// Names the Unity layer indices as constants so scripts share one numbering; EnemyLayer is the
/// same index as MonsterLayer, and Layers exposes that index as an enum value.
/// </summary>
public class LayerManager
{
    public const int DefaultLayer = 0;
    public const int UILayer = 5;
    public const int MonsterLayer = 9;
    public const int PlayerLayer = 10;
    public const int PetLayer = 15;
    public const int GoldLayer = 16;
    public const int PickupLayer = 17;
    public const int TerrainLayer = 19;
    public const int EnemyLayer = MonsterLayer;
    public const int EnemyHandLayer = 20;
    public const int CarLayer = 21;

    /// <summary>
    /// Bit masks for physics queries, built by shifting 1 by the index: MonsterLayerMask is 1
    /// &lt;&lt; 9 = 512.
    /// </summary>
    public const int MonsterLayerMask = 1 << MonsterLayer;
    public const int DefaultLayerMask = 1 << DefaultLayer;
    public const int TerrainLayerMask = 1 << TerrainLayer;
}

public enum Layers
{
    LAYER_MONSTER = LayerManager.MonsterLayer
}
