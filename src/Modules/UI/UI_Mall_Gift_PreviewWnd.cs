using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 彩蛋奖励预览界面: the rewards of the drop tables handed in (ExData, a List of drop IDs),
    /// each item once, in rows of UI_Cell_MallGiftRewardRow. A click on an item opens its info.
    /// </summary>
    public class UI_Mall_Gift_PreviewWnd : UIWndBase
    {
        [SerializeField] protected UITextureEx m_TxBg;
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private UIWrapContentHelper m_WrapRewardHelper;
        [SerializeField] private GameObject m_PrefabRewardRow;

        protected List<GameHelper.RewardItem> m_RewardItemList = new List<GameHelper.RewardItem>();
        private List<UI_Cell_MallGiftRewardRow> m_RewardRows = new List<UI_Cell_MallGiftRewardRow>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_mall_gift_preview;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            m_WrapRewardHelper.onInitItem = OnInitializeRewardItem;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            SetTexture();

            // Rewards are merged across the drop tables, keeping the first entry of each item:
            // tables {A,B} and {B,C} list A, B, C.
            m_RewardItemList.Clear();
            List<uint> dropIds = wndData.ExData as List<uint>;
            HashSet<uint> repeatFilter = new HashSet<uint>();
            for (int i = 0; dropIds != null && i < dropIds.Count; i++)
            {
                Item_t_drop dropData = Config_t_drop.Singleton.GetConfig(dropIds[i]);
                if (dropData == null)
                    continue;
                List<GameHelper.RewardItem> data = dropData.m_DropData;
                for (int j = 0; j < data.Count; j++)
                {
                    if (repeatFilter.Add(data[j].ItemID))
                        m_RewardItemList.Add(data[j]);
                }
            }

            if (!m_WrapRewardHelper.WasInitPrefab)
            {
                List<GameObject> rows = m_WrapRewardHelper.PrepareCell(m_PrefabRewardRow);
                for (int i = 0; i < rows.Count; ++i)
                {
                    UI_Cell_MallGiftRewardRow row = rows[i].GetComponent<UI_Cell_MallGiftRewardRow>();
                    if (row)
                        m_RewardRows.Add(row);
                }
            }
            m_WrapRewardHelper.SetItemRange(m_RewardItemList.Count);
            m_WrapRewardHelper.ResetPanelAndClildPos();

            OnShowWndEx();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < m_RewardRows.Count; ++i)
            {
                m_RewardRows[i].HideAllItem();
            }
        }

        /// <summary>背景图: the prefab's own here; the gift preview loads its panel background.</summary>
        protected virtual void SetTexture()
        {
        }

        /// <summary>Runs after the rewards are shown.</summary>
        protected virtual void OnShowWndEx()
        {
        }

        public void ShowGiftInfo(ClientItemData item)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, m_UIID, item, UIFlag.none);
        }

        void OnInitializeRewardItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_RewardRows[wrapIndex].InitData(minIndex, maxIndex, m_RewardItemList, this);
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
