/*
 * A hero button in the skill screen. It shows the hero's sprite. Selecting it either makes the
 * hero current in SkillUI and highlights the button or, for a locked hero, shows a tip. UpdateUI
 * shows the hero's own skill point count.
 */
using UnityEngine;

public class heroItem : MonoBehaviour {
	
    public int PlayerIndex;

    public UISprite heroSprite;
    public UISprite starSprite;
    public UISprite bg;
    public UILabel skillPointLabel;

    void Start()
    {
        heroSprite.spriteName = HeroManager.Instance.GetHeroConfig(PlayerIndex).SpriteName;
    }
    public void OnSelectPlayer()
    {
        SoundManager.Instance.PlayOpenUISound(true);
        // A stored hero level of -1 marks the hero as locked.
        if (DataCenter.Instance.GetData().HerosLevel[PlayerIndex] != -1)
        {
            SkillUI.Instance.CurrentSelectHero = (HeroType)PlayerIndex;
            SkillUI.Instance.restart();
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            bg.spriteName = "3";
        }
        else
        {
            Main.Instance.ShowTips("该英雄暂未解锁！", "知道了", Color.yellow);
        }
    }

    public void UpdateUI()
    {
        skillPointLabel.gameObject.SetActive(true);
        skillPointLabel.text = HeroManager.Instance.GetHeroOwnSkillPoint((HeroType)PlayerIndex).ToString();
    }
}
