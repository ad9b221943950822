/*
 * Shows the courtyard warehouse. Items can be browsed by category, one item can be previewed, and
 * the sell popups are opened from here. The item list comes from ClientItem.GetWarehouseItem. Each
 * category button replaces filteredList and then rebinds the wrap content, so row cells are filled
 * through OnInitializeItem_f. Each UI_Cell_WarehouseRow gets the list and this window, which
 * carries the shared selection state (selectedItem, selectedCell, iconAsset). After any category
 * change the first item of the list is previewed. The sell button passes the selected item to the
 * single-sell popup, and the sell-all button passes the whole list to the sell-all popup. When a
 * sale finishes, the "OnUpdateWarehouseItem" message resets the view to all items.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using Config;
using Modules.GCloud;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;
using System.Linq;


namespace Modules.UI
{
    public class UI_Courtyard_WarehouseWnd : UIWndBase
    {
        [SerializeField] private UI_CommonCurrency UI_CommonCurrency;
        [SerializeField] private GameObject m_btn_help;
        [SerializeField] private GameObject m_btn_all;
        [SerializeField] private GameObject m_btn_vegetable;
        [SerializeField] private GameObject m_btn_crop;
        [SerializeField] private GameObject m_btn_fruit;
        [SerializeField] private GameObject m_btn_seed;
        [SerializeField] private GameObject m_btn_fertilizer;
        [SerializeField] private GameObject m_btn_wood;
        [SerializeField] private GameObject m_btn_furniture;
        [SerializeField] private UITextureEx m_bg_main;
        [SerializeField] private UITextureEx m_bg_perview;
        [SerializeField] private UITextureEx m_bg_container;
        [SerializeField] private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField] private GameObject DropDownBtn;
        [SerializeField] private GameObject DropDownArrow;
        [SerializeField] private UILabel lbl_DropDown;
        [SerializeField] private UILabel lbl_Empty_hint;
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private UIScrollBar scrollBar;
        [SerializeField] private GameObject p_dropDownList;
        /// <summary>
        /// Tweeners on the drop-down list panel; Playtween plays them forward to open the list and
        /// in reverse to close it.
        /// </summary>
        private UITweener[] listTweeners;
        [SerializeField] private GameObject m_btn_sell;
        [SerializeField] private GameObject m_btn_sellAll;
        public UILabel m_itemName;
        public UILabel m_itemDesc;
        public UILabel m_itemGainPath;
        public UITextureEx m_icon_perview;
        /// <summary>
        /// Two separate fetches fill these lists in InitWndOnAwake, so allItemList and filteredList
        /// are separate list objects there.
        /// </summary>
        private List<HomeHouseData> allItemList = new List<HomeHouseData>();
        private List<HomeHouseData> filteredList = new List<HomeHouseData>();
        private List<UI_Cell_WarehouseRow> m_WarehouseRow = new List<UI_Cell_WarehouseRow>();
        private List<NGUIAssetItem> m_asset = new List<NGUIAssetItem>();
        /// <summary>
        /// Set only when ExData is present, so the last value carries over to later shows.
        /// </summary>
        private bool isRefresh;
        private bool isDropDownListOpen;

        public ImageAssetItem iconAsset { get; set; }
        public GameObject selectedCell { get; set; }
        public HomeHouseData selectedItem { get; set; }
        /// <summary>
        /// Filled by NewItemRefresh from ClientItem.HomeRefreshList when the window is shown with a
        /// refresh flag.
        /// </summary>
        public List<uint> newItemList { get; set; }


        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_warehouse;
        }
        
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            lbl_DropDown.text = Localization.Get("全部");
            // These two broadcasts are undone by the close handler, but only when the plant main
            // window is not also showing.
            Messenger<bool>.Broadcast("IsShowGodBlessUI", true);
            Messenger<bool>.Broadcast("ShowWorldChatShowState", false);

            listTweeners = p_dropDownList.GetComponents<UITweener>();
            allItemList = CSingleton<ClientItem>.Singleton.GetWarehouseItem();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem();
            
            Debug.Log("仓库物品种类总数：" + allItemList.Count);
            // The preview and the empty hint are set up before any category is chosen.
            ShowWarehouseItems(allItemList);

            m_bg_main.SetMainTexture("Courtyard", "warehouse_bg");
            m_bg_perview.SetMainTexture("Courtyard", "warehouse_perview_bg");
            m_bg_container.SetMainTexture("Courtyard", "warehouse_container_bg");

            UIEventListener.Get(this.UI_CommonCurrency.BtnClose).onClick = (GameObject o) =>
            {
                // The refresh list is emptied on close, so a later refresh show starts with no new
                // items.
                CSingleton<ClientItem>.Singleton.HomeRefreshList.Clear();
                UIManager.HideUIWnd(UIFlag.ui_courtyard_warehouse);
                Messenger.Broadcast("str_OnHideWarehouseRedPointExternal");
                if (!UIManager.IsUIShowing(UIFlag.ui_courtyard_plant_main))
                {
                    Messenger<bool>.Broadcast("ShowWorldChatShowState", true);
                    Messenger<bool>.Broadcast("IsShowGodBlessUI", false);
                }
            };

            UIEventListener.Get(m_btn_help).onClick = OnHelpClick;
            UIEventListener.Get(DropDownBtn).onClick = OnBtnDropDownClick;

            UIEventListener.Get(m_btn_all).onClick = OnBtnAllClick;
            UIEventListener.Get(m_btn_vegetable).onClick = OnBtnVegetableClick;
            UIEventListener.Get(m_btn_crop).onClick = OnBtnCropClick;
            UIEventListener.Get(m_btn_fruit).onClick = OnBtnFruitClick;
            UIEventListener.Get(m_btn_seed).onClick = OnBtnSeedClick;
            UIEventListener.Get(m_btn_fertilizer).onClick = OnBtnFertilizerClick;
            UIEventListener.Get(m_btn_wood).onClick = OnBtnWoodClick;
            UIEventListener.Get(m_btn_furniture).onClick = OnBtnFurnitureClick;
            UIEventListener.Get(m_btn_sell).onClick = OnBtnSellClick;
            UIEventListener.Get(m_btn_sellAll).onClick = OnBtnSellAllClick;
            // Safe-area components are attached to the left and right anchors. The right anchor
            // also names the currency background by path.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_12/Anchor_TL"), ESafeArea.Left, null);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_12/Anchor_TR"),ESafeArea.Right,new List<string>{"CurrencyRoot/Sprite_TopCurrencyBG"});
            SafeArea.AddComponent(transform.Find("Panel_10/Anchor_CL"), ESafeArea.Left, null);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null && wndData.ExData != null)
            {
                // ExData is expected to be a bool here. The single-sell and sell-all windows
                // instead get a HomeHouseData or a list.
                isRefresh = (bool)wndData.ExData;
            }

            if (isRefresh)
            {
                NewItemRefresh();
            }

            // The row prefab is loaded only once. Its handle is kept in m_asset so OnHideWnd can
            // release it. Cells are added to m_WarehouseRow inside the load callback, and
            // OnInitializeItem_f indexes that list by wrapIndex.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                var asset = new NGUIAssetItem(UIFlag.ui_courtyard, "ui_cell_courtyard_warehouseRow");
                m_asset.Add(asset);
                asset.Load(() =>
                                {
                                    GameObject go = asset.Prefab as GameObject;
                                    List<GameObject> list = m_WrapContentHelp.PrepareCell(go);
                                    for (int i = 0, imax = list.Count; i < imax; i++)
                                    {
                                        UI_Cell_WarehouseRow component = list[i].GetComponent<UI_Cell_WarehouseRow>();
                                        if (component)
                                        {
                                            m_WarehouseRow.Add(component);
                                        }
                                    }
                                });
            }

            // On show, the filtered handler and the filtered list count are used, so a filter
            // chosen earlier is kept.
            m_WrapContentHelp.onInitItem = OnInitializeItem_f;
            m_WrapContentHelp.SetItemRange(filteredList.Count);
            m_WrapContentHelp.ResetChildPositions();
        }

        private void Update()
        {
            // The scroll bar follows the panel's vertical position, divided by a length worked out
            // from the item count with integer division by 7. For example, 28 items give (4 + 1) ×
            // 125 − 428 = 197, and so does any count from 28 to 34.
            scrollBar.value = scrollView.transform.localPosition.y / (((filteredList.Count / 7) + 1) * 125 - 428);
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help,UIFlag.ui_help, UIFlag.none, false, HelpType.HomeWarehouse);
        }

        /// <summary>
        /// The arrow turns 180° each way, so its direction follows isDropDownListOpen.
        /// </summary>
        private void OnBtnDropDownClick(GameObject go)
        {
            if (!isDropDownListOpen)
            {
                Playtween(true);
                DropDownArrow.transform.Rotate(new Vector3(0, 0, 180));
                isDropDownListOpen = (!isDropDownListOpen);
            }
            else
            {
                Playtween(false);
                DropDownArrow.transform.Rotate(new Vector3(0, 0, -180));
                isDropDownListOpen = (!isDropDownListOpen);
            }
        }

        /// <summary>
        /// Each category handler works the same way: it clears the selection and preview, fetches
        /// the filtered list, rebinds the rows, previews the first item, then closes the drop-down
        /// and shows the category label.
        /// </summary>
        private void OnBtnAllClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem();
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("全部"));
        }

        private void OnBtnVegetableClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Vegetable);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("蔬菜"));
        }

        private void OnBtnCropClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Cereal);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("粮食"));
        }

        private void OnBtnFruitClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Fruit);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("水果"));
        }

        private void OnBtnSeedClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Seed);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("种子"));
        }

        private void OnBtnFertilizerClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Fertilizer);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("肥料"));
        }

        private void OnBtnWoodClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Wood);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("材料"));
        }

        private void OnBtnFurnitureClick(GameObject go)
        {
            Clear();
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem(ItemWarehouseFilter.Furniture);
            UpdateWrapcontent();
            ShowWarehouseItems(filteredList);
            RefreshDropDownListState(Localization.Get("闲置家具"));
        }

        private void OnBtnSellClick(GameObject go)
        {
            // A non-zero panel alpha is taken to mean the drop-down is visible. In that case it is
            // closed before the sell check, whatever the click's result.
            if (p_dropDownList.GetComponent<UIPanel>().alpha != 0)
            {
                Playtween(false);
                DropDownArrow.transform.Rotate(new Vector3(0, 0, -180));
                isDropDownListOpen = (!isDropDownListOpen);
            }

            // A selection is needed. Clear and OnHideWnd both reset it to null.
            if (selectedItem == null)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请选择出售的物品"));
                return;
            }

            // A non-zero sale switch blocks the sale. Only items whose switch is zero reach the
            // sell popup.
            if (Config_t_home_warehouse.Singleton.GetConfig(selectedItem.itemID).f_Sale_switch != 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该物品不能被出售"));
                return;
            }

            // selectedItem travels as ExData. The sell window's OnShowWnd casts it back to
            // HomeHouseData.
            UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_warehouse_sell, UIFlag.none, false,
                                 selectedItem, UIFlag.none);
        }

        private void OnBtnSellAllClick(GameObject go)
        {
            if (p_dropDownList.GetComponent<UIPanel>().alpha != 0)
            {
                Playtween(false);
                DropDownArrow.transform.Rotate(new Vector3(0, 0, -180));
                isDropDownListOpen = (!isDropDownListOpen);
            }

            // The list is fetched again so the check sees current stock. The popup still gets
            // every item, including ones with a non-zero sale switch; the message is shown only
            // when no item has a zero switch.
            allItemList = CSingleton<ClientItem>.Singleton.GetWarehouseItem();
            if (allItemList.Where(item => Config_t_home_warehouse.Singleton.GetConfig(item.itemID).f_Sale_switch == 0).ToList().Count == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("没有可出售的物品"));
                return;
            }
            
            UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_warehouse_sellAll, UIFlag.none, false,
                                 allItemList, UIFlag.none);
        }
        
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // Binds the row to allItemList; UpdateWrapcontent and OnShowWnd bind
            // OnInitializeItem_f instead.
            m_WarehouseRow[wrapIndex].InitData(minIndex, maxIndex, allItemList, this);
        }

        private void OnInitializeItem_f(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex selects the cell component. minIndex and maxIndex are passed on so the row
            // can choose its slice of filteredList.
            m_WarehouseRow[wrapIndex].InitData(minIndex, maxIndex, filteredList, this);
        }

        public void ShowEmptyHint(bool state)
        {
            lbl_Empty_hint.gameObject.SetActive(state);
        }
        
        private void NewItemRefresh()
        {
            newItemList = CSingleton<ClientItem>.Singleton.HomeRefreshList;
        }

        /// <summary>
        /// Rebinds the rows to filteredList, resets the panel and child positions, then redraws
        /// every row so no row shows the previous category.
        /// </summary>
        private void UpdateWrapcontent()
        {
            m_WrapContentHelp.onInitItem = OnInitializeItem_f;
            m_WrapContentHelp.SetItemRange(filteredList.Count);
            m_WrapContentHelp.ResetPanelAndClildPos();
            m_WrapContentHelp.UpdateAllItem();
        }

        /// <summary>
        /// Empties the preview labels and the icon and drops the selection. selectedCell keeps its
        /// reference, and only its third child is hidden.
        /// </summary>
        private void Clear()
        {
            m_itemName.text = "";
            m_itemDesc.text = "";
            m_itemGainPath.text = "";
            m_icon_perview.mainTexture = null;
            selectedItem = null;
            if (selectedCell != null)
            {
                selectedCell.transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        private void ResetScrollBar(List<HomeHouseData> list)
        {
            // Integer division by 7: 21 items give 3 and a bar size of 1/3, and 20 items give 2
            // and 1/2.
            scrollBar.barSize = 1f / (list.Count / 7);
            scrollBar.value = 0;
        }

        /// <summary>
        /// The flag is set false and the arrow is turned back by 180° without checking the current
        /// state. This matches a click on a category button inside the open list.
        /// </summary>
        private void RefreshDropDownListState(string str)
        {
            Playtween(false);
            isDropDownListOpen = false;
            DropDownArrow.transform.Rotate(new Vector3(0, 0, -180));
            lbl_DropDown.text = str;
        }

        /// <summary>
        /// The first item is previewed, or the empty hint is shown when the list has no items.
        /// </summary>
        private void ShowWarehouseItems(List<HomeHouseData> list)
        {
            ResetScrollBar(list);
            if (list.Count != 0)
            {
                ShowEmptyHint(false);
                LoadIcon(list[0], m_icon_perview);
                LoadItemInfo(list[0], this);
            }
            else
            {
                ShowEmptyHint(true);
            }
        }

        /// <summary>
        /// The previous preview asset is destroyed before a new one is made, so only one preview
        /// icon is alive at a time. The load callback always sets m_icon_perview.
        /// </summary>
        public void LoadIcon(HomeHouseData item, UITextureEx texture)
        {
            string frameName = Config_t_item.Singleton.GetConfig(item.itemID).f_IconName;
            
            if (iconAsset != null)
            {
                iconAsset.Destroy();
            }

            iconAsset = new Common.ImageAssetItem("ItemIcon/", frameName);
            iconAsset.Load(() => { m_icon_perview.mainTexture = iconAsset.TexObject; });
        }

        /// <summary>
        /// Fills the labels of the window passed in. The name and description come from the item
        /// config, and the gain path comes from the warehouse config.
        /// </summary>
        public void LoadItemInfo(HomeHouseData itemData, UI_Courtyard_WarehouseWnd wnd)
        {
            Item_t_item item = Config_t_item.Singleton.GetConfig(itemData.itemID);
            Item_t_home_warehouse data = Config_t_home_warehouse.Singleton.GetConfig(itemData.itemID);

            wnd.m_itemName.text = item.f_Name;
            wnd.m_itemDesc.text = item.f_Description;
            wnd.m_itemGainPath.text = data.f_GainPath;
        }
        
        /// <summary>
        /// Runs on "OnUpdateWarehouseItem" after a sale. It goes back to the full list under the
        /// "all" label and previews its first item. It does not move the drop-down tweens, the
        /// arrow or the scroll bar.
        /// </summary>
        void UpdateWarehouseItem()
        {
            Clear();
            lbl_DropDown.text = Localization.Get("全部");
            filteredList = CSingleton<ClientItem>.Singleton.GetWarehouseItem();
            UpdateWrapcontent();
            if (filteredList.Count != 0)
            {
                ShowEmptyHint(false);
                LoadIcon(filteredList[0], m_icon_perview);
                LoadItemInfo(filteredList[0], this);
            }
            else
            {
                ShowEmptyHint(true);
            }
        }

        private void Playtween(bool play)
        {
            if (play)
            {
                foreach (UITweener t in listTweeners)
                {
                    t.PlayForward();
                }
            }
            else
            {
                foreach (UITweener t in listTweeners)
                {
                    t.PlayReverse();
                }
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The listener is added and removed as a pair, so the reload runs only while it is
            // registered.
            Messenger.AddListener("OnUpdateWarehouseItem", UpdateWarehouseItem);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("OnUpdateWarehouseItem", UpdateWarehouseItem);
        }

        public override void OnHideWnd()
        {
            // Every loaded row-prefab asset and the preview icon are released on hide.
            base.OnHideWnd();

            if (m_asset != null)
            {
                for(int i = 0; i < m_asset.Count; i ++)
                {
                    m_asset[i].Destroy();
                }
                // m_asset is emptied here, since OnShowWnd adds to it when the prefab is not
                // yet initialised.
                m_asset.Clear();
            }
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                m_icon_perview.mainTexture = null;
            }
            // The selection is dropped, so the sell button asks for a choice again after the next
            // show.
            selectedItem = null;
        }
    }
}
