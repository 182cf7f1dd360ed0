/// <summary>
/// Chases the player's current position with the NavMeshAgent each frame. It stops as soon as the
/// AI reports a skill ready, and stopping the agent is left to Destroy.
/// </summary>
public class CommandMoveToAttackPlayer : CommandBase
{
    private AIMoveAttack mAIMoveAttack;

    public CommandMoveToAttackPlayer(Monster character, AIMoveAttack ai) : base(character)
    {
        mAIMoveAttack = ai;
    }

    public override void Init()
    {
        theCharacter.PlayAnimtion(CharacterStatus.Move);
        theCharacter.EnableMove(true);
        // Stopping distance 0 lets the agent walk right up to the player. The later one-argument
        // MoveTo calls keep this value.
        theCharacter.MoveTo(GameManager.Instance.GetPlayerPosition(), 0);
    }

    public override void Update()
    {
        if (mAIMoveAttack.HaveSkillCanRelease())
        {
            Finished = true;
            return;
        }
        theCharacter.MoveTo(GameManager.Instance.GetPlayerPosition());
    }

    public override void Destroy()
    {
        theCharacter.EnableMove(false);
    }
}
