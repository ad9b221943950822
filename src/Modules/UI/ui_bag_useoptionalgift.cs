/*
 * Popup for opening a selectable gift, where the player picks a count with a slider and one reward
 * from a row of cells. OnShowWnd reads the item passed as window data, caps the count, sets up the
 * slider and icon, then starts the LoadUICell coroutine that builds the reward cells from gift
 * config. Cells report clicks through the messenger, which moves the single highlighted index. The
 * OK button sends that index with the count in the item use request, and the window closes only
 * when a successful use result arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{

    public class UI_Bag_UseOptionalGift : UI_PopupWnd
    {
        public static void CreateWnd(ClientItemData item)
        {
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_use_selectable_gift, UIFlag.none, false, item);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_use_selectable_gift;
        }

        [SerializeField] private GameObject m_BtnMin;
        [SerializeField] private GameObject m_BtnMax;

        [SerializeField] private UILabel m_LabelItemName;
        [SerializeField] private UILabel m_LabelUseCount;
        [SerializeField] private UITexture m_TxItemIcon;

        [SerializeField] private UISlider m_SliderCount;
        [SerializeField] private GameObject m_CellParent;

        /// <summary>
        /// Horizontal spacing between cells in local units; cell i is placed at x = i *
        /// m_CellWidth, so with 150 the third cell (i = 2) sits at 300.
        /// </summary>
        [SerializeField]
        private int m_CellWidth = 150;

        private uint m_TempUseCount;
        /// <summary>
        /// Slider value just under the first step (1 / m_MaxCount); lower values are pushed back to
        /// it so the count never drops under 1.
        /// </summary>
        private float m_OnStepValue;

        private uint m_MaxCount = 1;
        private uint m_UseCount = 1;

        /// <summary>
        /// Index of the highlighted reward cell, also sent as the chosen option in OnClickBtnOk.
        /// </summary>
        private int m_NowSelectIndex;

        /// <summary>
        /// The cell list only grows; cells beyond the current reward count are hidden rather than
        /// removed.
        /// </summary>
        private List<UI_Cell_OptionalGift_Item> m_ListItems = new List<UI_Cell_OptionalGift_Item>();

        /// <summary>
        /// Hidden clone of the loaded cell prefab, used as the template for new cells; once it is
        /// set, LoadUICell skips loading.
        /// </summary>
        private GameObject m_PrefabCell;
        private UIPanel m_CellPanel;

        private uint m_ItemID;
        private long m_ItemSingleID;

        private ImageAssetItem m_IconElem;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnMin).onClick = ClickBtnMin;
            UIEventListener.Get(m_BtnMax).onClick = ClickBtnMax;

            EventDelegate.Add(m_SliderCount.onChange, SliderOnChange);
        }

        /// <summary>
        /// Maps the slider value to a use count. With m_MaxCount 5, value 0.6 gives round(3.0) = 3;
        /// value 0 is below m_OnStepValue, so the slider is set back there and this pass returns
        /// without changing the count.
        /// </summary>
        private void SliderOnChange()
        {
            if (m_SliderCount.value < m_OnStepValue)
            {
                m_SliderCount.value = m_OnStepValue;
                return;
            }

            m_TempUseCount = (uint) (Mathf.Round(m_SliderCount.value * m_MaxCount));

            // The label is rewritten only when the rounded count changes.
            if (m_UseCount != m_TempUseCount)
            {
                m_UseCount = m_TempUseCount;
                RefreshUIByCount();
            }
        }

        /// <summary>
        /// Each listener added here has a matching removal in RemoveMessage, and the two lists must
        /// be kept in step.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<int>.AddListener("GiftSelectableSelectedItem", OnItemSelectedHandle);
            Messenger<ClientItemData>.AddListener("GiftSelectableShowItemInfo", OnShowItemInfoHandle);
            Messenger.AddListener("ItemInfoWndClose", OnItemInfoWndCloseHandle);
            Messenger<bool>.AddListener("OnUseItemRes", OnUseItemResHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<int>.RemoveListener("GiftSelectableSelectedItem", OnItemSelectedHandle);
            Messenger<ClientItemData>.RemoveListener("GiftSelectableShowItemInfo", OnShowItemInfoHandle);
            Messenger.RemoveListener("ItemInfoWndClose", OnItemInfoWndCloseHandle);
            Messenger<bool>.RemoveListener("OnUseItemRes", OnUseItemResHandle);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Without an item in ExData nothing is reset or loaded.
            if (wndData.ExData != null)
            {
                ClientItemData _item = (ClientItemData) wndData.ExData;
                m_ItemID = _item.ItemID;
                m_ItemSingleID = _item.SingleID;
                m_LabelItemName.text = _item.ConfigData.f_Name;
                m_UseCount = 1;
                m_MaxCount = _item.Count;

                // Counts above 99 are capped, which also keeps the value inside the byte range of
                // the cast in OnClickBtnOk.
                if (m_MaxCount > 99)
                {
                    m_MaxCount = 99;
                }

                // One step per count plus the zero position, so a max of 5 gives 6 steps; a single
                // item gets one step and a floor of 0.99999, which holds the count at 1.
                if (m_MaxCount == 1)
                {
                    m_SliderCount.numberOfSteps = (int) m_MaxCount;
                }
                else
                {
                    m_SliderCount.numberOfSteps = (int) m_MaxCount + 1;
                }

                // The small offset puts the floor just below 1 / m_MaxCount while rounding still
                // yields 1: (0.2 - 0.00001) * 5 = 0.99995 rounds to 1.
                m_OnStepValue = Mathf.Clamp01(1.0f / m_MaxCount) - 0.00001f;

                m_SliderCount.value = m_OnStepValue;

                RefreshUIByCount();

                // Selection resets to the first reward; LoadUICell highlights it once the cells
                // exist.
                m_NowSelectIndex = 0;
                
                if(m_CellPanel == null)
                    m_CellPanel = m_CellParent.FindInParents<UIPanel>();

                // The panel holding the cells is looked up once, cached, and has its position
                // reset on each show.
                CommonFunc.ResetUIPanelPos(m_CellPanel);

                // Any icon from an earlier show is released first; the new texture is assigned in
                // the load callback.
                ClearTxIcon();
                m_IconElem = new ImageAssetItem("ItemIcon/",
                    CSingleton<ClientItem>.Singleton.GetItemIconName(_item.ConfigData), true);
                m_IconElem.Load(() => { m_TxItemIcon.mainTexture = m_IconElem.TexObject; });

                UICoroutine.uiCoroutine.StartCoroutine(LoadUICell(_item));
            }
        }

        /// <summary>
        /// Cells are hidden but kept for reuse and the icon and asset handle are released;
        /// m_PrefabCell is not cleared, so LoadUICell will not load it again.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0, max = m_ListItems.Count; i < max; i++)
            {
                m_ListItems[i].HideUI();
            }

            ClearTxIcon();
            
            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }

        NGUIAssetItem m_asset;
        /// <summary>
        /// Coroutine that builds the reward cells. It waits a frame at a time until the load
        /// callback has produced m_PrefabCell, then one more frame before reading the gift config.
        /// </summary>
        IEnumerator LoadUICell(ClientItemData item)
        {
            if (m_PrefabCell == null)
            {
                m_asset = new NGUIAssetItem(UIFlag.ui_bag, "UI_Cell_GiftSelectable_Item");
                m_asset.Load(() =>
                {
                    m_PrefabCell = m_asset.Instantiate(transform);
                    m_PrefabCell.SetActive(false);
                });

                while (!m_PrefabCell)
                {
                    yield return null;
                }
            }

            yield return null;

            Item_t_gift _data = Config_t_gift.Singleton.GetConfig(item.ItemID);

            // A missing gift config is logged and ends the coroutine, leaving the cells as they
            // were.
            if (_data == null)
            {
                Debug.LogError("UI_Bag_UseGift_Selectable get Item_t_gift is null!! ID: " +
                               item.ItemID);
                yield break;
            }

            // The reward string is chosen by the player's sex, then parsed into reward entries.
            string _randomItemStr = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy
                ? _data.f_RewardMaleItem
                : _data.f_RewardFemaleItem;
            List<GameHelper.RewardItem> _rewardItems = GameHelper.ParseRewards(_randomItemStr);
            int _rewarCount = _rewardItems.Count;

            // Cells are added only when rewards outnumber cells; after a frame every cell is laid
            // out at i * m_CellWidth.
            if (_rewarCount > m_ListItems.Count)
            {
                int _addCount = _rewardItems.Count - m_ListItems.Count;
                for (int i = 0, max = _addCount; i < max; i++)
                {
                    GameObject _go = m_CellParent.AddChild(m_PrefabCell);
                    m_ListItems.Add(_go.GetComponent<UI_Cell_OptionalGift_Item>());
                }

                yield return null;

                for (int i = 0, max = m_ListItems.Count; i < max; i++)
                {
                    m_ListItems[i].transform.localPosition = new Vector3(i * m_CellWidth, 0, 0);
                }
            }

            // Cells up to the reward count get their reward and index, with only the first
            // highlighted; the rest are hidden. With 3 rewards and 5 cells, cells 0 to 2 show and
            // 3 to 4 hide.
            for (int i = 0, max = m_ListItems.Count; i < max; i++)
            {
                if (i < _rewarCount)
                {
                    m_ListItems[i].InitUI(_rewardItems[i], i);
                    if (i == 0)
                    {
                        // m_NowSelectIndex was reset to 0 in OnShowWnd, so this highlights cell 0.
                        m_ListItems[m_NowSelectIndex].SetSelected(true);
                    }
                    else
                    {
                        m_ListItems[i].SetSelected(false);
                    }
                }
                else
                {
                    m_ListItems[i].HideUI();
                }
            }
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

        private void RefreshUIByCount()
        {
            m_LabelUseCount.text = $"{m_UseCount}/{m_MaxCount}";
        }

        /// <summary>
        /// Keeps a single highlight by clearing the old cell before marking the new one; a repeated
        /// index does nothing.
        /// </summary>
        private void SetSelected(int index)
        {
            if (index == m_NowSelectIndex)
            {
                return;
            }

            m_ListItems[m_NowSelectIndex].SetSelected(false);
            m_NowSelectIndex = index;
            m_ListItems[m_NowSelectIndex].SetSelected(true);
        }

        /// <summary>
        /// Receives the index each cell was given in InitUI.
        /// </summary>
        private void OnItemSelectedHandle(int index)
        {
            SetSelected(index);
        }

        private void OnShowItemInfoHandle(ClientItemData itemData)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, itemData);
        }

        private void OnItemInfoWndCloseHandle()
        {
        }

        /// <summary>
        /// Value 0 is below m_OnStepValue, so when SliderOnChange runs it moves the slider to the
        /// first step and the count becomes 1.
        /// </summary>
        private void ClickBtnMin(GameObject go)
        {
            m_SliderCount.value = 0;
        }

        private void ClickBtnMax(GameObject go)
        {
            m_SliderCount.value = 1f;
        }

        /// <summary>
        /// Sends the count and selected reward index, both narrowed to byte; the window stays open
        /// until OnUseItemRes reports success.
        /// </summary>
        protected override void OnClickBtnOk(GameObject go)
        {
            CSingleton<ClientItem>.Singleton.UseItem(m_ItemSingleID, (byte) m_UseCount, (byte) m_NowSelectIndex);
        }

        private void OnUseItemResHandle(bool result)
        {
            if (result)
            {
                CloseWnd();
            }
        }
    }
}
