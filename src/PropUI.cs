/*
 * Runs the prop screen. OnSelectItem highlights one PropItem, UseProp and UnuseProp record the
 * chosen type in DataCenter, and Purchase trades gold for one more of the selected prop. Every
 * action ends in UpdateUI. UpdateUI needs currentProp to be set and redraws the price, name,
 * count, description, check marks and the Use/Unuse buttons.
 */
using UnityEngine;

public class PropUI : MonoBehaviour 
{

	public UILabel propDesc;
	public UILabel propPriceDesc;
	public UILabel PropDescName;
	public UILabel Propconunt;
	public PropItem[] AllPropItmes;
	public GameObject usePropButton;
	public GameObject unusePropButton;
	private PropItem currentProp;
	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable()
	{
		PropType used = DataCenter.Instance.GetUsedProp();
		// With no prop in use, the first item is selected. Otherwise the used type's value indexes
		// AllPropItmes, so the array order must match PropType.
		OnSelectItem(AllPropItmes[used == PropType.PropNone ? 0 : (int)used]);
		UpdateUI();
	}
	
	public void OnSelectItem(PropItem propItem)
	{
		propDesc.text = propItem.type.ToString();
		// currentProp is null on the first call. After that, the old item returns to scale 1 and
		// sprite "2" before the new one is enlarged, so only one item is highlighted.
		if(currentProp!=null)
		{
			currentProp.transform.localScale = Vector3.one;
			currentProp.bg.spriteName = "2";
		}
		currentProp = propItem;
		currentProp.transform.localScale = Vector3.one*1.3f;
		currentProp.bg.spriteName = "3";
		UpdateUI();
	}
	
	public void UseProp()
	{
		DataCenter.Instance.SetUsedProp(currentProp.type);
		UpdateUI();
	}
	
	public void UnuseProp()
	{
		DataCenter.Instance.SetUsedProp(PropType.PropNone);
		UpdateUI();
	}
	
	public void Purchase()
	{
		// Gold must cover the price and the carried count must be below MaxProp. If MaxProp were 5
		// with 5 carried, only the limit tip shows and no gold is taken. UpdateUI runs on every
		// outcome.
		if(DataCenter.Instance.Gold>=PropManager.Instance.GetPropPrice(currentProp.type))
		{
			if(DataCenter.Instance.GetPropNumber(currentProp.type) <PropManager.MaxProp)
			{
				DataCenter.Instance.AddProp(currentProp.type,1);
				DataCenter.Instance.Gold-=PropManager.Instance.GetPropPrice(currentProp.type);
				DataCenter.Instance.AddUnlockProp();
			}
			else
			{
				Main.Instance.ShowTips("已达到携带上限！", "知道了", Color.yellow);
			}
		}
		else
		{
			Main.Instance.ShowTips("金钱不足！", "知道了", Color.yellow);
		}
		UpdateUI();
	}

	private void UpdateUI()
	{
		propPriceDesc.text ="价格:"+ PropManager.Instance.GetPropPrice(currentProp.type).ToString();
		PropDescName.text = PropManager.Instance.GetPropConfig(currentProp.type).name;
		Propconunt.text = "携带数量：" + DataCenter.Instance.GetPropNumber(currentProp.type) + "/" + PropManager.MaxProp;
		propDesc.text = PropManager.Instance.GetPropConfig(currentProp.type).desc;
		PropType useType = DataCenter.Instance.GetUsedProp();
		// A check mark shows only on items whose type is the one in use; PropNone matches none of
		// them.
		for(int i=0;i<AllPropItmes.Length;i++)
		{
			AllPropItmes[i].ok.SetActive(AllPropItmes[i].type==DataCenter.Instance.GetUsedProp());
		}
		if(currentProp.type == useType)
		{
			usePropButton.SetActive(false);
			unusePropButton.SetActive(true);
		}
		else
		{
			usePropButton.SetActive(true);
			unusePropButton.SetActive(false);
		}
	}
}
