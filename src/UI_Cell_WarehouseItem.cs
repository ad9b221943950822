/*
 * Shows one cell of the warehouse grid. Rows reuse cells: ShowUI binds an item and the owning
 * window, sets the amount, loads the icon, shows the "new" marker (child 4) if the item id is in
 * the window's newItemList, and sets the highlight (child 2) by comparing indexID with the
 * window's selectedItem. A click moves the highlight from the window's previous selectedCell to
 * this cell, records the item in the window and fills its name, description, gain path and preview
 * icon. HideUI deactivates the cell and releases its icon.
 */
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using Common;


public class UI_Cell_WarehouseItem : MonoBehaviour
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

    /// <summary>
    /// 选中图片
    /// </summary>
    [SerializeField]
    private GameObject m_Obj_Select;

    private UI_Courtyard_WarehouseWnd warehouse;

    private GameObject m_Obj;

    /// <summary>
    /// Looks up gameObject on first access and caches it.
    /// </summary>
    public GameObject cachedGameObject { get { if (m_Obj == null) { m_Obj = gameObject; } return m_Obj; } }

    /// <summary>
    /// 仓库物品数据
    /// </summary>
    private HomeHouseData item;

    /// <summary>
    /// icon资讯
    /// </summary>
    private ImageAssetItem iconAsset;

    private uint curCount = 0;

    private void Awake()
    {
        UIEventListener.Get(m_cell).onClick = OnItemClicked;
        // The listener is registered under an empty event name and removed under the same name in
        // OnDestroy.
        Common.Messenger.Messenger.AddListener("", OnUpdateItem);
    }

    /// <summary>
    /// item栏被选中
    /// </summary>
    /// <param name="go"></param>
    void OnItemClicked(GameObject go)
    {
        // 如果之前有选中其他item, 先取消其他item選取
        if (warehouse.selectedCell != null)
        {
            // selectedCell holds the clicked m_cell object, and its child 2 is the highlight;
            // ShowUI toggles the same index on this component's own transform, so both must point
            // at the same object.
            warehouse.selectedCell.transform.GetChild(2).gameObject.SetActive(false);
        }
        // 进行本item栏选中
        go.transform.GetChild(2).gameObject.SetActive(true);
        // 纪录当前选择item
        warehouse.selectedItem = item;

        warehouse.selectedCell = go;
        // 呼叫wnd预览此物品
        Item_t_item itemConfig = Config_t_item.Singleton.GetConfig(item.itemID);
        // Both config tables are looked up by the same itemID.
        Item_t_home_warehouse itemWarehouseConfig = Config_t_home_warehouse.Singleton.GetConfig(item.itemID);
        warehouse.m_itemName.text = itemConfig.f_Name;
        warehouse.m_itemDesc.text = itemConfig.f_Description;
        warehouse.m_itemGainPath.text = itemWarehouseConfig.f_GainPath;
        // Uses the window's own LoadIcon to fill its preview texture.
        warehouse.LoadIcon(item, warehouse.m_icon_perview);
        Debug.Log("item indexID:" + item.indexID);
    }

    /// <summary>
    /// 显示物品资讯
    /// </summary>
    /// <param name="item">仓库资料</param>
    /// <param name="warehouseWnd">wnd</param>
    public void ShowUI(HomeHouseData item,UI_Courtyard_WarehouseWnd warehouseWnd)
    {
        // The marker is reset first so that a reused cell does not keep the previous item's "new"
        // marker.
        transform.GetChild(4).gameObject.SetActive(false);
        this.item = item;
        warehouse = warehouseWnd;
        amount.text = item.count.ToString();
        LoadIcon(item, m_item_icon);
        if(warehouseWnd.newItemList != null && warehouseWnd.newItemList.Contains(item.itemID))
        {
            // 显示new item 图标
            transform.GetChild(4).gameObject.SetActive(true);
        }
        
        // With no selection in the window, the highlight is left as it was.
        if (warehouse.selectedItem != null)
        {
            if (warehouse.selectedItem.indexID == item.indexID)
            {
                transform.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(2).gameObject.SetActive(false);
            }
        }
        //显示item底板
        gameObject.SetActive(true);
    }

    public void HideUI()
    {
        gameObject.SetActive(false);
        // ClearIcon also hides the "new" marker.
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
        string iconName = Config_t_item.Singleton.GetConfig(item.itemID).f_IconName;
        // Destroys the previous iconAsset before loading the next one, so its load, if still
        // under way, sets no texture. ClearIcon runs only on hide or destroy.
        if (iconAsset != null)
        {
            iconAsset.Destroy();
        }
        // Icons load from the "ItemIcon/" folder by the config's icon name.
        iconAsset = new ImageAssetItem("ItemIcon/", iconName, true, false);
        iconAsset.Load(()=> 
        {
            texture.mainTexture = iconAsset.TexObject;
        });
    }

    void ClearIcon()
    {
        transform.GetChild(4).gameObject.SetActive(false);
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
