/*
 * Runs the equipment shop. One item and one slot are highlighted at a time, and the info board for
 * the selected item is rebuilt after every selection, purchase, upgrade or equip. Buying and
 * upgrading take gold from DataCenter, or show a tip when there is too little. Equipping goes
 * through EquipManager's check first. Start needs at least one item and one slot assigned, because
 * it selects the first of each.
 */
using UnityEngine;

public class EquipUI : MonoBehaviour
{
	private const float moveSpeed = 150f;

	public EquipItem[] allEquipItems;
	public EquipSlot[] allEquipSlots;
	public UILabel equipName;
	public UILabel levelLabel;
	public UILabel maxLevelLabel;
	public UILabel equipDesc;
	public UILabel equipUpgradeDesc;
	public GameObject upgradeButton;
	public GameObject buyEquipButton;
	public GameObject equipButton;
	public GameObject equipList;

	private EquipItem currentSelectItem;
	private EquipSlot currentEquipSlot;

	void Start ()
	{
		allEquipSlots [0].OnSelect ();
		allEquipItems [0].OnSelect ();
		UpdateEquipMessageBoard (currentSelectItem.type);
	}

	public void OnSelectEquip (EquipItem item)
	{
		// The previous choice returns to normal size and sprite before the new one is enlarged 1.3
		// times.
		if (currentSelectItem != null) {
			currentSelectItem.transform.localScale = Vector3.one;
			currentSelectItem.bg.spriteName = "2";
		}
		currentSelectItem = item;
		currentSelectItem.transform.localScale = Vector3.one * 1.3f;
		currentSelectItem.bg.spriteName = "3";
		UpdateEquipMessageBoard (currentSelectItem.type);
	}

	public void OnSelectSlot (EquipSlot slot)
	{
		if (currentEquipSlot != null) {
			currentEquipSlot.transform.localScale = Vector3.one;
			currentEquipSlot.bg.spriteName = "2";
		}
		currentEquipSlot = slot;
		currentEquipSlot.transform.localScale = Vector3.one * 1.3f;
		currentEquipSlot.bg.spriteName = "3";
	}


	private void UpdateEquipMessageBoard (EquipType equip)
	{
		EquipConfig config = EquipManager.Instance.GetEquipConfig (equip);
		equipDesc.text = config.EquipDesc;
		equipName.text = config.Name;
		// -1 means not owned; owned levels are stored from 0, so a stored 0 shows as level 1.
		int currentLevel = DataCenter.Instance.GetData ().OwnEquipsLevel [(int)equip];
		if (currentLevel >= 0) {
			levelLabel.text = "当前等级：" + (currentLevel + 1).ToString ();
			maxLevelLabel.text = "最高等级：" + config.Levels.Length;
		} else {
			levelLabel.text = "未解锁";
			maxLevelLabel.text = "最高等级：未知";
		}

		buyEquipButton.SetActive (currentLevel == -1);
		bool canUpgrade = EquipManager.Instance.CanUpgrade (equip);
		upgradeButton.SetActive (canUpgrade);
		equipUpgradeDesc.text = string.Empty;
		if (canUpgrade) {
			equipUpgradeDesc.text = "升级需" + EquipManager.Instance.GetEquipUpgradePrice (equip) + "金币";
		} else if (currentLevel == -1) {
			equipUpgradeDesc.text = "开启需" + config.Price + "金币";
		}
		bool canEquip;
		// The item can be equipped only when it is owned and not already in either of the selected
		// hero's two slots.
		if (currentLevel >= 0 && DataCenter.Instance.GetUsedEquip (DataCenter.Instance.SelectedHero, 0) != equip && DataCenter.Instance.GetUsedEquip (DataCenter.Instance.SelectedHero, 1) != equip) {
			canEquip = true;
		} else {
			canEquip = false;
		}
		equipButton.SetActive (canEquip);
	}

	void OnEnable ()
	{
		UIManager.Instance.commonUI.gameObject.SetActive (true);
	}

	void OnDisable ()
	{
	}

	public void BuyEquip ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		int price = EquipManager.Instance.GetEquipConfig (currentSelectItem.type).Price;
		if (price <= DataCenter.Instance.Gold) {
			DataCenter.Instance.Gold -= price;
			DataCenter.Instance.BuyEquip (currentSelectItem.type);
			UpdateEquipMessageBoard (currentSelectItem.type);
			// Refreshes the list entry so its marker matches the new ownership.
			currentSelectItem.showlock ();

		} else {
			Main.Instance.ShowTips ("金钱不足！", "知道了", Color.yellow);
		}
	}

	public void UpgradeEquip ()
	{
		// Upgrade prices are indexed by the next level: at stored level 0 the price is
		// UpgradePrice[1].
		int upgradePrice = EquipManager.Instance.GetEquipConfig (currentSelectItem.type).UpgradePrice [1 + DataCenter.Instance.GetData ().OwnEquipsLevel [(int)currentSelectItem.type]];
		if (upgradePrice <= DataCenter.Instance.Gold) {
			DataCenter.Instance.Gold -= upgradePrice;
			DataCenter.Instance.UpgradeEquip (currentSelectItem.type);
			UpdateEquipMessageBoard (currentSelectItem.type);
		} else {
			Main.Instance.ShowTips ("金钱不足！", "知道了", Color.yellow);
		}
	}

	public void Equip ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		// Nothing happens when EquipManager rejects this item for the chosen slot.
		if (EquipManager.Instance.CanEquip (currentSelectItem.type, currentEquipSlot.SlotIndex)) {
			DataCenter.Instance.UseEquip (DataCenter.Instance.SelectedHero, currentSelectItem.type, currentEquipSlot.SlotIndex);
			currentEquipSlot.UpdateUI ();
			foreach (EquipItem item in allEquipItems) {
				item.showlock ();
			}
			UpdateEquipMessageBoard (currentSelectItem.type);
		}
	}
}
