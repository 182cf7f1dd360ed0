/// <summary>
/// Two monster categories with the fixed numeric values zero and one.
/// </summary>
public enum MonsterType
{
    JiXieLei = 0,
    ShengWuLei = 1
}
