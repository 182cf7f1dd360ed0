/// <summary>
/// Twenty-two heroes, numbered 0 to 21. HeroCount holds 22, one past the last valid hero, so it is
/// a count rather than a hero.
/// </summary>
public enum HeroType
{
    None = 0,
    Hero0 = 0,
    Hero1 = 1,
    Hero2 = 2,
    Hero3 = 3,
    Hero4 = 4,
    Hero5 = 5,
    Hero6 = 6,
    Hero7 = 7,
    Hero8 = 8,
    Hero9 = 9,
    Hero10 = 10,
    Hero11 = 11,
    Hero12 = 12,
    Hero13 = 13,
    Hero14 = 14,
    Hero15 = 15,
    Hero16 = 16,
    Hero17 = 17,
    Hero18 = 18,
    Hero19 = 19,
    Hero20 = 20,
    Hero21 = 21,
    HeroCount = 22
}

/// <summary>
/// Heroes named by their own equipment type: lvjuren owns Type3.
/// </summary>
public enum playerType
{
    lvjuren = 3
}
