/*
 * Chooses a pet's next move. While the player lives it follows the object that
 * Utility.GetNearestMonster returns; otherwise, or when nothing is found, it gets a CommandPetMove
 * with no target.
 */
using UnityEngine;

public class AIPet : AIBase
{
    public static Character target;

    public AIPet(Monster character)
        : base(character)
    {
    }
    public override CommandBase GetNextCommand()
    {
        GameObject obj=Utility.GetNearestMonster(theCharacter);
       
        if(obj!=null)
        {

            // target is static, so it is shared by all pets and holds the character of the object
            // found most recently.
            target = Utility.GetTopCharacterObject(obj);

        if (!GameManager.Instance.CurrentPlayer.IsDead())
        {
            return new CommandPetMove(obj, theCharacter);
        }
        else
        {

            return new CommandPetMove(theCharacter);
        }

        }
        else
        {
            return new CommandPetMove(theCharacter);
        }       
    }
}
