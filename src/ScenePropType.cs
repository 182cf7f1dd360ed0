/// <summary>
/// Scene item kinds: Rune at 0, then SpecialWeaponN, whose value equals N, from 1 to 8.
/// </summary>
public enum ScenePropType
{
    Rune = 0,   
    SpecialWeapon1 = 1,
    SpecialWeapon2 = 2,
    SpecialWeapon3 = 3,
    SpecialWeapon4 = 4,
    SpecialWeapon5 = 5,
    SpecialWeapon6 = 6,
    SpecialWeapon7 = 7,
    SpecialWeapon8 = 8
}
