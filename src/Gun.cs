/*
 * A weapon that, while firing is enabled, spawns a bullet from its template at FirePoint every
 * GetBulletSpan seconds, aimed along FireDirection's forward axis. BeginFire and EndFire toggle
 * the flag. Update runs a countdown and fires as soon as it reaches zero, so a ready gun shoots on
 * the first frame after BeginFire. FireDirection must be assigned before firing starts.
 */
using UnityEngine;

public class Gun : Weapon
{

    public Transform FirePoint;
    public Transform FireDirection
    {
        get;
        set;
    }

    public GameObject bulletTemplate;
    protected bool enableFire;
    float lastFireCountDownTime;

    void Start()
    {
        // A small positive start keeps the gun from firing on its very first frame.
        lastFireCountDownTime = 0.01f;
    }

    public override void BeginFire()
    {
        enableFire = true;
    }

    public override void EndFire()
    {
        enableFire = false;
    }

    void Update()
    {

        if (lastFireCountDownTime <= 0)
        {
            // Resetting to zero keeps the counter from drifting further negative while the gun is
            // idle. A shot loads the full span, so leftover frame time is not carried over to the
            // next shot.
            lastFireCountDownTime = 0;
            if (enableFire)
            {
                Fire();
                lastFireCountDownTime = GetBulletSpan();
            }
        }
        lastFireCountDownTime -= Time.deltaTime;
    }
    

    protected virtual void Fire()
    {
        if (SoundManager.Instance.FireSound != 0)
            SoundManager.Instance.PlayUISoundIfEnabled((int)(MusicAudioType.Fire1 + SoundManager.Instance.FireSound));
        GameObject locBullet = Instantiate(bulletTemplate) as GameObject;
        locBullet.transform.position = FirePoint.transform.position;
        locBullet.GetComponent<Bullet>().StartFly(FireDirection.forward, this);
    }
}
