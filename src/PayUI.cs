/*
 * Exposes one public handler per purchase button. Each handler logs its own name and calls
 * GameManager.DoBillToJave with a fixed code: 1 to 4 for the gift handlers and 7 to 11 for the
 * gold handlers. No state is kept.
 */
using UnityEngine;

public class PayUI : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	public void onBuyGold1000()
	{
		Debug.Log("btn click onBuyGold1000");
		GameManager.DoBillToJave(7);
	}

	public void onBuyGold10000()
	{
		Debug.Log("btn click onBuyGold10000");
		GameManager.DoBillToJave(8);
	}

	public void onBuyGold100000()
	{
		Debug.Log("btn click onBuyGold100000");
		GameManager.DoBillToJave(9);
	}

	public void onBuyGold8888()
	{
		Debug.Log("btn click onBuyGold8888");
		GameManager.DoBillToJave(10);
	}

	public void onBuyGold88888()
	{
		Debug.Log("btn click onBuyGold88888");
		GameManager.DoBillToJave(11);
	}

	public void onBuyGift1()
	{
		Debug.Log("btn click onBuyGift1");
		GameManager.DoBillToJave(1);
	}
	
	public void onBuyGift2()
	{
		Debug.Log("btn click onBuyGift2");
		GameManager.DoBillToJave(2);

	}
	
	public void onBuyGift3()
	{
		Debug.Log("btn click onBuyGift3");
		GameManager.DoBillToJave(3);
	}
	
	public void onBuyGift4()
	{
		Debug.Log("btn click onBuyGift4");
		GameManager.DoBillToJave(4);
	}
}
