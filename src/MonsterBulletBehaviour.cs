/// <summary>
/// Effects a monster bullet can apply, with values 0 to 2.
/// </summary>
public enum MonsterBulletBehaviour
{
    SlowDown = 0,
    ReduceMagic = 1,
    Damage = 2
}
