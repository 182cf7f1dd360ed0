/*
 * One entry in the equipment list: tapping it reports itself to the equipment screen, and showlock
 * marks it when the selected hero has it equipped.
 */
using UnityEngine;

public class EquipItem : MonoBehaviour
{
	public EquipType type;
	public UISprite bg;
	public UISprite Lock;

	void OnEnable ()
	{
		showlock ();
	}

	public void OnSelect ()
	{
		SoundManager.Instance.PlayOpenUISound (true);
		UIManager.Instance.equipUI.OnSelectEquip (this);
	}

	public void showlock ()
	{

		if (DataCenter.Instance.GetEquipLevel (type) != -1) {
			// The marker is shown and the loop stops at the first used slot holding this type;
			// each earlier non-matching slot hides it.
			for (int i = 0; i < DataCenter.Instance.GetData ().AllHeroUsedEquips [(int)DataCenter.Instance.SelectedHero].Length; i++) {
				if ((int)type == DataCenter.Instance.GetData ().AllHeroUsedEquips [(int)DataCenter.Instance.SelectedHero] [i]) {
					Lock.gameObject.SetActive (true);
					Lock.spriteName = "111";
					Lock.gameObject.transform.localPosition = new Vector3 (-50, 45, 0);
					Lock.height = 32;
					break;
				} else {
					Lock.gameObject.SetActive (false);
				}
			}
		}
	}
}
