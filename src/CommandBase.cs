/*
 * Base for monster commands: AIManager calls Init once, then Update each frame until Finished is
 * set, then Destroy.
 */
using UnityEngine;

public class  CommandBase
{
    protected Monster theCharacter;
    public CommandBase(Monster character)
    {
        Finished = false;
        theCharacter = character;
    }

    public bool Finished { get; set; }


    public virtual void Init()
    {

    }

    public virtual void Destroy()
    {
    }
    public virtual void Update()
    {
    }

    float time;

    public float CommandTime = -1;

    /// <summary>
    /// With the default CommandTime of -1 the first call finishes, because time starts at 0;
    /// otherwise it finishes once the accumulated time exceeds CommandTime.
    /// </summary>
    protected void UpdateFinish()
    {
        if (time > CommandTime)
        {
            Finished = true;
            return;
        }
        else
        {
            time += Time.deltaTime;
        }
    }
}
