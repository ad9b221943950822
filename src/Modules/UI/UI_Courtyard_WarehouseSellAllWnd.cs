/*
 * Popup for selling warehouse items in one batch. OnShowWnd takes the passed list of warehouse
 * entries and keeps only those whose config has f_Sale_switch 0. It shows them in a wrap-content
 * grid of rows, merges counts per item id into sellAllItemList, and builds a merged reward
 * preview. The sell button sends one GameMsg_C2S_HomeSellItems, asking for confirmation first when
 * any item's grade is 3 or more. The server's reply, received as "OnShowRewardItem", opens the
 * reward window, tells the warehouse to refresh and closes this popup.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Common.Messenger;
using Common;

using UnityEngine;
using UnityGMClient;
using ClientData;

namespace Modules.UI
{
    public class UI_Courtyard_WarehouseSellAllWnd:UI_PopupWnd
    {
        [SerializeField]
        private GameObject m_btn_sellall;
        [SerializeField]
        private GameObject m_btn_close;
        [SerializeField]
        private GameObject m_btn_cancel;

        [SerializeField]
        private UITextureEx m_bg;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;

        [SerializeField]
        private GameObject m_reward_grid;
        [SerializeField]
        private GameObject rewardCell;

        /// <summary>
        /// Filtered entries as passed in; the same item id may appear more than once.
        /// </summary>
        List<HomeHouseData> ItemList = new List<HomeHouseData> { };    //仓库物品列表
        /// <summary>
        /// One entry per item id with summed counts, built from new objects so the source entries
        /// are not modified.
        /// </summary>
        public List<HomeHouseData> sellAllItemList = new List<HomeHouseData> { };  //批量出售物品列表
        public List<HomeHouseData> sellAllItemList_original = new List<HomeHouseData> { };  //重置用的原始数据
        /// <summary>
        /// Reward preview merged by reward item id.
        /// </summary>
        List<RewardItemElem> rewardPerviewList = new List<RewardItemElem> { };   //选择出售物品的奖励
        /// <summary>
        /// Holds the loaded row prefab asset.
        /// </summary>
        private List<NGUIAssetItem> m_asset = new List<NGUIAssetItem> { };  //缓存
        /// <summary>
        /// Row components in cell order; OnInitializeItem indexes them by wrapIndex.
        /// </summary>
        private List<UI_Cell_WarehouseSellAllRow> m_WarehouseRow = new List<UI_Cell_WarehouseSellAllRow> { };

        UI_Cell_Warehosue_SellIncome cell;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_warehouse_sellAll;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_bg.SetMainTexture("Courtyard", "warehouse_popup_bg");
            UIEventListener.Get(m_btn_sellall).onClick = OnClickSell;
            UIEventListener.Get(m_btn_close).onClick = OnClickCancel;
                
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null)
            {
                if (wndData.ExData != null)
                {
                    var itemList = wndData.ExData as List<HomeHouseData>;
                    // Keeps only entries whose warehouse config has f_Sale_switch 0; without
                    // ExData the previous ItemList is reused.
                    this.ItemList = itemList.Where(item => Config_t_home_warehouse.Singleton.GetConfig(item.itemID).f_Sale_switch == 0).ToList();
                }
            }

            //刷新wrapContent 
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                // The row prefab loads only until the helper reports it initialised; the cells it
                // creates are scanned and their row components collected.
                var warehouseRow = new NGUIAssetItem(UIFlag.ui_courtyard, "ui_cell_courtyard_sellall_warehouseRow");
                m_asset.Add(warehouseRow);
                warehouseRow.Load(() =>
                {
                    var itemPrefab = warehouseRow.Prefab as GameObject;

                    var cells = m_WrapContentHelp.PrepareCell(itemPrefab);

                    for (int i = 0, count = cells.Count; i < count; i++)
                    {
                        var row = cells[i].GetComponent<UI_Cell_WarehouseSellAllRow>();
                        if (row)
                        {
                            m_WarehouseRow.Add(row);
                        }
                    }
                });
            }

            // Callback, item range and positions are reset on every show so the grid matches the
            // newly filtered ItemList.
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_WrapContentHelp.SetItemRange(ItemList.Count);
            m_WrapContentHelp.ResetChildPositions();

            //----------从这里开始统计要卖掉物品的 奖励预览  ------------------


            //把所有出售物品统计
            sellAllItemList.Clear();
            // Merges counts by item id. For example, entries (A,2), (B,1), (A,3) yield (A,5) and
            // (B,1). The empty-list branch and the not-found branch both append a new entry.
            foreach (var item in ItemList)
            {
                HomeHouseData itemTempRecord = new HomeHouseData();
                itemTempRecord.itemID = item.itemID;
                itemTempRecord.count = item.count;


                //第一次，添加数据到出售列表
                if (sellAllItemList.Count == 0)
                { 
                    HomeHouseData itemTemp = new HomeHouseData();
                    itemTemp.count = item.count;
                    itemTemp.itemID = item.itemID;
                    sellAllItemList.Add(itemTemp);

                    continue;
                }
            
                //第二次，查找出售列表是否已经存在该物品
                bool isExist = false;
                for (int i = 0; i < sellAllItemList.Count; i++)
                {
                    if (item.itemID == sellAllItemList[i].itemID)
                    {
                        //该物品已经出售过1个以上，增加相应的数量
                        sellAllItemList[i].count += item.count;

                        isExist = true;
                        continue;
                    }
                }

                //不存在出售列表中的物品，添加数据到出售列表
                if (!isExist)
                {
                    HomeHouseData itemTemp = new HomeHouseData();
                    itemTemp.count = item.count;
                    itemTemp.itemID = item.itemID;
                    sellAllItemList.Add(itemTemp);
                    continue;
                }
            }

            ShowRewardList();
            //------------------------统计结束----------------------



        }


        //初始化子项
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // Each row receives its index range, the whole ItemList and this window, and fills its
            // own cells.
            m_WarehouseRow[wrapIndex].InitData(minIndex, maxIndex, ItemList, this);
        }
    


        /// <summary>
        /// Destroys every child of the UIGrid on go; Unity removes them at the end of the frame.
        /// </summary>
        public void ClearScrollView(GameObject go)
        {
            foreach (Transform children in go.GetComponent<UIGrid>().transform)
            {
                GameObject.Destroy(children.gameObject);
            }
        }


        //统计预览奖励
        public void ShowRewardList()
        {
            // Clears the old preview cells first so repeated calls don't stack them.
            ClearScrollView(m_reward_grid);

            rewardPerviewList.Clear();


            foreach (HomeHouseData item in sellAllItemList)
            {
                RewardItemElem itemInfo = Config_t_home_warehouse.Singleton.GetConfig(item.itemID).Sale_income;

                RewardItemElem rewardData = new RewardItemElem();

                rewardData.m_nItemID = itemInfo.m_nItemID;
                // Reward for an entry is its count times the per-unit income count. For example, 5
                // of A at (gold,10) plus 2 of B at (gold,4) merge into gold 58.
                rewardData.m_nCount = item.count * itemInfo.m_nCount;

                //程序第一次循环，给最终结果赋值初始值
                if (rewardPerviewList.Count == 0)
                {
                    rewardPerviewList.Add(rewardData);
                }
                else
                {
                    //除了第一次循环外，在最终结果中查找有没有相同元素
                    bool isExist = false;
                    for (int i = 0; i < rewardPerviewList.Count; i++)
                    {
                        if (rewardData.m_nItemID == rewardPerviewList[i].m_nItemID)
                        {
                            isExist = true;
                            rewardPerviewList[i].m_nCount += rewardData.m_nCount;
                        }
                    }

                    //如果没有就添加
                    if (!isExist)
                    {
                        rewardPerviewList.Add(rewardData);
                    }
                }

            }

            foreach (RewardItemElem reward in rewardPerviewList)
            {
                // One cell per merged reward, cloned from rewardCell under the grid.
                GameObject go = NGUITools.AddChild(m_reward_grid, rewardCell);
                go.SetActive(true);
               
                cell = go.GetComponent<UI_Cell_Warehosue_SellIncome>();
                cell.Show(reward);

            }

            // The grid's parent holds the UIScrollView; resetting it brings the new preview into
            // view.
            m_reward_grid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();


        }


        private void OnClickCancel(GameObject go)
        {
            UIManager.HideUIWnd(UIFlag.ui_courtyard_warehouse_sellAll);

        }


        private void OnClickSell(GameObject go)
        {
            // An empty merged list shows a tip and sends nothing.
            if (sellAllItemList.Count == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请选择出售的物品"));
                return;
            }
            else
            {

                Debug.Log("start selling");

                List<HomeItemInfo> tempHomeItemInfo = new List<HomeItemInfo>();
                bool isSpecialGoods = false;

                foreach (HomeHouseData item in sellAllItemList)
                {

                    // Each merged entry becomes one HomeItemInfo with id, count and the config's
                    // sale type cast to a byte.
                    HomeItemInfo itemInfo = new HomeItemInfo();

                    itemInfo.m_nHomeItem = item.itemID;
                    itemInfo.m_nItemNumber = item.count;
                    itemInfo.m_nHomeItemType = (byte)Config_t_home_warehouse.Singleton.GetConfig(item.itemID).f_Sale_type;

                    tempHomeItemInfo.Add(itemInfo);

                    // Any item with grade 3 or above makes the whole sale need confirmation.
                    if (Config_t_home_warehouse.Singleton.GetConfig(item.itemID).f_Grade >= 3)
                    {
                        isSpecialGoods = true;
                    }
                }


                GameMsg_C2S_HomeSellItems msg = new GameMsg_C2S_HomeSellItems();
                msg.m_listInfo = tempHomeItemInfo;
                // When confirmation is needed the message is sent only from the OK callback.
                if (isSpecialGoods)
                {
                    //请求消息
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("已选择稀有物品，是否出售？"), delegate
                    {
                        ClientCourtyard.Singleton.SendHomeSellItems(msg);
                    });
                }
                else
                {
                    ClientCourtyard.Singleton.SendHomeSellItems(msg);
                }
                
            }
        }

        //返回出售物品后的奖励
        private void OnShowReward(List<RewardItemElem> list)
        {
            // Sorts the rewards, opens the reward window, tells the warehouse to refresh, then
            // closes this popup.
            ClientCourtyard.GetSortItemReward(ref list);
            UI_ItemRewardWnd.Create(list);
            Messenger.Broadcast("OnUpdateWarehouseItem");
            Close();
        }


        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Paired with the removal in RemoveMessage, so only one listener is registered while
            // the window is active.
            Messenger<List<RewardItemElem>>.AddListener("OnShowRewardItem", OnShowReward);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<List<RewardItemElem>>.RemoveListener("OnShowRewardItem", OnShowReward);
        }

    }
}
