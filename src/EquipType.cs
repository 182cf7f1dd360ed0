/// <summary>
/// Eight equipment slots, 0 to 7; EquipCount equals eight, and EquipNone lies outside the range at
/// 100.
/// </summary>
public enum EquipType
{
    Type0 = 0,
    Type1 = 1,
    Type2 = 2,
    Type3 = 3,
    Type4 = 4,
    Type5 = 5,
    Type6 = 6,
    Type7 = 7,
    EquipCount = 8,
    EquipNone = 100
}
