/*
 * Spawns a copy of the current hero at a random spot near the player; the copy shoots the nearest
 * monster for a level-dependent lifetime. ReleaseSkill spends magic, moves the copy to the default
 * layer, gives it the hero's weapon with Damage[0] and bulletSpan, and sets the static
 * FakePosition and Enabled while the copy lives. EndSkill clears Enabled, stops the copy's firing
 * and destroys it.
 */
using UnityEngine;
using System.Collections;

public class Skill4 : SkillBase
{
    public float[] life;

    public float bulletSpan = 0.3333f;

    GameObject PlayerCopyGo;
    Player playerCopy;
    Monster currentFireMonster;
    /// <summary>
    /// Set once at release to the copy's spawn spot and not updated afterward.
    /// </summary>
    public static Vector3 FakePosition;

    public static bool Enabled = false;

    // Use this for initialization
    void Start()
    {
    }

    public override void ReleaseSkill()
    {
        if (PlayerCopyGo != null)
        {
            return;
        }

        if (!CostMagic())
        {
            return;
        }

        SoundManager.Instance.PlayUISoundIfEnabled(19);
        PlayerCopyGo = Instantiate(ResourcesManager.Instance.AllPlayers[GameManager.Instance.CurrentPlayer.PlayerID]) as GameObject;
        PlayerCopyGo.transform.position = RandomPositionGenerator.Instance.GetPlayerAroundRandomPosition();
        StartCoroutine("SkillProducre");
        Utility.SetGameObjectLayer(PlayerCopyGo, LayerManager.DefaultLayer);
        playerCopy = PlayerCopyGo.GetComponent<Player>();
        Weapon w = playerCopy.ChangeWeapon(GameManager.Instance.CurrentPlayer.PlayerID, true);
        w.Damage = Damage[0];
        w.BulletInterval = bulletSpan;
        playerCopy.Life = 1;
        playerCopy.BeginFire();

        FakePosition = PlayerCopyGo.transform.position;

        Enabled = true;
    }
    public override void EndSkill()
    {
        Enabled = false;
        // The null check lets EndSkill run before any cast without touching playerCopy.
        if (playerCopy != null)
        {
            playerCopy.EndFire();
        }
        Destroy(PlayerCopyGo);
        StopCoroutine("SkillProducre");
    }

    IEnumerator SkillProducre()
    {
        // The lifetime is read when the coroutine starts: a level above zero uses life[1] seconds,
        // otherwise life[0].
        int curHeroLevel = DataCenter.Instance.GetData().HerosLevel[GameManager.Instance.CurrentPlayer.PlayerID];
        float curLife;
        if (curHeroLevel > 0)
        {
            curLife = life[1];
        }
        else
        {
            curLife = life[0];
        }
        yield return new WaitForSeconds(curLife);
        EndSkill();
    }

    void Update()
    {
        if (PlayerCopyGo == null)
        {
            return;
        }
        if (currentFireMonster == null)
        {
            GameObject m = Utility.GetNearestMonster(PlayerCopyGo.transform.position);
            if (m != null)
            {
                currentFireMonster = m.GetComponent<Monster>();
            }
        }

        // Aiming ignores height, so the copy turns only around the vertical axis toward its
        // target.
        if (currentFireMonster != null)
        {
            Vector3 direction = currentFireMonster.transform.position - PlayerCopyGo.transform.position;
            direction.y = 0;
            PlayerCopyGo.transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}
