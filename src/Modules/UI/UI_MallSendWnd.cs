/*
 * Friend picker for gifting cart goods. It lists friends in a recycled scroll view, tracks one
 * selected role ID, and hands that ID to the shopping cart window when Send is pressed. Show
 * builds the cell pool once from the prefab, picks the friend list (all friends for the baby mall,
 * otherwise friends filtered by sex) and resets the scroll range. The wrap helper calls
 * OnInitializeItem to bind a pooled cell to a list index. Cells report checkbox changes through
 * SetSelectedRoleID, which refreshes every visible cell. Hide refreshes the cart's prices and
 * clears the list and the cells.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_MallSendWnd : MonoBehaviour
    {
        [SerializeField] UITexture m_TxBg;
        [SerializeField] GameObject m_Root;
        [SerializeField] GameObject m_BtnSend;
        [SerializeField] GameObject m_BtnClose;
        [SerializeField] GameObject m_PrefabCell;
        [SerializeField] UIWrapContentHelper m_ContentHelper;

        /// <summary>
        /// 0 stands for no selection, since cells send 0 when unchecked. Hide does not reset this
        /// value.
        /// </summary>
        private uint m_SendRoleID;    // 选中的好友ID
        private UI_ShoppingCartWnd m_ShoppingCartWnd;
        private List<UI_Cell_MallSendFriend> m_ListCell = new List<UI_Cell_MallSendFriend>();
        private List<FriendInfo> m_ListFriend = new List<FriendInfo>();
        private ImageAssetItem m_BgAsset;

        void Awake()
        {
            m_ContentHelper.onInitItem = OnInitializeItem;
            UIEventListener.Get(m_BtnSend).onClick = OnClickBtnSend;
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            // The background loads once for this object and is released in OnDestroy.
            if(null == m_BgAsset)
            {
                m_BgAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
                m_BgAsset.Load(() =>
                {
                    m_TxBg.mainTexture = m_BgAsset.TexObject;
                });
            }
        }

        void OnDestroy()
        {
            if (null != m_BgAsset)
            {
                m_BgAsset.Destroy();
                m_BgAsset = null;
            }
        }

        /// <summary>
        /// 界面显示的时候
        /// </summary>
        public void Show(Sex_Type sex, UI_ShoppingCartWnd wnd, UIFlag preUIID)
        {
            m_ShoppingCartWnd = wnd;
            // The pool is built only on the first Show. OnInitializeItem indexes m_ListCell by
            // wrapIndex, so the pool order must follow the helper's prepared cells.
            if (m_ContentHelper.WasInitPrefab == false)
            {
                var goList = m_ContentHelper.PrepareCell(m_PrefabCell);
                for (int index = 0, count = goList.Count; index < count; index++)
                {
                    var cell = goList[index].GetComponent<UI_Cell_MallSendFriend>();
                    if (cell)
                    {
                        m_ListCell.Add(cell);
                    }
                }
            }
            if (preUIID == UIFlag.ui_baby_mall)
            {
                // The baby mall lists every friend, with no sex filter.
                m_ListFriend = new List<FriendInfo>(CSingleton<ClientData.ClientFriend>.Singleton.ListFriend);
            }
            else
            {
                m_ListFriend = CSingleton<ClientData.ClientFriend>.Singleton.GetFriendListBySex(sex);
            }
            // Sets the scroll range to the friend count, then resets the panel and cell positions
            // so the list starts from the top.
            m_ContentHelper.SetItemRange(m_ListFriend.Count);
            m_ContentHelper.ResetPanelAndClildPos();
            m_Root.SetActive(true);
        }

        public void Hide()
        {
            //赠送界面点开购物车界面里才打开，当赠送界面关闭时，会刷新购物车的界面，防止购买数量和价格过时
            if (null != m_ShoppingCartWnd)
            {
                m_ShoppingCartWnd.RefreshCartGoodsPrice();
                m_ShoppingCartWnd = null;
            }

            // Emptied before cells are hidden; the baby mall list is a copy, so
            // Clear leaves the friend module's own list intact.
            m_ListFriend.Clear();
            for (int index = 0, count = m_ListCell.Count; index < count; index++)
            {
                m_ListCell[index].Hide();
            }
            m_Root.SetActive(false);
        }
        /// <summary>
        /// minIndex is the data index here. Indexes past the end of the friend list hide the cell.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex >= m_ListFriend.Count)
            {
                m_ListCell[wrapIndex].Hide();
                return;
            }
            m_ListCell[wrapIndex].Show(m_ListFriend[minIndex], this);
        }
        /// <summary>
        /// 判断当前roleID是否是选中的roleID
        /// </summary>
        public bool IsSelected(uint roleID)
        {
            return m_SendRoleID.Equals(roleID);
        }

        /// <summary>
        /// 设置当前选中的roleID
        /// </summary>
        public void SetSelectedRoleID(uint roleID)
        {
            // An unchanged selection returns early and skips the refresh. Example: picking friend
            // 42 while 17 is selected stores 42, and each active cell reruns IsSelected, so 17's
            // box clears and 42's stays checked.
            if (m_SendRoleID.Equals(roleID))
            {
                return;
            }
            m_SendRoleID = roleID;
            for (int index = 0, count = m_ListCell.Count; index < count; index++)
            {
                if (m_ListCell[index].cachedGameObject.activeSelf)
                {
                    m_ListCell[index].UpdateSelectedState();
                }
            }
        }

        void OnClickBtnClose(GameObject go)
        {
            Hide();
        }

        void OnClickBtnSend(GameObject go)
        {
            // Passes the stored ID as it is, including 0 when nobody is checked.
            m_ShoppingCartWnd.SendGoodsForFriend(m_SendRoleID);
        }
    }
}
