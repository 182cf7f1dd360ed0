using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;

public enum HeroType
{
    Hero1,
    Hero2,
    Hero3,
    Hero4,
    Hero5,
    Hero6,
    Hero7,
    Hero8,
    Hero9,
    Hero10,
    Hero11,
    Hero12,
    Hero13,
    Hero14,
    Hero15,
    Hero16,
    Hero17,
    Hero18,
    Hero19,
    Hero20,
    Hero21,
    Hero22,
}
public class HeroConfig
{
	public int ID;
	public List<string> name;
	public string HeroDesc;
	public string SpriteName;
	public List<int> MaxLife;
	public List<int> MaxSkillPoint;
	public List<int> attackPower;
	public List<float> attackSpeed;
	public float bulletSpeed;
	public string skillName;
	public int SkillCost;
	public float SkillCD;
    public float moveSpeed;
    public int UnlockKillNumber;
	public int UpKillNumber;
	public int Star;
	public List<string> UpdateString;
	public float[,] UpdateProb;
}
