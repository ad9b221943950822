/*
 * Detail panel for one mail inside the society mail view. ShowUI looks the mail up by id, styles
 * it as system or player mail, colors the claim button, fills a reused set of goods cells and
 * sends an open request for unread mail. m_MailData and m_MailView are set by ShowUI and read by
 * the button handlers and result callbacks, so ShowUI must run before those fire. While enabled,
 * the view handles three results: a successful delete reports through callBack, a successful claim
 * shows the reward window and refreshes cells and owner, and an open result refreshes the owner's
 * mail list.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using Constants.ModEvent;
using Constants;
using ClientData;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 邮件面板
    /// </summary>
    public class UI_MailDetailView : MonoBehaviour
    {
        [SerializeField]
        private UISprite m_SprViewBg;
        [SerializeField]
        private GameObject m_GoodsRoot;
        [SerializeField]
        private GameObject m_PrefabItem;
        /// <summary>
        /// Number of goods cells built on the first ShowUI. Merged items beyond the number of cells
        /// actually built are not displayed.
        /// </summary>
        [SerializeField]
        private int m_ItemCellCount = 4;
        [SerializeField]
        private UIGrid m_GridGoods;
        [SerializeField]
        private UILabel m_LabelContent;
        [SerializeField]
        private GameObject m_BtnDelete;
        [SerializeField]
        private GameObject m_BtnGetGoods;
        [SerializeField]
        private UISprite m_SpritGetItem;
        [SerializeField]
        private UILabel m_LabelGetItem;
        [SerializeField]
        private UISprite m_SprArrow;

        [SerializeField]
        private UIPanel m_PanelContent;
        [SerializeField]
        private UIPanel m_PanelItem;

        /// <summary>
        /// Goods cells are created once and reused across mails. RefreshGoodsStatus fills the first
        /// ones and Clear hides all of them.
        /// </summary>
        private List<GoodsItemCtrl> m_ListCell = new List<GoodsItemCtrl>();

        private GameObject obj;

        public Callback callBack;

        public GameObject CachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }
        /// <summary>
        /// Guards the one-time cell creation in ShowUI.
        /// </summary>
        private bool m_IsInitPrefab = false;
        private ClientMailData m_MailData;
        private List<ClientItemData> m_ItemDataList;

        /// <summary>
        /// The owning mail view, set by ShowUI. It is refreshed after open and claim results.
        /// </summary>
        private UI_Society_Mail m_MailView;

        /// <summary>
        /// Sprite names chosen in ShowUI depending on whether SenderID is 0.
        /// </summary>
        private static string system_MailBg = "mail/system_content_bg";
        private static string common_MailBg = "mail/common_content_bg";

        private static string system_Arrow = "mail/arrow_system";
        private static string common_Arrow = "mail/arrow_common";
        #region UNITY_CALLBACK
        private void OnEnable()
        {
            // Delete and open results carry no mail id. Any such result that arrives while enabled
            // is therefore handled against the mail currently shown.
            Messenger<bool>.AddListener(EventID.OnMailDeleteRes, OnDeleteMailRes);
            Messenger<bool, long>.AddListener(EventID.OnMailGetItemRes, OnGetItemRes);
            Messenger<bool>.AddListener(EventID.OnMailOpenRes, OnMailOpenRes);
        }

        private void OnDisable()
        {
            Messenger<bool>.RemoveListener(EventID.OnMailDeleteRes, OnDeleteMailRes);
            Messenger<bool, long>.RemoveListener(EventID.OnMailGetItemRes, OnGetItemRes);
            Messenger<bool>.RemoveListener(EventID.OnMailOpenRes, OnMailOpenRes);
        }


        void Awake()
        {
            UIEventListener.Get(m_BtnDelete).onClick = OnClickBtnDelete;
            UIEventListener.Get(m_BtnGetGoods).onClick = OnClickBtnGetItem;
        }
        #endregion

        #region PUBLIC
        public void ShowUI(long mailID, UI_Society_Mail view)
        {
            // If the lookup returns null, all content setup is skipped, but the panels still
            // refresh and the view still activates.
            m_MailData = ClientData.ClientMail.Singleton.GetMail(mailID);
            m_MailView = view;
            if (m_MailData != null)
            {
                if (!m_IsInitPrefab)
                {
                    m_IsInitPrefab = true;
                    for (int i = 0; i < m_ItemCellCount; ++i)
                    {
                        // Cells are built from GoodsItemCtrl.prefab under the grid. A cell lacking
                        // GoodsItemCtrl is skipped, so m_ListCell can end up with fewer than
                        // m_ItemCellCount entries.
                        var cell = NGUITools.AddChild(m_GridGoods.gameObject, GoodsItemCtrl.prefab)
                            .GetComponent<GoodsItemCtrl>();

                        if (null != cell)
                        {
                            m_ListCell.Add(cell);
                            cell.SetScale(GoodsItemCtrl.minScale);
                        }
                    }
                } 
                // SenderID 0 marks a system mail, which gets the system background and arrow
                // sprites.
                if (m_MailData.SenderID == 0)
                {
                    m_SprViewBg.spriteName = system_MailBg;
                    m_SprArrow.spriteName = system_Arrow;
                }
                else
                {
                    m_SprViewBg.spriteName = common_MailBg;
                    m_SprArrow.spriteName = common_Arrow;
                }
                m_LabelContent.text = m_MailData.Content;

                // A claimable state shows a white sprite and a dark grey label. Any other state
                // gets the look applied by GetButtonState.
                if (m_MailData.HasItem && !m_MailData.IsGetItem)
                {
                    if (m_SpritGetItem != null)
                    {
                        m_SpritGetItem.color = new Color(1f, 1f, 1f, 1f);
                        m_LabelGetItem.color = new Color(48f / 255f, 48f / 255f, 48f / 255f, 1f);
                    }
                }
                else
                {
                    GetButtonState();
                }

                if (m_MailData.HasItem)
                {
                    RefreshGoodsStatus();
                    m_GoodsRoot.SetActive(true);
                }
                else
                    m_GoodsRoot.SetActive(false);

            }
            m_PanelContent.Refresh();
            m_PanelItem.Refresh();
            CachedGameObject.SetActive(true);
            // The open request goes out only for unread mail. The reply reaches OnMailOpenRes.
            if (m_MailData != null && !m_MailData.IsRead)
            {
                ClientData.ClientMail.Singleton.SendMsgMailOpen(m_MailData.MailID);
            }
        } 

        /// <summary>
        /// Tints the claim sprite black and the label white. Nothing changes when the sprite
        /// reference is null.
        /// </summary>
        public void GetButtonState()
        {
            if (m_SpritGetItem != null)
            {
                m_SpritGetItem.color = new Color(0f, 0f, 0f, 1f);
                m_LabelGetItem.color = Color.white;
            }
        }

        public void RefreshGoodsStatus()
        {
            if(m_ListCell!=null)
            {
                Clear();
                List<ClientItemData> vecItem = new List<ClientItemData>();

                // Entries with the same ItemID are merged: the first occurrence is kept, and a
                // later duplicate sets that kept entry's AddCount to the duplicate's Count. For
                // example, A(3), B(1), A(2) give [A with AddCount 2, B].
                for (int i = 0, max = m_MailData.ListItems.Count; i < max; ++i)
                {
                    var existItem = vecItem.Find(s => s.ItemID == m_MailData.ListItems[i].ItemID);
                    if (existItem == null)
                    {
                        vecItem.Add(m_MailData.ListItems[i]);
                    }
                    else
                    {
                        existItem.AddCount = m_MailData.ListItems[i].Count;
                    }
                }

                m_ItemDataList = vecItem;

                // Only min(cells, merged items) cells are filled. With 4 cells and 6 distinct
                // items, the last two items are not shown.
                for (int i = 0; i < Mathf.Min(m_ListCell.Count, m_ItemDataList.Count); ++i)
                {
                    m_ListCell[i].Show(m_ItemDataList[i],m_MailData.IsGetItem);
                }
                // Asks the grid to lay out the shown cells again.
                m_GridGoods.repositionNow = true;

                // Notifies any MailEvent subscribers on ClientMail, passing false.
                ClientData.ClientMail.Singleton.MailEvent?.Invoke(false);
            }
        }

        /// <summary>
        /// True while this view's own GameObject is active, which ShowUI sets and Hide clears.
        /// </summary>
        public bool IsOpening
        {
            get
            {
                return CachedGameObject.activeSelf;
            }
        }

        public void Hide()
        {
            Clear();
            CachedGameObject.SetActive(false);
        }
        #endregion

        private void Clear()
        {
            if(m_ListCell!=null)
            {
                for (int i = 0, max = m_ListCell.Count; i < max; ++i)
                {
                    m_ListCell[i].Hide();
                }
            }     
        }

        #region UI_Button
        private void OnClickBtnDelete(GameObject go)
        {
            // Unclaimed attachments block deletion with an OK-only notice. Otherwise a confirm
            // dialog sends the delete when OK is pressed.
            if(!m_MailData.IsGetItem && m_MailData.HasItem)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_Delete_HasItem"), null);
                return;
            }
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mail_Delete_AllItem"), MsgBoxCallbackOK_DeleteAllItem);
        }

        void MsgBoxCallbackOK_DeleteAllItem()
        {
            List<long> listMailIDs = new List<long>();
            listMailIDs.Add(m_MailData.MailID);
            // Sends a delete request for this single mail. The reply arrives through
            // OnDeleteMailRes.
            ClientData.ClientMail.Singleton.SendMsgMailDelete(listMailIDs);
        }

        private void OnClickBtnGetItem(GameObject go)
        {
            // Both a mail with no attachment and an already claimed mail show the same notice.
            if (!m_MailData.HasItem)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_HasNotItem"),null);
                return;
            }

            if (m_MailData.IsGetItem)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_HasNotItem"), null);
                return;
            }

            ClientData.ClientMail.Singleton.SendMsgMailGetItem(m_MailData.MailID);
        }
        #endregion

        #region MESSAGE CALLBACK
        void OnDeleteMailRes(bool isOK)
        {
            if (isOK)
            {
                // On success the owner is told through callBack, if one is set. A failed result
                // does nothing.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_Delete_Suc"),null);
                if(callBack != null)
                callBack();
            }
        }

        void OnGetItemRes(bool isOK, long mailID)
        {
            if (isOK)
            {
                // The reward window lists the mail named by mailID, with each item's id, count and
                // maturity timestamp.
                ClientMailData mail = ClientData.ClientMail.Singleton.GetMail(mailID);
                if (mail != null)
                {
                    List<RewardItemElem> vecAwards = new List<RewardItemElem>();
                    for (int i = 0; i < mail.ListItems.Count; ++i)
                    {
                        RewardItemElem elem = new RewardItemElem();
                        elem.m_nItemID = mail.ListItems[i].ItemID;
                        elem.m_nCount = mail.ListItems[i].Count;
                        elem.m_nMatune = mail.ListItems[i].MatureTimestamp;
                        vecAwards.Add(elem);
                    }
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_society, vecAwards);

                }
                // Refreshes the button look, the goods cells and the owner's claim-all state. The
                // owner call needs m_MailView to have been set by ShowUI.
                GetButtonState();
                RefreshGoodsStatus();
                m_MailView.RefreshGetAll();
            }
        }

        void OnMailOpenRes(bool result)
        {
            if (null != m_MailView)
            {
                m_MailView.RefreshMailList(false);
            }
        }
        #endregion
    }
}
