/// <summary>
/// Three region kinds, Fire, Radial and Magic, stored as 0 to 2.
/// </summary>
public enum RegionType
{
    Fire = 0,
    Radial = 1,
    Magic = 2
}
