/*
 * Chases the player until within the monster's SimpleMoveDistance while the player lives, and
 * walks to a random position once the player is dead.
 */
using UnityEngine;

public class AISimpleMove : AIBase
{
    public AISimpleMove(Monster character)
        : base(character)
    {
    }

    public override CommandBase  GetNextCommand()
    {

        if (!GameManager.Instance.CurrentPlayer.IsDead())
        {
            return new CommandMoveToPlayer(theCharacter.SimpleMoveDistance, theCharacter);
        }
        else
        {

            return new CommandFreeMove(RandomPositionGenerator.Instance.GetRandomPosition(), theCharacter);
        }
    }
}
