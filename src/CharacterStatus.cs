/// <summary>
/// Character action states, with three shooting variants each standing and moving.
/// </summary>
public enum CharacterStatus
{
    Idle = 0,
    Shoot = 1,
    Shoot0 = 2,
    Shoot1 = 3,
    Shoot2 = 4,
    MoveShoot0 = 5,
    MoveShoot1 = 6,
    MoveShoot2 = 7,
    Behit = 8,
    Move = 9,
    Death = 10,
    Attack = 11,
    None = 12
}
