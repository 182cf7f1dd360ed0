/*
 * Shows one skill's name and the selected hero's level in that skill. The level is refreshed on
 * every enable, and clicks go to the skill screen's OnSelectSkill.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour
{
    public SkillType skillType;

    public UILabel skillLevelLabel;
    public UILabel skillName;
    void Start()
    {
        skillName.text = SkillManager.Instance.GetSkillConfig(skillType).SkillName;
    }
    void OnEnable()
    {
        UpdateUI();
    }
    public void OnItemSelect()
    {
        SoundManager.Instance.PlayOpenUISound(true);

        UIManager.Instance.skillUI.OnSelectSkill(this);
    }
    /// <summary>
    /// 更新每个技能的UI
    /// </summary>
    public void UpdateUI()
    {
        // The level table is indexed first by the hero selected in the skill screen, then by this
        // slot's skill type.
        int skillLevel = DataCenter.Instance.GetData().HeroSkillsLevel[(int)UIManager.Instance.skillUI.CurrentSelectHero][(int)skillType];

        skillLevelLabel.text = skillLevel.ToString();
    }
}
