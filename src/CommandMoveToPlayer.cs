/*
 * Chases the living player, aiming at the player's current position every frame. It finishes once
 * within targetDistance or when the player dies.
 */
using UnityEngine;

public class CommandMoveToPlayer : CommandBase
{
    private float targetDistance;

    public CommandMoveToPlayer(float TargetDistance,Monster character)
        : base(character)
    {
        targetDistance = TargetDistance;
    }

    public override void Init()
    {
        theCharacter.PlayAnimtion(CharacterStatus.Move);

        theCharacter.EnableMove(true);

    }

    public override void Update()
    {
        // Compares squared lengths, so a targetDistance of 3 ends the chase once the squared
        // distance falls below 9.
        if ((GameManager.Instance.GetPlayerPosition() - theCharacter.transform.position).sqrMagnitude < targetDistance*targetDistance)
        {
            Finished = true;
            theCharacter.EnableMove(false);
            return;
        }
        if (GameManager.Instance.CurrentPlayer.IsDead())
        {
            Finished = true;
            theCharacter.EnableMove(false);
            return;
        }

        theCharacter.MoveTo(GameManager.Instance.GetPlayerPosition());
    }
    /// <summary>
    /// Stops movement even when AIManager replaces this command before it finishes on its own.
    /// </summary>
    public override void Destroy()
    {
        theCharacter.EnableMove(false);
    }
}
