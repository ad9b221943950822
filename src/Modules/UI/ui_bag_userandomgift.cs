/*
 * Popup for opening random gifts, with a slider for how many to open and a scrolling row of
 * possible rewards gathered from the gift's drop tables. OnShowWnd reads the item passed as window
 * data, sets up the count, icon and reward row, subscribes to panel clip moves, and finally calls
 * the OnInitWnd hook for subclasses. Reward cells come from a pool that OnHideWnd refills, and
 * each clip move rescales the cells so those nearest the panel centre are largest. OK records the
 * first-display IDs the player lacks and sends the use request; a successful result closes the
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI {
    public class UI_Bag_UseRandomGift : UI_PopupWnd
    {
        public static void CreateWnd(ClientItemData item)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_use_random_gift, UIFlag.none, false, item);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_use_random_gift;
        }

        [SerializeField] private GameObject m_BtnMin;
        [SerializeField] private GameObject m_BtnMax;

        [SerializeField] private UILabel m_LabelItemName;
        [SerializeField] private UILabel m_LabelUseCount;
        [SerializeField] private UITexture m_TxItemIcon;

        [SerializeField] private UISlider m_SliderCount;
        
        /// <summary>
        /// Template cloned by GetItemCell when the pool is empty.
        /// </summary>
        [SerializeField] private GameObject m_PrefabCell;
        [SerializeField] private UIGrid centerGrid;
        [SerializeField] private UIScrollView scrollView;

        /// <summary>
        /// Shown only when there are more than three rewards.
        /// </summary>
        [SerializeField] private GameObject itemArrow;
        private uint m_TempUseCount;
        private float m_OnStepValue;

        private uint m_MaxCount = 1;
        private uint m_UseCount = 1;

        /// <summary>
        /// Cells in use for this show; OnHideWnd hides them and moves them all into cellPools,
        /// which GetItemCell draws from first.
        /// </summary>
        private List<UI_Cell_RandomGift_Item> allCellList = new List<UI_Cell_RandomGift_Item>();
        private Queue<UI_Cell_RandomGift_Item> cellPools = new Queue<UI_Cell_RandomGift_Item>();

        private uint m_ItemID;
        private long m_ItemSingleID;

        private ImageAssetItem m_IconElem;
        
        /// <summary>
        /// Scale at two cell widths or more from the panel centre; maxScale applies at the centre.
        /// </summary>
        private Vector3 minScale = new Vector3(0.5f, 0.5f, 1f);
        private Vector3 maxScale = Vector3.one;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnMin).onClick = ClickBtnMin;
            UIEventListener.Get(m_BtnMax).onClick = ClickBtnMax;

            EventDelegate.Add(m_SliderCount.onChange, SliderOnChange);
        }

        /// <summary>
        /// Maps the slider value to count as round(value * m_MaxCount), with values under
        /// m_OnStepValue pushed back so the count is at least 1; with m_MaxCount 4, value 0.5 gives
        /// 2.
        /// </summary>
        private void SliderOnChange()
        {
            if (m_SliderCount.value < m_OnStepValue)
            {
                m_SliderCount.value = m_OnStepValue;
                return;
            }

            m_TempUseCount = (uint) (Mathf.Round(m_SliderCount.value * m_MaxCount));

            if (m_UseCount != m_TempUseCount)
            {
                m_UseCount = m_TempUseCount;
                RefreshUIByCount();
            }
        }

        private void RefreshUIByCount()
        {
            m_LabelUseCount.text = string.Format("{0}/{1}", m_UseCount, m_MaxCount);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener("OnUseItemRes", OnUseItemResHandle);
            Messenger<ClientItemData>.AddListener("GiftSelectableShowItemInfo", OnShowItemInfoHandle);
            Messenger.AddListener("ItemInfoWndClose", OnItemInfoWndCloseHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener("OnUseItemRes", OnUseItemResHandle);
            Messenger<ClientItemData>.RemoveListener("GiftSelectableShowItemInfo", OnShowItemInfoHandle);
            Messenger.RemoveListener("ItemInfoWndClose", OnItemInfoWndCloseHandle);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
        
            if (wndData.ExData != null)
            {
                ClientItemData _item = (ClientItemData) wndData.ExData;

                m_ItemID = _item.ItemID;
                m_ItemSingleID = _item.SingleID;
                m_LabelItemName.text = _item.ConfigData.f_Name;
                m_UseCount = 1;
                // Counts are capped at 99, within the byte range of the cast in OnClickBtnOk.
                m_MaxCount = _item.Count;

                if (m_MaxCount > 99)
                {
                    m_MaxCount = 99;
                }

                // A max of n gives n + 1 steps, so 10 items give 11; a single item gets one step
                // and a floor of 0.99999, holding the count at 1.
                if (m_MaxCount == 1)
                {
                    m_SliderCount.numberOfSteps = (int) m_MaxCount;
                }
                else
                {
                    m_SliderCount.numberOfSteps = (int) m_MaxCount + 1;
                }

                // Floor just under 1 / m_MaxCount so that rounding gives a count of 1: (0.1 -
                // 0.00001) * 10 = 0.9999 rounds to 1.
                m_OnStepValue = Mathf.Clamp01(1.0f / m_MaxCount) - 0.00001f;

                m_SliderCount.value = m_OnStepValue;

                RefreshUIByCount();

                ClearTxIcon();
                m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(_item.ConfigData), true);
                m_IconElem.Load(() =>
                {
                    m_TxItemIcon.mainTexture = m_IconElem.TexObject;
                });

                
                // The scroll view and clip offset are reset before the cells are built so the row
                // starts at its origin.
                scrollView.transform.localPosition = Vector3.zero;
                scrollView.panel.clipOffset = Vector2.zero;
                ShowCellItem();
               // Removed again in OnHideWnd, so each show adds the handler once.
               scrollView.panel.onClipMove += OnPanelMove;
                
                // Hook for subclasses, run after all base setup and only when an item was passed.
                OnInitWnd(wndData);
            }
        }
        
        protected virtual void OnInitWnd(UIWndData wndData)
        {
        }
        
        /// <summary>
        /// Every cell goes back to the pool hidden; pooled cells stay parented under the grid.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            scrollView.panel.onClipMove -= OnPanelMove;
            for (int i = 0; i < allCellList.Count; i++)
            {
                allCellList[i].HideUI();
                cellPools.Enqueue(allCellList[i]);
            }

            allCellList.Clear();
            ClearTxIcon();
        }

        /// <summary>
        /// Builds the reward row from the gift config's drop IDs for the player's sex. Drop IDs
        /// without a config are skipped, and a reward with the same item ID and hold time as an
        /// earlier one is kept once.
        /// </summary>
        private void ShowCellItem()
        {
            Item_t_gift _giftCfg = Config_t_gift.Singleton.GetConfig(m_ItemID);
            List<ClientItemData> showReward = new List<ClientItemData>();
            List<uint> dropIds = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy
                ? _giftCfg.DropMaleIds
                : _giftCfg.DropFemaleId;
            for (int i = 0; i < dropIds.Count; i++)
            {
                Item_t_drop dropCfg = Config_t_drop.Singleton.GetConfig(dropIds[i]);
                if(dropCfg==null)continue;
                for (int j = 0; j < dropCfg.m_DropData.Count; j++)
                {
                    GameHelper.RewardItem reward = dropCfg.m_DropData[j];
                    // The duplicate test compares the reward's hold time against the
                    // MatureTimestamp of entries already created.
                    if (showReward.FindIndex(_item => _item.ItemID == reward.ItemID && reward.HoldTime == _item.MatureTimestamp)<0)
                    {
                        showReward.Add(ClientItemData.CreateItem(reward.ItemID, (uint)reward.ItemCount, (int)reward.HoldTime));
                    }
                }
            }
            // Items without a timestamp (zero or less) come first, equipment before other items
            // among them; timed items follow, larger timestamp first, e.g. equip 0, plain 0, 30,
            // 7. List.Sort is not stable, so ties may swap.
            showReward.Sort((a, b) =>
            {
                if (a.MatureTimestamp <= 0 && b.MatureTimestamp <= 0)
                {
                    if (a.IsEquip() == b.IsEquip())
                        return 0;
                    return a.IsEquip() ? -1 : 1;
                }

                if (a.MatureTimestamp <= 0)
                    return -1;
                if (b.MatureTimestamp <= 0)
                    return 1;
                return b.MatureTimestamp.CompareTo(a.MatureTimestamp);
            });

            for (int i = 0; i < showReward.Count; i++)
            {
                var item = GetItemCell();
                
                item.InitUI(showReward[i],i);
                
                allCellList.Add(item);
            }

            
            // The grid lays out the cells and the centring component snaps to a child before
            // scales are computed from their positions.
            centerGrid.Reposition();
            centerGrid.GetComponent<UICenterOnChild>().Recenter();
            
            UpdateCellScale();
            itemArrow.SetActive(showReward.Count>3);
        }

        /// <summary>
        /// Reuses a pooled cell if any; otherwise clones the prefab under the grid with unit scale
        /// and no rotation.
        /// </summary>
        UI_Cell_RandomGift_Item GetItemCell()
        {
            if (cellPools.Count > 0)
                return cellPools.Dequeue();

            GameObject obj = UnityEngine.Object.Instantiate(m_PrefabCell);
            obj.transform.parent = centerGrid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
                
            return obj.GetComponent<UI_Cell_RandomGift_Item>();
        }

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxItemIcon.mainTexture = null;
            }
        }

        private void ClickBtnMin(GameObject go)
        {
            m_SliderCount.value = 0;
        }

        private void ClickBtnMax(GameObject go)
        {
            m_SliderCount.value = 1f;
        }

        /// <summary>
        /// Before the request, FirstShowNotHaveIDs is rebuilt with the display-list IDs of which
        /// the player owns none, and CurrentUseItemID is set; the option byte is always 0 here.
        /// </summary>
        protected override void OnClickBtnOk(GameObject go)
        {
            CSingleton<ClientItem>.Singleton.FirstShowNotHaveIDs.Clear();
            Item_t_gift _giftCfg = Config_t_gift.Singleton.GetConfig(m_ItemID);
            if (_giftCfg != null)
            {
                List<uint> showIdList = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy
                    ? _giftCfg.FirstDisplayMaleList
                    : _giftCfg.FirstDisplayFemaleList;
                for (int i = 0; i < showIdList.Count; i++)
                {
                    if (CSingleton<ClientItem>.Singleton.GetItemAllCount(showIdList[i]) == 0)
                    {
                        CSingleton<ClientItem>.Singleton.FirstShowNotHaveIDs.Add(showIdList[i]);
                    }
                }
            }

            CSingleton<ClientItem>.Singleton.CurrentUseItemID = m_ItemID;
            CSingleton<ClientItem>.Singleton.UseItem(m_ItemSingleID, (byte) m_UseCount, 0);
        }

        /// <summary>
        /// The Lua hook runs whether or not the use succeeded, with item ID and count, when Lua is
        /// on and the function exists.
        /// </summary>
        private void OnUseItemResHandle(bool result)
        {
            if (result)
            {
                CloseWnd();
            }
            
            if (GameDefine.IsOpenLua)
            {
                Action<uint, uint> OnUseEggWelfare =
                    XLuaManager.Singleton.GetLuaTable("ClientActivity").Get<Action<uint, uint>>("OnUseEggWelfare");
                if (OnUseEggWelfare != null)
                {
                    OnUseEggWelfare.Invoke(m_ItemID, m_UseCount);
                }
            }
        }

        
        private void OnPanelMove(UIPanel panel)
        {
            UpdateCellScale();
        }

        /// <summary>
        /// Scale depends only on horizontal distance from the panel centre, both in panel local
        /// space: t = |dx| / (2 * cellWidth), clamped to 0..1. With cellWidth 200 a cell 200 away
        /// gets t = 0.5 and scale 0.75; one 400 or more away gets 0.5.
        /// </summary>
        private void UpdateCellScale()
        {
            for (int i = 0; i < allCellList.Count; i++)
            {
                var worldcorners = scrollView.panel.worldCorners;
                var panelPos = scrollView.panel.cachedTransform.InverseTransformPoint(allCellList[i].cachedTransform.position);
               
                // The midpoint of corners 0 and 2 is the centre of the panel's visible area.
                Vector3 scrollCenterPos = scrollView.panel.cachedTransform.InverseTransformPoint((worldcorners[2] +worldcorners[0] ) * 0.5f);
                
                Vector3 offset = panelPos - scrollCenterPos;
                
                allCellList[i].cachedTransform.localScale = Vector3.Lerp(maxScale,minScale,Mathf.Clamp01(Mathf.Abs(offset.x)/(centerGrid.cellWidth*2)));
            }
        }

        private void OnShowItemInfoHandle(ClientItemData itemData)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, itemData);
        }

        private void OnItemInfoWndCloseHandle()
        {
        }
    }
}
