/*
 * Selects the hero whose item sits under a fixed center point. Each frame, Update tests each
 * item's collider bounds against the center's x position and selects the first that spans it. The
 * selected item is enlarged and stored as the selected hero.
 */
using UnityEngine;

public class SelectPlayerUI : MonoBehaviour
{
    public UILabel currentPlayerDesc;
    public PlayerItemUI[] allPlayerItems;
    public Transform centerPoint;
    int currentSelect = -1;
    void Start()
    {
    }
    void OnEnable()
    {
        // Cleared on enable so that the first item found afterwards is applied again, even if it
        // was the earlier choice.
        currentSelect = -1;
    }
    void OnSelectPlayer(int index)
    {
        if (currentSelect == index)
        {
            return;
        }
        currentPlayerDesc.text = "当前人物" + index;
        if (currentSelect >= 0)
        {
            allPlayerItems[currentSelect].transform.localScale = Vector3.one;
        }
        currentSelect = index;
        allPlayerItems[currentSelect].transform.localScale = Vector3.one * 1.3f;
        DataCenter.Instance.SelectedHero = (HeroType)currentSelect;
    }
    public void OK()
    {
      UIManager.Instance.ShowUI(UIType.SelectLevel);
    }
    void Update()
    {
        int playerCount = allPlayerItems.Length;

        float centerPointX = this.centerPoint.transform.position.x;
        for (int i = 0; i < playerCount; i++)
        {
            BoxCollider col = allPlayerItems[i].gameObject.GetComponent<BoxCollider>();
            Bounds bounds = col.bounds;
            if (bounds.min.x < centerPointX && bounds.max.x > centerPointX)
            {
                // PlayerIndex serves as both the array index and the HeroType, so it must equal
                // the item's position in allPlayerItems.
                OnSelectPlayer(allPlayerItems[i].PlayerIndex);
                break;
            }
        }
    }
}
