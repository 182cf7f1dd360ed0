/// <summary>
/// Freezes a monster's agent for stopTime seconds. It then resumes movement and the move animation
/// in Destroy.
/// </summary>
public class CommandStopMonster:CommandBase
{
    float HoldTime;
    public CommandStopMonster(Monster cha, float stopTime) : base(cha)
    {
        HoldTime = stopTime;
    }

    public override void Init()
    {
        // When the command finishes is left to the base class's UpdateFinish, which this duration
        // drives.
        CommandTime = HoldTime;
        theCharacter.EnableMove(false);
    }

    public override void Update()
    {
        UpdateFinish();
    }

    public override void Destroy()
    {
        
        theCharacter.EnableMove(true);
        theCharacter.PlayAnimtion(CharacterStatus.Move);
    }
}
