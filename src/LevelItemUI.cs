/*
 * Draws one level-select entry. On enable it sets the level's map sprite and name from
 * LevelManager config. Stars appear and the lock hides only when DataCenter has a high score of
 * zero or more for the level. A tap plays a sound and sends LevelIndex to the select-level screen.
 */
using UnityEngine;

public class LevelItemUI : MonoBehaviour 
{
	public int LevelIndex;
	public UILabel nameLabel;
	public UISprite map;
	public GameObject Lock;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
		UpdateUI(0);
	}
	
	/// <summary>
	/// i sets the star count: 0 shows one star, 1 shows two, and any other value shows three.
	/// OnEnable passes 0. A level without a score keeps its lock and gets a grey map instead of
	/// white.
	/// </summary>
	public void UpdateUI(int i)
	{
		map.spriteName = LevelManager.Instance.GetLevelConfig((LevelType)LevelIndex).mapName;
		map.color = new Color(1,1,1);
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		if(DataCenter.Instance.GetHighScore(LevelIndex)>=0)
		{
			if(i==0)
				star1.SetActive(true);
			else if(i == 1){
				star1.SetActive(true);
				star2.SetActive(true);
			}else {
				star1.SetActive(true);
				star2.SetActive(true);
				star3.SetActive(true);
			}
			Lock.SetActive(false);
		}
		else
		{
			map.color = new Color(0.274509818f,0.274509818f,0.274509818f);
		}
		nameLabel.text = LevelManager.Instance.GetLevelConfig((LevelType)LevelIndex).levelName;
	}
	
	void OnSelectLevel()
	{
		SoundManager.Instance.PlayOpenUISound(true);
		UIManager.Instance.selectLevelUI.OnSelectLevel(LevelIndex);
	}
}
