/*
 * Scene pickup that flickers and shows an off-screen indicator. It removes itself through
 * MonsterManager after 25 seconds or when the player touches it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneProp : MonoBehaviour 
{
	private const float Life = 25;
	private static List<string> allPropIndicatorName;

	public ScenePropType propType;
	static SceneProp()
	{
		allPropIndicatorName = new List<string>();
		allPropIndicatorName.Add("yuntiejinshi");
		// Entries 1 to 8 are weapon1 to weapon8, and the list is indexed by the propType integer
		// value.
		for (int i = 1; i < 9; ++ i)
		{
			allPropIndicatorName.Add("weapon" + i);
		}
	}
	void Start () 
	{
		gameObject.AddComponent<ObjectFlickerShow>().Set(Life, Life * 2.0f / 3.0f);
		gameObject.AddComponent<ScreenIndicator>().IndicatorUIName = allPropIndicatorName[(int)propType];
		StartCoroutine(process());
	}
	
	IEnumerator process()
	{
		yield return new WaitForSeconds(Life);
		MonsterManager.Instance.DestroySceneProp(this.gameObject);
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerManager.PlayerLayer)
		{
			if (propType == ScenePropType.Rune)
			{
				GameManager.Instance.Runes++;
			}
			else
			{
				// Each non-rune type maps to the equip type one below it, so value 3 uses
				// EquipType 2.
				GameManager.Instance.UseEquip((EquipType)(propType - 1));
				SoundManager.Instance.PlayUISoundIfEnabled(8);
			}
			MonsterManager.Instance.DestroySceneProp(this.gameObject);
		}
	}
}
