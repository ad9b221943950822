/*
 * Shows one cell in the sell-all window, where every stack starts selected. The window keeps
 * sellAllItemList, the total count to sell per itemID, and sellAllItemList_original, the stacks
 * the player has deselected. A click toggles the cell. Selecting adds this stack's count to the
 * total for its itemID, creating the entry if there is none, and takes the stack out of the
 * deselected list. Deselecting subtracts the count or removes the entry, and puts the stack back
 * in the deselected list. Each toggle flips the child 2 highlight and calls the window's
 * ShowRewardList. ShowUI rebuilds isSelected from the deselected list, so the state survives cell
 * reuse.
 */
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using Common;

public class UI_Cell_WarehouseSellAllItem : MonoBehaviour
{
    /// <summary>
    /// 单个cell
    /// </summary>
    [SerializeField]
    private GameObject m_cell;

    /// <summary>
    /// item icon
    /// </summary>
    [SerializeField]
    private UITextureEx m_item_icon;

    /// <summary>
    /// item数量
    /// </summary>
    [SerializeField]
    private UILabel amount;


    private UI_Courtyard_WarehouseSellAllWnd warehouse;

    private GameObject m_Obj;

    /// <summary>
    /// True means this stack's count is included in sellAllItemList; it must agree with the child 2
    /// highlight.
    /// </summary>
    private bool isSelected = true;

    /// <summary>
    /// 仓库物品数据
    /// </summary>
    private HomeHouseData item;

    /// <summary>
    /// icon资讯
    /// </summary>
    private ImageAssetItem iconAsset;
    private bool isShow = false;

    private void Awake()
    {
        UIEventListener.Get(m_cell).onClick = OnItemClicked;
    }

    /// <summary>
    /// item栏被选中
    /// </summary>
    /// <param name="go"></param>
    void OnItemClicked(GameObject go)
    {
        // 根据点击与否,选中与非选中状态
     

        if (!isSelected) //  没有
        {
            // 选中Item
            if (warehouse.sellAllItemList.Count == 0)
            {
                // A new total entry copies only count and itemID, not indexID, so totals are keyed
                // by item type alone.
                HomeHouseData houseData = new HomeHouseData();
                houseData.count = item.count;
                houseData.itemID = item.itemID;
                warehouse.sellAllItemList.Add(houseData);
            }
            else
            {
                // Stacks of the same item merge; for example a total of 5 plus a stack of 3 gives
                // 8.
                bool isExist = false;
                for (int i = 0; i < warehouse.sellAllItemList.Count; i++)
                {
                    if (item.itemID == warehouse.sellAllItemList[i].itemID)
                    {
                        warehouse.sellAllItemList[i].count += item.count;
                        isExist = true;
                    }

                }
                if (!isExist)
                {
                    HomeHouseData houseData = new HomeHouseData();
                    houseData.count = item.count;
                    houseData.itemID = item.itemID;
                    warehouse.sellAllItemList.Add(houseData);
                }
            }
            // Removes this stack's object through the list's Equals lookup, so it no longer counts
            // as deselected.
            warehouse.sellAllItemList_original.Remove(item);
 
            go.transform.GetChild(2).gameObject.SetActive(true);
            warehouse.ShowRewardList();
        }
        else
        {
            // 取消Item
            for (int i = 0; i < warehouse.sellAllItemList.Count; i++)
            {
                if (item.itemID == warehouse.sellAllItemList[i].itemID)
                {
                    // When the stack accounts for the whole total the entry is dropped; otherwise
                    // it is reduced, for example 8 minus 3 gives 5.
                    if (item.count == warehouse.sellAllItemList[i].count)
                    {
                        warehouse.sellAllItemList.RemoveAt(i);
                    }
                    else
                    {
                        warehouse.sellAllItemList[i].count = warehouse.sellAllItemList[i].count - item.count;
                    }
                }
            }

            warehouse.sellAllItemList_original.Add(item);

            go.transform.GetChild(2).gameObject.SetActive(false);
            warehouse.ShowRewardList();
        }

        Debug.Log("item indexID:" + item.indexID);
        // Flipped after either branch so the next click does the opposite action.
        isSelected = !isSelected;
    }

    /// <summary>
    /// 显示物品资讯
    /// </summary>
    /// <param name="item">仓库资料</param>
    /// <param name="warehouseWnd">wnd</param>
    public void ShowUI(HomeHouseData item, UI_Courtyard_WarehouseSellAllWnd warehouseWnd)
    {
        this.item = item;
        warehouse = warehouseWnd;
        amount.text =  item.count.ToString();
        LoadIcon(item, m_item_icon);
        // Highlighted by default; a stack found by indexID in the deselected list is
        // unhighlighted. isSelected is set here to match the highlight.
        transform.GetChild(2).gameObject.SetActive(true);
        isSelected = true;
        for (int i = 0; i < warehouse.sellAllItemList_original.Count; i++)
        {
            if (warehouse.sellAllItemList_original[i].indexID == item.indexID)
            {
                transform.GetChild(2).gameObject.SetActive(false);
                isSelected = false;
            }

        }
        //显示item底板
        gameObject.SetActive(true);
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
        ClearIcon();
    }

    /// <summary>
    /// 有仓库物品有异动
    /// </summary>
    void OnUpdateItem()
    {
    }

    void LoadIcon(HomeHouseData item, UITextureEx texture)
    {
        // Icons load from the "ItemIcon/" folder by the config's icon name.
        string iconName = Config_t_item.Singleton.GetConfig(item.itemID).f_IconName;
        // Destroys the previous iconAsset before loading the next one, so its load, if still
        // under way, sets no texture.
        if (iconAsset != null)
        {
            iconAsset.Destroy();
        }
        iconAsset = new ImageAssetItem("ItemIcon/", iconName, true, false);
        iconAsset.Load(()=> 
        {
            texture.mainTexture = iconAsset.TexObject;
        });
    }

    void ClearIcon()
    {
        if (iconAsset != null)
        {
            iconAsset.Destroy();
            iconAsset = null;
            m_item_icon.mainTexture = null;
        }
    }

    void OnDestroy()
    {
        Common.Messenger.Messenger.RemoveListener("", OnUpdateItem);
        ClearIcon();
    }

}
