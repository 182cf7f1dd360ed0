/*
 * Weapon subclass whose Start, BeginFire and EndFire all do nothing.
 */
using UnityEngine;

public class Blade : Weapon
{
    // Use this for initialization
    void Start()
    {
        
    }

    public override void BeginFire()
    {

    }

    public override void EndFire()
    {

    }
}
