/*
 * Base decision maker for a Monster; subclasses override GetNextCommand, and AIManager calls Init
 * on what it returns.
 */
using UnityEngine;

public class AIBase
{
    protected Monster theCharacter;

    public AIBase(Monster character)
    {
        theCharacter = character; 
    }

    public virtual CommandBase GetNextCommand()
    {
        return null;
    }

}
