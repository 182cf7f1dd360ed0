/*
 * Moves a pet toward a traced object, or finishes and sends it back to the player. With no trace,
 * or once the traced object is destroyed, the next update ends the command.
 */
using UnityEngine;

public class CommandPetMove : CommandBase
{
    GameObject traceMonster;
    public CommandPetMove(GameObject trace ,Monster character)
        : base(character)
    {
        traceMonster = trace;
    }

    public CommandPetMove(Monster character)
        : base(character)
    {
        traceMonster = null;
    }


    public override void Init()
    {
        theCharacter.PlayAnimtion(CharacterStatus.Move);
        theCharacter.EnableMove(true);
    }

    public override void Update()
    {
        if (traceMonster == null)
        {
            Finished = true;
            theCharacter.EnableMove(false);
            // The agent was just stopped, so this only sets the destination and a 2-unit stopping
            // distance for when movement resumes.
            theCharacter.MoveTo(GameManager.Instance.GetPlayerPosition(), 2);
        }
        else
        {
            // Re-targets every frame because the traced object moves.
            theCharacter.MoveTo(traceMonster.transform.position, 0);
        }
    }

    public override void Destroy()
    {
        theCharacter.EnableMove(false);
    }
}
