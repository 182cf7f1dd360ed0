/*
 * An enemy that walks on a NavMesh, driven by an AIManager whose commands (hit, death, move, stop)
 * call back into MoveTo, EnableMove and PlayAnimtion. It loses Life when damaged, queues a death
 * or hit command, and on death spawns effects and updates the kill count and data. It also hurts
 * the player on trigger contact.
 */
using UnityEngine;
using System.Collections;

public class Monster : Character
{
    public AIType aiType;
    public float BaseSpeed;
    public int Life = 10;
    public int KillNumber = 1;
    public bool CanBreak = true;
    public int OriginalLife { get; set; }

    protected NavMeshAgent mAgent;
    public AIManager AI;
    public MonsterType monstertype;

    public Monster()
    {
    }

    void Start()
    {
        AI = new AIManager(this, aiType);
        SetLayer(LayerManager.MonsterLayer);
        InitAgent();
        // Contact distance: the player's capsule radius plus this monster's capsule radius scaled
        // by x. For example, 0.5 + 0.4 × 2 = 1.3. This needs CurrentPlayer and a CapsuleCollider
        // to exist by Start.
        SimpleMoveDistance = GameManager.Instance.CurrentPlayer.charController.radius + (gameObject.GetComponent<CapsuleCollider>()).radius * transform.localScale.x;
        CreateShadow();
       
        // Taken after the inspector value is in place, so it records starting life before any
        // damage.
        OriginalLife = Life;
        gameObject.AddComponent<ScreenIndicator>().IndicatorUIName = "11";
    }

    protected void InitAgent()
    {
        mAgent = gameObject.GetComponent<NavMeshAgent>();
        // The agent starts halted. Commands call EnableMove(true) when they want it to walk.
        mAgent.Stop();
        mAgent.speed = GetMoveSpeed();
        mAgent.stoppingDistance = 0;
    }

    public NavMeshAgent GetNavAgent()
    {
        return mAgent;
    }

    public void SetSpeed(float newSpeed)
    {
        mAgent.speed = newSpeed;
    }

    void Update()
    {
        if (AI != null)
        {
            AI.Update();
        }
    }

    /// <summary>
    /// Receive the damage.
    /// </summary>
    /// <param name="damage">Damage.</param>
    /// <param name="direction">Hit direction.</param>
    public override void Damage(int damage, Vector3 direction)
    {
        // Once life reaches zero, further hits are ignored, so only one CommandDeath is queued.
        if (Life <= 0)
        {
            return;
        }

        Life -= damage;
        
        
        GameObject g = Instantiate(ResourcesManager.Instance.HitEffect) as GameObject;
        g.transform.position = transform.position;
       

        if (Life <= 0)
        {
            AI.PushCommand(new CommandDeath(this));
            
        }
        else if (CanBreak && !(AI.currentCommand is CommandAttack))
        {
            AI.PushCommand(new CommandBehit(this));
            
        }
    }

    protected IEnumerator HitBack(Vector3 hitDirection)
    {
        float time = 0;
        while (time < 0.1f)
        {
            yield return null;
            // Over about 0.1 s, the agent is pushed along hitDirection at 6 units per second times
            // its length, so it stays on the NavMesh.
            mAgent.Move(hitDirection * 6 * Time.deltaTime);
            time += Time.deltaTime;
        }
    }

    bool slowDown;
    public bool SlowDown
    {
        get
        {
            return slowDown;
        }
        set
        {
            slowDown = value;
            float scale;
            if (slowDown)
            {
                scale = 0.5f;
            }
            else
            {
                scale = 1;
            }
            // Halves both movement and animation speed. Setting it to false restores BaseSpeed.
            mAgent.speed = GetMoveSpeed() * scale;
            TheAnimator.speed = scale;
        }
    }

    public override float GetMoveSpeed()
    {
        return BaseSpeed;
    }
    public int killMultiplier { get; set; }
    public  virtual void OnDeath()
    {
        // Reset on every death, then set to 2 on a double kill. Subclasses read it after
        // base.OnDeath.
        killMultiplier = 1;
        GameObject p = ResourcesManager.Instance.CreateDeathEffect(monstertype);
        p.transform.localPosition = Utility.GetCombineRenderBound(gameObject).center;
        
        MonsterManager.Instance.OnMonsterDeath(this);
        // Each level of the selected hero's RP skill adds 10% double-kill chance, so level 3 gives
        // 0.3.
        float doubleKillChance = 0.1f * DataCenter.Instance.GetData().HeroSkillsLevel[(int)(DataCenter.Instance.SelectedHero)][(int)SkillType.RP];
        if (Utility.Probability(doubleKillChance))
        {
            killMultiplier = 2;
            Main.Instance.ShowTips("X2", transform.localPosition);
        }
        GameManager.Instance.KillNumber += KillNumber * killMultiplier;
        DataCenter.Instance.AddKillM();
        // Monsters that can't be interrupted by hits also drop the standard 10 coins.
        if (CanBreak == false)
        {
            MoneyMonster.ThrowGold(MoneyMonster.GetGoldNumber(), transform.position);
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerManager.PlayerLayer)
        {
            Character cha = Utility.GetTopCharacterObject(other.gameObject);
            if (cha is Player)
            {
                // The push direction points from the monster to the player. Repeat hits from
                // OnTriggerStay are held back by the player's own protection window.
                cha.Damage(1, cha.transform.position - transform.position);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        OnTriggerEnter(other);
    }

    public Vector3 GetToPlayerDirection()
    {
        Vector3 d = GameManager.Instance.GetPlayerPosition() - transform.position;
        d.y = 0;
        return d;
    }

    public void FaceToPlayer()
    {
        transform.rotation = Quaternion.LookRotation(GetToPlayerDirection());
    }

    /// <summary>
    /// Keeps whatever stopping distance was set before.
    /// </summary>
    public void MoveTo(Vector3 dest)
    {
        mAgent.SetDestination(dest);
    }

    public void MoveTo(Vector3 dest, int stopDistance)
    {
        mAgent.SetDestination(dest);
        mAgent.stoppingDistance = stopDistance;
    }

    public void EnableMove(bool enable)
    {
        if (enable)
        {
            mAgent.Resume();
        }
        else
        {
            mAgent.Stop();
        }
    }

    /// <summary>
    /// Set in Start from both capsule radii.
    /// </summary>
    public float SimpleMoveDistance { get; set; }

    protected override void CreateShadow()
    {
        Bounds bound = Utility.GetCombineRenderBound(gameObject);
        // The shadow's size is the average of the horizontal bound sizes. Dividing by localScale.x
        // undoes the parent's scale: bounds of 2 × 1.5 give 1.75 in world units, or 0.875 locally
        // at scale 2.
        float baseScale = (bound.size.x + bound.size.z) * 0.5f;

        GameObject shadow = ResourcesManager.Instance.CreateShadow();
        shadow.transform.parent = transform;
        // -baseOffset moves the shadow from the agent's pivot down to the NavMesh surface.
        shadow.transform.localPosition = new Vector3(0, -mAgent.baseOffset, 0);
        shadow.transform.localScale = Vector3.one * baseScale * 1 / transform.localScale.x;
    }
}
