/*
 * The controllable hero. It moves with a CharacterController, holds one weapon at a time, and ties
 * firing state to the shoot animations and auto-aim. Damage is filtered by a protection flag, an
 * invincibility window and an avoid chance taken from hero skill levels. Each life lost starts a
 * timed protection with a colour flash. At zero life the player stops firing and skills, plays
 * death and opens the revive dialog. PlayAnimtion refuses every status except Death while life is
 * zero, which shapes the order of the death and revive steps.
 */
using UnityEngine;
using System.Collections;
public class Player : Character
{
    private const float SlowScale = 0.75f;
    public int PlayerID;

    public Transform WeaponPoint;
    public Transform LeftWeaponPoint;
    private float moveSpeed;
    private Weapon currentWeapon;
    private int life;
    private float lastLifeLossTime;
    private bool isProtected;
    private float protectStartTime;
    private float protectDuration;
    /// <summary>
    /// Shoot and move-shoot states picked from the current weapon's animation indices by
    /// UpdateCurrentCharacterStatusAnim.
    /// </summary>
    private CharacterStatus currentMoveShootAnim;
    private CharacterStatus currentShootAnim;
    public CharacterController charController { get; set; }
    public SkillBase heroSkill { get; set; }

    public Player()
    {
        isFire = false;
    }

    void Start()
    {
        moveSpeed = HeroManager.Instance.GetHeroConfig(PlayerID).moveSpeed;
        charController = gameObject.GetComponent<CharacterController>();
        heroSkill = gameObject.GetComponent<SkillBase>();
        CreateShadow();
    }

    public void Init()
    {
        Life = HeroManager.Instance.GetCurrentHeroLifeCount();
        PlayAnimtion(CharacterStatus.Idle);
    }

    public void Move(Vector3 direction)
    {
        // While firing with a target locked, facing is left to AutoAimManager. While firing
        // without a target, the player faces away from the move direction.
        if (AutoAimManager.Instance.CurrentAimedMonster == null || !isFire)
        {
            direction.y = 0;
            transform.rotation = Quaternion.LookRotation((isFire ? -1 : 1) * direction);
        }

        PlayAnimtion(isFire ? currentMoveShootAnim : CharacterStatus.Move);
        // StopAWhile can block the movement itself while the animation above still changes.
        if (CanMove())
        {
            // SimpleMove takes speed in units per second and applies gravity itself.
            charController.SimpleMove(direction * GetMoveSpeed());
        }
    }

    /// <summary>
    /// Gets the walk direction. Used for heroSkill
    /// </summary>
    /// <returns>The walk direction.</returns>
    public Vector3 GetWalkDirection()
    {
        return charController.velocity;
    }

    public void StopMove()
    {
        PlayAnimtion(isFire ? currentShootAnim : CharacterStatus.Idle);
    }

    public override float GetMoveSpeed()
    {
        // Example: base 5 × skill scale 1.2 = 6. Hero 6 with equipment gives 6.6, and a slowdown
        // makes that 4.95.
        float speed = moveSpeed * SkillManager.Instance.GetMoveSpeedScale();
        
        if (PlayerID == 6 && GameManager.Instance.IsPlayerOwnEquip())
        {
            speed *= 1.1f;
        }

        if (slowDown)
        {
            speed *= SlowScale;
        }

        return speed;
    }

    /// <summary>
    /// Changes the weapon of the player.
    /// </summary>
    /// <returns>the instance of the new weapon.</returns>
    /// <param name="weaponIndex">Weapon index.</param>
    public Weapon ChangeWeapon(int weaponIndex,bool isWeapon=true)
    {
        if (!isWeapon)
        {
            // For equipment, the index doubles as the fire sound id and selects from AllEquips,
            // not AllWeapons.
            SoundManager.Instance.FireSound = weaponIndex;
        }
        else
        {
            // Heroes 0 and 1 get sound 18, and every other hero gets 17.
            if ((int) DataCenter.Instance.SelectedHero/2 == 0)
            {
                SoundManager.Instance.FireSound = 18;
            }
            else
            {
                SoundManager.Instance.FireSound = 17;
            }
        }
        GameObject weaponObj = Instantiate(isWeapon?ResourcesManager.Instance.AllWeapons[weaponIndex]:ResourcesManager.Instance.AllEquips[weaponIndex]) as GameObject;
        Weapon weapon = weaponObj.GetComponent<Weapon>();

        if (currentWeapon != null)
        {
            // The old weapon object is destroyed so only one weapon is attached.
            Destroy(currentWeapon.gameObject);
        }
        currentWeapon = weapon;

        weapon.transform.parent = weapon.RightHand ? WeaponPoint : LeftWeaponPoint;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localRotation = Quaternion.identity;

        // Attack speed is in shots per second: a speed of 4 gives a 0.25 s interval.
        weapon.BulletInterval = 1.0f / (HeroManager.Instance.GetHeroAttackSpeed((HeroType)PlayerID));
        weapon.Damage = HeroManager.Instance.GetHeroDamage((HeroType)PlayerID);
        
        if (weapon is Gun)
        {
            (weapon as Gun).FireDirection = transform;
        }

        UpdateCurrentCharacterStatusAnim(weapon);

        // If the player was already firing, the new weapon starts at once so holding fire carries
        // over.
        if (isFire && heroSkill.CanFire() )
        {
            currentWeapon.BeginFire();
        }

        return weapon;
    }

    public bool isFire { get; set; }

    /// <summary>
    /// Begins the fire.
    /// </summary>
    public void BeginFire()
    {
        // A dead player can't start firing.
        if (CanControl() == false)
            return;
        if (heroSkill != null && !heroSkill.CanFire())
        {
            return;
        }

        if (currentWeapon != null)
        {
            currentWeapon.BeginFire();
            PlayAnimtion(currentShootAnim);
        }
        // Set even with no weapon attached, so auto-aim still treats the player as firing.
        isFire = true;
    }

    /// <summary>
    /// Ends the fire.
    /// </summary>
    public void EndFire()
    {
        if (heroSkill != null && !heroSkill.CanFire())
        {
            return;
        }

        if (currentWeapon != null)
        {
            currentWeapon.EndFire();
            PlayAnimtion(CharacterStatus.Idle);
        }
        isFire = false;
    }

    public int Life
    {
        get
        {
            return life;
        }
        set
        {
            // Values above the hero's life count are ignored. Lower values, including zero and
            // negatives, are stored and the hearts refresh.
            if (value <= HeroManager.Instance.GetCurrentHeroLifeCount())
            {
                life = value;

                UIManager.Instance.gameUI.UpdateHeart();
            }
        }
    }

    public bool IsDead()
    {
        return Life <= 0;
    }

    public override void Damage(int damage, Vector3 direction)
    {
        if (isProtected || life <= 0)
        {
            return;
        }
        float hitChance;
        // A life can only be lost once 3 + InvincibleTime level seconds have passed since the last
        // loss, or if none has been lost yet. Inside that window hitChance is 0, which shows as a
        // miss.
        if (Time.time - lastLifeLossTime >= 3 + DataCenter.Instance.GetData().HeroSkillsLevel[(int)DataCenter.Instance.SelectedHero][(int)SkillType.InvincibleTime] || lastLifeLossTime == 0)
        {
            // Each Avoid level removes 5%, so level 4 gives 0.8.
            hitChance = 1 - 0.05f * DataCenter.Instance.GetData().HeroSkillsLevel[(int)DataCenter.Instance.SelectedHero][(int)SkillType.Avoid];
        }
        else
        {
            hitChance = 0;
        }
        if (Utility.Probability(hitChance))
        {
            Life -= 1;
            StartProtect(3 + DataCenter.Instance.GetData().HeroSkillsLevel[(int)DataCenter.Instance.SelectedHero][(int)SkillType.InvincibleTime]);
            lastLifeLossTime = Time.time;
        }
        else
        {
            Main.Instance.ShowTips(1, "Miss", Color.yellow);
        }
        // The camera shakes on both hits and misses.
        GameCameraManager.Instance.Shake(0);

        if (Life <= 0)
        {
            OnPlayerDead();
            AnimColorplay(0);
        }
        else
        {
            // Even after a miss, a surviving player gets a 3-second protection and the hit
            // reaction.
            StartProtect(3);
            PlayAnimtion(CharacterStatus.Behit);
            PlayAnimWhenOverBehit();
        }
    }

    public void StartProtect(float time)
    {
        if(protectDuration!=0)
        {
            // Once the running protection has expired, a fresh timer of the requested length
            // replaces it.
            if (Time.time - protectStartTime >= protectDuration)
            {
                protectStartTime = Time.time;
                protectDuration = time;
                // Started and stopped by name so that restarting replaces the running timer
                // instead of adding a second one.
                StopCoroutine("_StartProtect");
                StartCoroutine("_StartProtect", time);
            }
            else
            {
                protectStartTime = Time.time;
                protectDuration = time + protectDuration - (Time.time - protectStartTime);
                StopCoroutine("_StartProtect");
                StartCoroutine("_StartProtect", time + protectDuration - (Time.time - protectStartTime));
            }

        }
        else
        {
            StopCoroutine("_StartProtect");
            StartCoroutine("_StartProtect", time);

        }
    }

    void PlayAnimWhenOverBehit()
    {
        StopCoroutine("_PlayAnimWhenOverBehit");
        StartCoroutine("_PlayAnimWhenOverBehit");
    }

    IEnumerator _PlayAnimWhenOverBehit()
    {
        // Waits one frame so the Animator reports the Behit state before its progress is read.
        yield return null;

        while (TheAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.99f)
        {
            yield return null;
        }

        // Returns to whichever pose matches the current firing state once the hit clip ends.
        if (isFire)
        {
            PlayAnimtion(currentShootAnim);
        }
        else
        {
            PlayAnimtion(CharacterStatus.Idle);
        }
    }

    IEnumerator _StartProtect(float time)
    {
        isProtected = true;
        AnimColorplay(time);
        yield return new WaitForSeconds(time);
        isProtected = false;
    }

    private void OnPlayerDead()
    {
        // The revive dialog below opens even if one of these shutdown steps throws.
        try
        {
            // Life is already 0 here, so the Idle that EndFire asks for is refused and only the
            // Death animation below plays.
            EndFire();
            if (heroSkill != null)
            {
                heroSkill.EndSkill();
            }
            AutoAimManager.Instance.OnPlayerDead();
            PlayAnimtion(CharacterStatus.Death);
            SoundManager.Instance.PauseBackgroundSound(36 + DataCenter.Instance.Selectedlevel);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
        UIManager.Instance.gameUI.ReviveDlg.SetActive(true);
    }

    public void Revive()
    {
        // Init restores Life first, so CanControl is true again before it plays Idle.
        Init();
        StartProtect(3);
    }

    /// <summary>
    /// Determines whether this instance can control.
    /// </summary>
    /// <returns>The can control.</returns>
    public bool CanControl()
    {
        return life > 0;
    }

    /// <summary>
    /// Plays the animtion.
    /// </summary>
    public override void PlayAnimtion(CharacterStatus status)
    {
        // Ignoring a repeat of the current status keeps per-frame calls from Move and StopMove
        // from restarting the clip.
        if (currentAnimStatus == status) return;
        // While dead, only Death is allowed, so no other call can replace that animation.
        if (!CanControl() && status != CharacterStatus.Death)
        {
            return;
        }
        currentAnimStatus = status;
        mAnimator.Play(AllAnimNames[(int)status], 0);
        mAnimator.SetLayerWeight(1, 0);
    }

    protected override void CreateShadow()
    {
        GameObject shadow = ResourcesManager.Instance.CreateShadow();
        shadow.transform.parent = transform;
        // Puts the shadow at the controller's feet. Center y 1 with height 2 gives 0. Dividing by
        // localScale.x undoes the parent's scale.
        shadow.transform.localPosition = new Vector3(0, (charController.center.y - charController.height * 0.5f) / transform.localScale.x, 0);
    }

    void UpdateCurrentCharacterStatusAnim(Weapon weapon)
    {
        // Builds the enum name from the weapon: AttackAnimIndex 1 gives Shoot1. Enum.Parse throws
        // if no such status exists.
        currentShootAnim = (CharacterStatus)System.Enum.Parse(typeof(CharacterStatus), "Shoot" + weapon.AttackAnimIndex);
        currentMoveShootAnim = (CharacterStatus)System.Enum.Parse(typeof(CharacterStatus), "MoveShoot" + weapon.MoveAttackAnimIndex);
    }

    public void PlayStandShootAnimation()
    {
        PlayAnimtion(currentShootAnim);
    }

    private float stopTime;
    private float stopFromTime;

    bool CanMove()
    {
        // Both fields start at 0, so movement is allowed until the first StopAWhile call.
        if (Time.time - stopFromTime > stopTime)
        {
            return true;
        }
        return false;
    }

    public void StopAWhile(float time)
    {
        stopFromTime = Time.time;
        stopTime = time;
    }

    /// <summary>
    /// slow down the player when feeling battery electric shock.
    /// </summary>
    bool slowDown = false;
    public bool SlowDown
    {
        get { return slowDown; }
        set
        {
            slowDown = value;
            float scale;
            if (slowDown)
            {
                scale = SlowScale;
            }
            else
            {
                scale = 1;
            }
            // Only the animation speed changes here. Movement speed reads the same field in
            // GetMoveSpeed.
            TheAnimator.speed = scale;
        }
    }

    float shootAnimSpeed = 1.0f;

    public void SetSlowDownTime(float time)
    {
        // Restarting the coroutine resets the timer, so a new call replaces the remaining slow
        // time with its own.
        StopCoroutine("ProcessSetSlowDownTime");
        StartCoroutine("ProcessSetSlowDownTime", time);
    }

    IEnumerator ProcessSetSlowDownTime(float time)
    {
        SlowDown = true;
        yield return new WaitForSeconds(time);
        SlowDown = false;
    }
}
