/*
 * Holds prop configs deserialized from JSON and applies the selected prop. UseProp reads the
 * selection from DataCenter, checks stock through CanUseProp, and triggers the matching effect
 * through ResourcesManager or GameManager. It then deducts one from the stock.
 */
using UnityEngine;
using Newtonsoft.Json;

public class PropConfig
{
	public int propID;
	public string propIcon;
	public int price;
	public int MaxTake;
	public string name;
	public string desc;
}

public class PropManager : MonoBehaviour
{
	public const int MaxProp = 999;
	public static PropManager Instance;
	public TextAsset PropConfigText;
	/// <summary>
	/// The array is indexed by the PropType integer value, so the JSON array order must follow the
	/// enum order.
	/// </summary>
	private PropConfig[] AllPropConfig;
	void Start ()
	{
		Instance = this;
		AllPropConfig = JsonConvert.DeserializeObject<PropConfig[]>(PropConfigText.text);
	}
	
	public PropConfig GetPropConfig(PropType prop)
	{
		return AllPropConfig[(int)prop];
	}

	public int GetPropPrice(PropType prop)
	{
		return AllPropConfig[(int)prop].price;
	}
	
	public int GetPropMaxTake(PropType prop)
	{
		return AllPropConfig[(int)prop].MaxTake;
	}

	public string GetPropIcon(PropType prop)
	{
		return AllPropConfig[(int)prop].propIcon;
	}

	public string GetPropName(PropType prop)
	{
		return AllPropConfig[(int)prop].name;
	}
	
	public int GetPropPricen(PropType prop)
	{
		return AllPropConfig[(int)prop].price;
	}
	/// <summary>
	/// 使用道具
	/// </summary>
	public void UseProp()
	{
		// A selected type that passes the check but matches no branch below still has one unit
		// deducted.
		PropType prop = DataCenter.Instance.GetUsedProp();
		if (CanUseProp())
		{
			//替身
			if (prop == PropType.Faker)
			{
				ResourcesManager.Instance.CreateFaker();
			}
			else if (prop == PropType.Life)
			{
				GameManager.Instance.CurrentPlayer.Life ++;
			}
			else if (prop == PropType.Magic)
			{
				// Refills magic to the maximum rather than adding a fixed amount.
				GameManager.Instance.Magic = GameManager.Instance.maxMagic;

			}
			else if (prop == PropType.DoubleGold)
			{
				ResourcesManager.Instance.CreateGreedPig();
			}
			else if (prop == PropType.SpiderWeb)
			{
				ResourcesManager.Instance.CreateSpiderWeb();
			}
			else if (prop == PropType.SmallMine)
			{
				ResourcesManager.Instance.CreateSmallMine();
			}
			else if (prop == PropType.BigMine)
			{
				ResourcesManager.Instance.CreateBigMine();
			}
			else if (prop == PropType.Runes)
			{
				GameManager.Instance.Runes ++;
			}
			// One unit is deducted after the effect, and only when CanUseProp passed.
			DataCenter.Instance.AddProp(prop, -1);
		}
		
	}

	public bool CanUseProp()
	{
		PropType prop = DataCenter.Instance.GetUsedProp();
		// PropNone is never usable, whatever the stock; any other type needs at least one held.
		if (prop != PropType.PropNone)
		{
			int number = DataCenter.Instance.GetPropNumber(prop);
			if (number > 0)
			{
				return  true;
			}
		}
		
		return false;
	}
}
