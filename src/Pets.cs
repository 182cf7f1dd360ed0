/*
 * Shape of the pet JSON: per-level lists indexed by level, and one PetConfig per pet indexed by
 * position.
 */
using System.Collections.Generic;

public class Pets
{
	public List<float> AliveTimes;
	public List<int> UpgradeCost;

	public int[] AwardPropCount;
	public int[] AwardScoreLevel;
	public List<PetConfig> pets;
}

public class PetConfig
{
	public int ID;
	public string Name;
	public string IconName;
	public int Price;
	public string Explain;
	public int AttackPower;
	public float AttackSpeed;
}
