/// <summary>
/// Eight skill kinds indexed 0 to 7; SkillCount holds eight.
/// </summary>
public enum SkillType
{ 
    None = 0,
    MagicExplode = 0,
    MagicRebirth = 1,
    AutoAimRange = 2,
    MoveSpeed = 3,
    RP = 4,
    Avoid = 5,
    InvincibleTime = 6,
    PickUpRange = 7,
    SkillCount = 8
}
