/// <summary>
/// Five pet kinds, 0 to 4; PetCount equals five, one past the last.
/// </summary>
public enum PetTypes
{
    None = 0,
    type0 = 0,
    type1 = 1,
    type2 = 2,
    type3 = 3,
    type4 = 4,
    PetCount = 5
}
