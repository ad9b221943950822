/*
 * Displays one reward item as an icon with an optional amount and opens an item-info window for it
 * when clicked. One of the Show overloads must run before a click, because the click handler reads
 * the item that Show stored.
 */
using UnityEngine;
using Modules.UI;

public class UI_Cell_Task_RewardItem : MonoBehaviour {
    [SerializeField]
    private UILabel m_Amount;
    [SerializeField]
    private UITextureEx m_Icon;
    UnityGMClient.RewardItemElem rewardItem;
    // Use this for initialization
    void Awake () {
        UIEventListener.Get(gameObject).onClick = OnClickitem;
    }

    public void Show(UnityGMClient.RewardItemElem data) {
        rewardItem = data;
        gameObject.SetActive(true);
        m_Amount.text = "x" + data.m_nCount;
        m_Icon.SetMainTexture("ItemIcon/", Config_t_item.Singleton.GetConfig(data.m_nItemID).f_IconName);
    }
    /// <summary>
    /// For a bare item id it builds its own record with count 1 and m_nMatune -1, then hides the
    /// amount label instead of showing "x1".
    /// </summary>
    public void Show(uint id)
    {
        rewardItem = new UnityGMClient.RewardItemElem();
        rewardItem.m_nItemID = id;
        rewardItem.m_nCount = 1;
        rewardItem.m_nMatune = -1;
        gameObject.SetActive(true);
        m_Amount.gameObject.SetActive(false);
        m_Icon.SetMainTexture("ItemIcon/", Config_t_item.Singleton.GetConfig(id).f_IconName);
    }

    void OnClickitem(GameObject go)
    {
        // Passes the stored item's id, count and m_nMatune to the info window.
        UI_ItemInfoWnd.Create(rewardItem.m_nItemID, rewardItem.m_nCount, rewardItem.m_nMatune);
    }
}
