/*
 * Runs one command at a time for a Monster. Each Update discards a finished command, asks the AI
 * for the next one, initialises it and then updates it. PushCommand lets other code replace the
 * running command at once.
 */
using UnityEngine;

public class  AIManager
{    
    Monster theCharacter;

    AIBase theAI;

    public CommandBase currentCommand { get; set; }

    public AIManager(Monster character, AIType aiType)
    {
        theCharacter = character;

        // Only AIMoveAttack and AIPet are built here; any other type leaves theAI unset.
        if (aiType == AIType.MonsterAI)
        {
            theAI = new AIMoveAttack(character);
        }
        else if (aiType == AIType.AIPet)
        {
            theAI = new AIPet(character);
        }
    }

    public void Update()
    {
        if (currentCommand != null && currentCommand.Finished)
        {
            currentCommand.Destroy();

            currentCommand = null;

        }

        if (currentCommand == null)
        {
            // A freshly chosen command is initialised and updated in the same frame.
            currentCommand = theAI.GetNextCommand();
            currentCommand.Init();
        }

        currentCommand.Update();
    }

    public void PushCommand(CommandBase newCommand)
    {
        // The replaced command is destroyed without waiting for it to finish, so an attack still
        // running gets broken off.
        if(currentCommand!=null)
        {
            currentCommand.Destroy();
        }

        currentCommand = newCommand;

        currentCommand.Init();
    
    }
}
