/*
 * Releases one skill when started, and finishes once the skill reports its end.
 */
using UnityEngine;

public class CommandAttack : CommandBase
{
    private MonsterSkillBase currentSkill;

    public CommandAttack(Monster monster, MonsterSkillBase currentSkill)
        : base(monster)
    {
        this.currentSkill = currentSkill;
    }

    public override void Init()
    {

        currentSkill.Release();

    }

    public override void Update()
    {
        if (currentSkill.IsSkillEnd())
        {
            Finished = true;
            return;
        }
    }

    /// <summary>
    /// Destroy also runs when the command is replaced early. A skill still running is then broken
    /// off, and either way the monster returns to its move animation.
    /// </summary>
    public override void Destroy()
    {

        theCharacter.PlayAnimtion(CharacterStatus.Move);

        if(!currentSkill.IsSkillEnd())
        {
            currentSkill.BreakSkill();
        }
    }
}
