/*
 * Walks the monster toward a fixed point while the player is dead. It stops within 1 unit of the
 * point, or as soon as the player is alive again.
 */
using UnityEngine;

public class CommandFreeMove : CommandBase
{
    Vector3 Vecmove;

    public CommandFreeMove(Vector3 vec,Monster character)
        : base(character)
    {
        Vecmove = vec;
    }

    public override void Init()
    {
        theCharacter.PlayAnimtion(CharacterStatus.Move);

        theCharacter.EnableMove(true);

    }

    public override void Update()
    {
        // Comparing the squared distance with 1 is the same as testing a distance under 1 unit,
        // without a square root.
        if ((Vecmove - theCharacter.transform.position).sqrMagnitude < 1)
        {            
            Finished = true;
            theCharacter.EnableMove(false);
            return;
        }
        if (!GameManager.Instance.CurrentPlayer.IsDead())
        {
            Finished = true;
            theCharacter.EnableMove(false);
            return;
        }

        theCharacter.MoveTo(Vecmove);
    }
    /// <summary>
    /// Movement is switched off here as well, because the command may be replaced before either
    /// stop condition is met.
    /// </summary>
    public override void Destroy()
    {
        theCharacter.EnableMove(false);
       
    }
}
