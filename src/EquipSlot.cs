/*
 * Shows the name and icon of the equip the selected hero has in this slot. It refreshes whenever
 * the slot is enabled and forwards taps to the equip screen.
 */
using UnityEngine;

public class EquipSlot : MonoBehaviour
{

    public int SlotIndex;
    public UILabel Name;
    public UISprite sprite;
    public UISprite bg;

    void Start()
    {

    }

    void OnEnable()
    {
        UpdateUI();
    }

    public void OnSelect()
    {
        SoundManager.Instance.PlayOpenUISound(true);
        UIManager.Instance.equipUI.OnSelectSlot(this);
    }

    public void UpdateUI()
    {
        // Read fresh on every call, so the slot shows the current loadout whenever UpdateUI runs
        // again.
        EquipType equipType = DataCenter.Instance.GetUsedEquip(DataCenter.Instance.SelectedHero, SlotIndex);
        EquipConfig equipData = EquipManager.Instance.GetEquipConfig(equipType);
        Name.text = equipData.Name;
        sprite.spriteName = equipData.EquipSpriteName;
    }

}
