/*
 * Chooses a monster's next action. It attacks with the highest-priority skill that can be
 * released. Otherwise it chases the player while the player lives, or walks to a random spot once
 * the player is dead. The skills are the MonsterSkillBase components found on the monster's object
 * at construction.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIMoveAttack : AIBase
{
    /// <summary>
    /// Filled once by GetComponents in the constructor, so skill components added to the object
    /// later are not seen.
    /// </summary>
    private MonsterSkillBase[] MonsterSkills;


    /// <summary>
    /// Uses the same CanRelease test as GetSkillCanRelease, but only reports whether any skill
    /// passes.
    /// </summary>
    public bool HaveSkillCanRelease()
    {
        if (MonsterSkills == null)
        {
            return false;
        }
        
        for (int i = 0; i < MonsterSkills.Length; ++i)
        {
            if (MonsterSkills[i].CanRelease())
            {
                return true;
            }
        }
        return false;
    }

    public MonsterSkillBase GetSkillCanRelease()
    {
        if (MonsterSkills == null)
        {
            return null;
        }

        List<MonsterSkillBase> usefulSkills = new List<MonsterSkillBase>();

        for (int i = 0; i < MonsterSkills.Length; ++i)
        {
            if (MonsterSkills[i].CanRelease())
            {
                usefulSkills.Add(MonsterSkills[i]);
            }
        }

        if (usefulSkills.Count == 0)
        {
            return null;
        }

        // Strict greater-than keeps the first of equal priorities, so priorities 2, 5, 5 pick the
        // first 5. Starting at -1 means a skill with priority -1 or lower is never picked.
        int iMaxPriority = -1;
        MonsterSkillBase targetSkill = null;

        for (int i = 0; i < usefulSkills.Count; i++)
        {
            if (usefulSkills[i].GetPriority() > iMaxPriority)
            {
                targetSkill = usefulSkills[i];
                iMaxPriority = targetSkill.GetPriority();
            }
        }

        return targetSkill;
    }

    public AIMoveAttack(Monster character)
        : base(character)
    {
        MonsterSkills = character.gameObject.GetComponents<MonsterSkillBase>();
    }

    public override CommandBase  GetNextCommand()
    {
        MonsterSkillBase canReleaseSkill = GetSkillCanRelease();

        if (canReleaseSkill != null)
        {
            // if have skill to attack
            return new CommandAttack(theCharacter, canReleaseSkill);

        }
        else
        {
            if (!GameManager.Instance.CurrentPlayer.IsDead())
            {
                // This AI object is handed to the chase command along with the monster.
                return new CommandMoveToAttackPlayer(theCharacter,this);
            }
            else
            {
                return new  CommandFreeMove(RandomPositionGenerator.Instance.GetRandomPosition(), theCharacter);
            }
        }
    }
}
