/*
 * The base class for hero skills. Subclasses override the release, end and trigger hooks and call
 * CostMagic before spawning anything. CanFire defaults to true.
 */
using UnityEngine;

public class SkillBase : MonoBehaviour
{
    public int[] Damage;

    public virtual void ReleaseSkill()
    {
    }

    public virtual void EndSkill()
    {
    }

    public virtual void OnTriggerEnterMonster(Monster monster)
    {
    }

    public virtual void OnTriggerStayMonster(Monster monster)
    {
    }

    public virtual bool CanFire()
    {
        return true;
    }

    protected bool CostMagic()
    {

        int cost = HeroManager.Instance.GetHeroConfig(GameManager.Instance.CurrentPlayer.PlayerID).SkillCost;
        // With too little magic, the tip is shown, the cooldown fill is emptied and nothing is
        // deducted. On success, the cost is subtracted and skillReady is cleared.
        if (GameManager.Instance.Magic < cost)
        {
           Main.Instance.ShowTips(1,"魔法值不够！",Color.red);
            UIManager.Instance.gameUI.skillCD.fillAmount = 0;
            return false;
        }
        GameManager.Instance.Magic -= cost;
        ResourcesManager.Instance.CreateSkillCastEffect(0.5f);
        UIManager.Instance.gameUI.skillReady = false;
        return true;
    }
}
