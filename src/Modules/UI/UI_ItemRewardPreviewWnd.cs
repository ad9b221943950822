/*
 * Opens a scrollable preview of reward items, passed in as a ClientItemData array. On show it
 * grows the background, drag area and clip region by the number of extra rows, then adds one
 * GoodsItemCtrl per item to the table. Closing plays the back-and-forth hide animation, after
 * which the window closes.
 */
using UnityEngine;
using ClientData;
using Common;

namespace Modules.UI
{
    class UI_ItemRewardPreviewWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private BackAndForthWindow m_animWindow;
        [SerializeField] private UITextureEx m_TexBg;
        [SerializeField] private GameObject m_btnClose;
        [SerializeField] private UITable m_table;
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private UIWidget m_Drag;

        /// <summary>
        /// Row count at which the extra height stops growing and is fixed at one row, plus an
        /// optional half row that hints there is more to scroll.
        /// </summary>
        [SerializeField] private int m_MaxRow = 2;
        [SerializeField] private bool m_HasHalfRow = true;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_item_reward_preview; }
        }

        public static void Create(ClientItemData[] items)
        {
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_item_reward_preview, UIFlag.none, false, items);
        }

        public override void InitWndOnStart()
        {
            UIEventListener.Get(m_btnClose).onClick = OnClickClose;
        }

        void OnClickClose(GameObject go)
        {
            m_animWindow.Hide();
            m_animWindow.OnHide = Close;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_TexBg.SetMainTexture("CommonTex/", "panel_bg_new");

            ClientItemData[] cloData = (ClientItemData[])wndData.ExData;

            // Rows beyond the first, computed by integer division. With 4 columns, 10 items give
            // 2, 5 items give 1, and 4 items give 0.
            int tepRow = cloData.Length > m_table.columns ? (int)((float)cloData.Length/m_table.columns) : 0;
            int halfIndex = 0;
            // With m_MaxRow 2, the 10-item case is capped: tepRow becomes 1, and if m_HasHalfRow
            // is set halfIndex becomes 60, so tWidth is 180.
            if (tepRow > (m_MaxRow - 1))
            {
                if (m_HasHalfRow)
                    halfIndex = 60;
                tepRow = 1;
            }

            int tWidth = tepRow > 0 ? (tepRow * 120 + halfIndex) : 0;

            m_Drag.height += tWidth;
            m_TexBg.height += tWidth;

            // The table is shifted up by half the added height and the clip region grows by the
            // full amount, so the first row stays at the top of the visible area.
            m_table.transform.localPosition = new Vector3(-240, 44 + tWidth/2, 0);
            scrollView.panel.baseClipRegion = new Vector4(0, -18, 476, 120 + tWidth);

            for (int i = 0; i < cloData.Length; i++)
            {
                GameObject tgo = NGUITools.AddChild(m_table.gameObject, GoodsItemCtrl.prefab);
                GoodsItemCtrl goodsItemCtrl = tgo.GetComponent<GoodsItemCtrl>();
                goodsItemCtrl.Show(cloData[i]);
                goodsItemCtrl.SetScale(GoodsItemCtrl.minScale);
                // Registering each cell with the scroll view lets a drag that starts on an item
                // scroll the list.
                goodsItemCtrl.AddScrollView(scrollView);
            }

            m_table.Reposition();
        }
    }
}
