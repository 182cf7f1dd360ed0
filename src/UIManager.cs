/*
 * Switches between the game's screens. Start registers the static Instance, fills AllUIs and shows
 * the start screen. ShowUI first sets the shared background, tabs, back button and commonUI for
 * the requested type, then deactivates every panel in AllUIs and activates the one at index
 * (int)type. The Enter methods are one-line entry points that call ShowUI on Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour 
{
	public static UIManager Instance;
    //程序最初设定的分辨率，后续可根据当前屏幕的分辨率，动态调整其他物件大小
	public Vector2 ReferenceResolution;
	public Camera UICamera;
	public MainUI mainUI;
	public GameUI gameUI;
	public SelectLevelUI selectLevelUI;
	public SkillUI skillUI;
	public EquipUI equipUI;
	public CommonUI commonUI;
	public PropUI propUI;
	public StartUI startUI;
	public PetUI petUI;
	public TaskUI taskUI;
	public SignUI signUI;
	public GameObject payUI;
	public GameObject tabs1;
	public GameObject tabs2;
	public GameObject tabs1Selected;
	public GameObject tabs2Selected;
	public GameObject backButton;
	public GameObject background1;
	public GameObject background2;
	public GameObject giftUI;//礼包界面
	//主界面显示的字体
	public Font newFont;
	//游戏界面BUtton，只放主界面上的，所以除了SettingUI
	List<GameObject> AllUIs = new List<GameObject>();
    
	void Start () 
	{
		Instance = this;
        // Each panel's position in this list must equal its UIType value, because ShowUI activates
        // AllUIs[(int)type]; with this order StartUI must be 6 and GiftUI 11. commonUI is not
        // added, so only the type branches toggle it.
        AllUIs.Add(mainUI.gameObject);
		AllUIs.Add(gameUI.gameObject);
        AllUIs.Add(selectLevelUI.gameObject);
        AllUIs.Add(skillUI.gameObject);
        AllUIs.Add(equipUI.gameObject);
        AllUIs.Add(propUI.gameObject);
        AllUIs.Add(startUI.gameObject);
        AllUIs.Add(petUI.gameObject);
        AllUIs.Add(taskUI.gameObject);
        AllUIs.Add(signUI.gameObject);
        AllUIs.Add(payUI.gameObject);
        AllUIs.Add(giftUI.gameObject);
        // Runs before ReferenceResolution is set and needs SoundManager.Instance to be assigned
        // already.
        ShowUI(UIType.StartUI);
        // Replaces any value serialized on the component.
        ReferenceResolution = new Vector2(1024, 614);
	}
	public void ShowUI(UIType type)
	{
		SoundManager.Instance.PlayOpenUISound(false);
        // Each branch sets only some shared objects, and anything it skips keeps whatever the
        // previous call left. For example, Game leaves the tabs as they were.
        if (type == UIType.StartUI)
        {
            background1.SetActive(false);
            background2.SetActive(true);
            backButton.SetActive(false);
            tabs1.SetActive(false);
            tabs2.SetActive(false);
            commonUI.gameObject.SetActive(false);
            startUI.resetEnterMainFlag();
        }
        else if (type == UIType.Main)
        {
            background1.SetActive(true);
            background2.SetActive(false);
            tabs1.SetActive(true);
            tabs2.SetActive(false);
            backButton.SetActive(false);
            commonUI.gameObject.SetActive(true);
            tabs1Selected.SetActive(false);
            tabs2Selected.SetActive(false);
        }
		else if (type == UIType.Game)
		{
            commonUI.gameObject.SetActive(false);
            background1.SetActive(false);
            backButton.SetActive(false);
		}
		else if (type == UIType.SelectLevel)
		{
			//选关界面的返回按钮需要显示出来
			backButton.SetActive(true);
			tabs1.SetActive(false);
			tabs2.SetActive(false);
        }
		else if (type == UIType.Skill)
		{
            tabs1.SetActive(true);
            tabs2.SetActive(false);
			backButton.SetActive(true);
			commonUI.gameObject.SetActive(true);//技能设置主界面显示金币和牡丹
			//技能设置的选中状态的图片调的远些
			tabs1Selected.transform.localPosition = new Vector3 (207, -32, 0);
            tabs1Selected.SetActive(true);
        }
		else if (type == UIType.SignUI)
		{
            tabs1.SetActive(false);
            tabs2.SetActive(false);
			backButton.SetActive(true);
			//签到界面的选中状态的图片调的远些
			tabs1Selected.transform.localPosition = new Vector3 (350, -32, 0);
            tabs1Selected.SetActive(true);

        }
        else if (type == UIType.TaskUI)
        {
            tabs1.SetActive(false);
            tabs2.SetActive(false);
            backButton.SetActive(true);
			//任务界面的选中状态的图片调的远些
			tabs1Selected.transform.localPosition = new Vector3 (350, -32, 0);
            tabs1Selected.SetActive(true);
        }
        else if (type == UIType.Prop)
		{
			tabs1.SetActive(false);
			tabs2.SetActive(true);
			backButton.SetActive(true);
			//道具界面的选中状态的图片调的远些
			tabs2Selected.transform.localPosition = new Vector3 (65, -32, 0);
			tabs2Selected.SetActive(true);
		}
		else if (type == UIType.Equip)
		{
            tabs1.SetActive(false);
            tabs2.SetActive(true);
			backButton.SetActive(true);
			//装备界面的选中状态的图片调的远些
			tabs2Selected.transform.localPosition = new Vector3 (207, -32, 0);
            tabs2Selected.SetActive(true);
        }
		else if (type == UIType.PetUI)
		{
            tabs1.SetActive(false);
            tabs2.SetActive(true);
			backButton.SetActive(true);
			//宠物养成界面的选中状态的图片调的远些
			tabs2Selected.transform.localPosition = new Vector3 (350, -32, 0);
            tabs2Selected.SetActive(true);
        }
		else if (type == UIType.PayUI)
		{
            tabs1.SetActive(false);
            tabs2.SetActive(false);
            commonUI.gameObject.SetActive(true);
			backButton.SetActive(true);
        }
		else if (type == UIType.GiftUI)
		{
            
            tabs1.SetActive(false);
            giftUI.SetActive(true);
			backButton.SetActive(false);
            commonUI.gameObject.SetActive(false);
        }
        // Hiding every panel before activating one leaves exactly one panel from the list active,
        // whichever branch ran.
        foreach (var a in AllUIs)
        {
            a.SetActive(false);
        }
        // A UIType value at or beyond the 12 list entries throws here.
        AllUIs[(int)type].SetActive(true);
	}
	public float GetReferenceAspectRatio(){
		// With the value set in Start this is 1024 / 614, about 1.67.
		return ReferenceResolution.x/ReferenceResolution.y;
	}
	public void EnterMain()
	{
        Instance.mainUI.soundbool = false;
        Instance.ShowUI(UIType.Main);
    }
	public void EnterSkill()
	{
		Instance.ShowUI(UIType.Skill);
    }
	public void EnterTaskUI()
	{
		// Opens SignUI, not the TaskUI branch of ShowUI.
		Instance.ShowUI(UIType.SignUI);

	}
	public void EnterProp()
	{		

		Instance.ShowUI(UIType.Prop);
    }
	public void EnterEquip()
	{

        Instance.ShowUI(UIType.Equip);
    }
	public void EnterPetUI()
	{
        Instance.ShowUI(UIType.PetUI);
    }
	public void EnterPayUI()
	{
        Instance.ShowUI(UIType.PayUI);
    }
	public void EnterGiftUI()
	{

		Instance.ShowUI(UIType.GiftUI);
	}

}
