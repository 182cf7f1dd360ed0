/*
 * Monster spawned near the player that holds gold in storedGold and mirrors it in a UI label
 * through PigGoldNumber. While it is alive, GameManager's NotDoubleGold is false; destroying it
 * sets the flag back to true.
 */
using UnityEngine;

public class GreedPig : Monster
{
	public static GreedPig Instance;
	int storedGold = 0;
	void Start()
	{
		storedGold = 0;
		PigGoldNumber = storedGold;
		GameManager.Instance.NotDoubleGold = false;
		UIManager.Instance.gameUI.PropGoldobj.SetActive(true);
		SetLayer(LayerManager.MonsterLayer);


		transform.position = RandomPositionGenerator.Instance.GetPlayerAroundRandomPosition();
	}
	
	public override void Damage (int damage, Vector3 direction)
	{
		// Damage is ignored until the pig holds gold. On death, or when the player dies, it pays
		// out all stored gold and then destroys itself.
		if (storedGold != 0)
		{
			Life -= damage;
			AnimColor(Color.white * 0.5f, 0.3f);
			if (Life <= 0 || GameManager.Instance.CurrentPlayer.IsDead())
			{
				GameManager.Instance.NotDoubleGold = true;
				UIManager.Instance.gameUI.PropGoldobj.SetActive(false);
				GameManager.Instance.AddGold(storedGold);
				storedGold = 0;
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// This empty override replaces the base trigger handling with nothing.
	/// </summary>
	public override void OnTriggerEnter(Collider other)
	{
	}
	void OnDestroy()
	{
		GameManager.Instance.NotDoubleGold = true;
	}
	
	public int PigGoldNumber
	{
		set
		{
			storedGold = value;
			UIManager.Instance.gameUI.PropGold.text = storedGold.ToString() ;
		}
		get
		{
			return storedGold;
		}
	}
}
