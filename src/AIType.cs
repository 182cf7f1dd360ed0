/// <summary>
/// Kinds of AI controller: one for monsters, one for pets.
/// </summary>
public enum AIType
{
    MonsterAI = 0,
    AIPet = 1
}
