/// <summary>
/// Eight item kinds, 0 to 7; PropCount is eight, and PropNone, nine, marks none.
/// </summary>
public enum PropType
{
    Faker = 0,
    Life = 1,
    Magic = 2,
    DoubleGold = 3,
    SpiderWeb = 4,
    SmallMine = 5,
    BigMine = 6,
    Runes = 7,
    PropCount = 8,
    PropNone = 9
}
