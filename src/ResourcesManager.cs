/*
 * Holds prefab references assigned in the Inspector and has factory methods that instantiate them
 * as props, effects and the greedy pig. Instance is set in Start, so other code can use it only
 * after that.
 */
using UnityEngine;

/// <summary>
/// 角色资源管理.
/// </summary>
public class ResourcesManager : MonoBehaviour
{

	public static  ResourcesManager Instance;
	public GameObject[] AllPlayers;
	public GameObject[] AllMonsters;
	public GameObject[] AllWeapons;
	public GameObject[] AllPets;
	public GameObject[] AllEquips;

	public GameObject[] AllEquipSceneProps;
	public GameObject FakerGO;
	public GameObject SmallMine;
	public GameObject BigMine;
	public GameObject SpiderWeb;
	public GameObject GreedPig;
	public GameObject shadowGo;
	public GameObject RuneGO;
	public GameObject SkillCastEffect;
	public GameObject PropUse;
	public GameObject gold;
	public GameObject HitEffect;
	public GameObject petShadowGo;
	public GameObject GoldPickupEffect;
	public GameObject[] AllDeathEffects;
	void Start () {
		Instance = this;
	}
	
	public void CreateFaker()
	{
		Instantiate(FakerGO);
	}
	
	public void CreateSpiderWeb()
	{
		Instantiate(SpiderWeb);
	}
	
	public void CreateSmallMine()
	{
		Instantiate(SmallMine);
	}
	
	public void CreateBigMine()
	{
		Instantiate(BigMine);
	}
	public void CreateGreedPig()
	{
		GameObject obj = Instantiate(GreedPig) as GameObject;
		// Registers the pig's component with GameManager so it can be reached after spawning.
		GameManager.Instance.GreedPigobj = obj.GetComponent<GreedPig>();
	}

	/// <summary>
	/// 创建点击道具特效
	/// </summary>
	public void CreatePropUse()
	{
		GameObject obj = Instantiate(PropUse) as GameObject;
		// The duration is set before SetActive so the Timer already has it when the object
		// activates.
		obj.GetComponent<Timer>().duration = 0.5f;
		obj.SetActive(true);
	}
	public GameObject CreateShadow()
	{
		return Instantiate(shadowGo) as GameObject;
	}
	/// <summary>
	/// 生成人物移动金币数
	/// </summary>
	public void CreateGoldPickupEffect()
	{
		GameObject goldPickup = Instantiate(GoldPickupEffect) as GameObject;
		// With no parent, localPosition equals world position, which places the effect at the
		// player.
		goldPickup.transform.localPosition = GameManager.Instance.CurrentPlayer.transform.position;
	}

	public void CreateSkillCastEffect(float time)
	{
		GameObject obj = Instantiate(SkillCastEffect) as GameObject;
		obj.GetComponent<Timer>().duration = time;
		obj.SetActive(true);
	}

	public GameObject CreateDeathEffect(MonsterType monstertype)
	{
		// AllDeathEffects is indexed by the MonsterType integer value, so its order must follow
		// the enum.
		return Instantiate(AllDeathEffects[(int)monstertype]) as GameObject;
	}
}
