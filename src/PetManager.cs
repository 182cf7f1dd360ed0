/*
 * Loads the pet configuration from a JSON text asset in Start and answers lookups into it; calls
 * made before Start find no config. Pets are indexed by list position, and per-level data by level
 * number.
 */
using UnityEngine;
using Newtonsoft.Json;

public class PetManager : MonoBehaviour
{
	public static PetManager Instance;
	public TextAsset PetConfigText;
	
	void Start ()
	{
		Instance = this;
		petConfig = JsonConvert.DeserializeObject<Pets>(PetConfigText.text);
	}
	
	private Pets petConfig;

	public Pets GetConfig()
	{
		return petConfig;
	}
	
	public int GetPetCount()
	{
		return GetConfig().pets.Count;
	}
	
	/// <summary>
	/// The number of alive-time entries sets how many levels exist.
	/// </summary>
	public int GetPetMaxLevel()
	{
		return GetConfig().AliveTimes.Count;
	}
	
	public float GetAliveTimes(int level)
	{
		return GetConfig().AliveTimes[level];
	}
	
	public string GetPetName(int id)
	{
		return GetConfig().pets[id].Name;
	}

	public string GetPetExplain(int id)
	{
		return GetConfig().pets[id].Explain;
	}
	
	public int GetPetPrice(int id)
	{
		return GetConfig().pets[id].Price;
	}	

	/// <summary>
	/// 获取升级到下个等级需要的花费
	/// </summary>
	/// <returns>The upgrade cost.</returns>
	/// <param name="level">Level.</param>
	public int GetUpgradeCost(int level)
	{
		Pets config = GetConfig();
		// A level past the last cost entry returns -1. With three costs, levels 0 to 2 have a
		// price and level 3 yields -1.
		if (level >= config.UpgradeCost.Count)
		{
			return -1;
		}
		return GetConfig().UpgradeCost[level];
	}
	
	/// <summary>
	/// Reads AwardPropCount at the given level; a level out of range throws.
	/// </summary>
	public int GetAwardMinScore(int level)
	{
		return GetConfig().AwardPropCount[level];
	}

	//获取level等级的奖励物品数
	public int GetAwardItemCount(int level)
	{
		return GetConfig().AwardScoreLevel[level];
	}
}
