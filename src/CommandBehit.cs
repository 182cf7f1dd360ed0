/// <summary>
/// Plays the hit-reaction clip and finishes once the Animator reports the clip nearly done. When it
/// is torn down, the monster returns to its move animation.
/// </summary>
public class CommandBehit:CommandBase
{
    bool haveSkipFirstFrame;
    public CommandBehit(Monster cha):base(cha)
    {

    }

    public override void Init()
    {
        theCharacter.PlayAnimtion(CharacterStatus.Behit);
    }

    public override void Update()
    {
        // The Animator state read on the frame Play is called can still be the previous clip, so
        // the first update is skipped before normalizedTime is checked.
        if (!haveSkipFirstFrame)
        {
            haveSkipFirstFrame = true;
            return;
        }

        if (theCharacter.TheAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
        {
            Finished = true;
        }
    }

    public override void Destroy()
    {
        theCharacter.PlayAnimtion(CharacterStatus.Move);
    }
}
