/// <summary>
/// Two region kinds, Fire and Radial, stored as 0 and 1.
/// </summary>
public enum RegionType
{
    Fire = 0,
    Radial = 1
}
