/*
 * Runs a monster's death over two frames. Init turns off its colliders and removes it from
 * auto-aim so nothing can hit or target it. The next update releases every MonsterDeathBase
 * component on it and calls OnDeath.
 */
using UnityEngine;

public class CommandDeath : CommandBase
{
    private bool haveSkipFirstFrame;
    public CommandDeath(Monster cha) : base(cha)
    {
    }

    public override void Init()
    {
        theCharacter.DisableCollision();
        AutoAimManager.Instance.RemoveMonster(theCharacter);
    }

    public override void Update()
    {
        if (!haveSkipFirstFrame)
        {
            haveSkipFirstFrame = true;
            return;
        }

        // Finished is set before the death effects and OnDeath run, so the command completes on
        // this frame whatever they do.
        Finished = true;
        MonsterDeathBase[] deathEffect = theCharacter.gameObject.GetComponents<MonsterDeathBase>();
        for (int i = 0, imax = deathEffect.Length; i < imax; i++)
        {
            deathEffect[i].Release();
        }

        theCharacter.OnDeath();
    }
}
