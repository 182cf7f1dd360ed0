// use enum to store UI type
public enum UIType
{
    /// <summary>
    /// Values start at zero and run without gaps through GiftUI at eleven.
    /// </summary>
    Main = 0,
    Game = 1,
    SelectLevel = 2,
    Skill = 3,
    Equip = 4,
    Prop = 5,
    StartUI = 6,
    PetUI = 7,
    TaskUI = 8,
    SignUI = 9,
    PayUI = 10,
    GiftUI = 11
}
