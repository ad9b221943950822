/*
 * Full-page mail reader with a sender header, head photo, content and a horizontally scrolling
 * strip of attachments built on UIWrapContentEx. Show lazily creates a fixed pool of cells, reads
 * the mail from ClientMail, fills the labels, chooses between scrolling and a static row by item
 * count, and starts the sender photo load. The wrap content calls OnInitItem to map each pooled
 * cell to an item. Delete and claim send requests to ClientMail, and their result callbacks,
 * active only while enabled, either close the view through the back path or show rewards and
 * redraw the cells. Hide drops the mail data, so Show must run again before any button is used.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using Constants;
using Constants.ModEvent;
using ClientData;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// 邮件面板
    /// </summary>
    public class UI_MailInfoView : MonoBehaviour
    {
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UILabel m_LabelVipLevel;
        [SerializeField]
        private UILabel m_LabelSenderName;
        [SerializeField]
        private UILabel m_LabelSenderLevel;
        [SerializeField]
        private UILabel m_LabelTitle;
        [SerializeField]
        private UILabel m_LabelContent;
        [SerializeField]
        private UILabel m_LabelContetnHasItem;
        [SerializeField]
        private UILabel m_LabelSendTime;
        [SerializeField]
        private GameObject m_BtnDelete;
        [SerializeField]
        private GameObject m_BtnGetItem;
        [SerializeField]
        private UISprite m_SpritGetItem;
        [SerializeField]
        private UILabel m_LabelGetItem;
        [SerializeField]
        private GameObject m_BtnBack;
        [SerializeField]
        private GameObject m_PrefabItem;
        [SerializeField]
        private UIWrapContentEx m_WrapContent;
        [SerializeField]
        private GameObject m_ItemRoot;
        [SerializeField]
        private GameObject m_ContentRoot;
        [SerializeField]
        private GameObject m_ContentRootHasItem;
        /// <summary>
        /// Size of the cell pool. This is also the item count at which scrolling is turned on.
        /// </summary>
        [SerializeField]
        private int m_ItemCellCount = 4;
        /// <summary>
        /// Horizontal spacing used both to place the cells and as the wrap content's item size.
        /// </summary>
        [SerializeField]
        private int m_CellWidth = 221;

        /// <summary>
        /// Pooled cells, indexed by the wrapIndex that OnInitItem receives.
        /// </summary>
        private List<UI_Cell_MailItem> m_ListCell = new List<UI_Cell_MailItem>();

        /// <summary>
        /// Points at the shown mail's own ListItems list after Show, and is set to null by Hide.
        /// </summary>
        private List<ClientItemData> m_ListItemData = new List<ClientItemData>();

        private GameObject m_Obj;

        public Callback callBack;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        ClientMailData m_MailData;
        bool m_IsInitPrefab = false;
        /// <summary>
        /// Icon element that ClearTxIcon destroys when one is held.
        /// </summary>
        ImageAssetItem m_IconElem;

        #region UNITY_CALLBACK
        void Awake()
        {
            UIEventListener.Get(m_BtnBack).onClick = OnClickBtnBack;
            UIEventListener.Get(m_BtnDelete).onClick = OnClickBtnDelete;
            UIEventListener.Get(m_BtnGetItem).onClick = OnClickBtnGetItem;
        }

        void OnEnable()
        {
            // While enabled, a successful delete closes this view and a successful claim shows
            // rewards.
            Messenger<bool>.AddListener(EventID.OnMailDeleteRes, OnDeleteMailRes);
            Messenger<bool, long>.AddListener(EventID.OnMailGetItemRes, OnGetItemRes);

        }

        void OnDisable()
        {
            Messenger<bool>.RemoveListener(EventID.OnMailDeleteRes, OnDeleteMailRes);
            Messenger<bool, long>.RemoveListener(EventID.OnMailGetItemRes, OnGetItemRes);
        }
        #endregion

        #region PUBLIC
        public void Show(long mailID)
        {
            // The first Show builds the pool. The wrap is disabled during setup, its item size and
            // init callback are set, and cells are placed at x = i * m_CellWidth (0, 221, 442, 663
            // with the defaults).
            if (!m_IsInitPrefab)
            {
                m_IsInitPrefab = true;
                m_WrapContent.enabled = false;
                m_WrapContent.itemSize = m_CellWidth;
                m_WrapContent.onInitializeItem = OnInitItem;

                for (int i = 0, max1 = m_ItemCellCount; i < max1; ++i)
                {
                    GameObject go = NGUITools.AddChild(m_WrapContent.gameObject, m_PrefabItem);
                    go.SetActive(true);
                    go.transform.localPosition = new Vector3(m_CellWidth * i, 0.0f, 0.0f);
                    UI_Cell_MailItem elem = go.GetComponent<UI_Cell_MailItem>();
                    m_ListCell.Add(elem);
                }

                // Orders the newly added children by scroll position before first use.
                m_WrapContent.SortBasedOnScrollMovement();
            }
            m_MailData = ClientData.ClientMail.Singleton.GetMail(mailID);

            m_LabelVipLevel.cachedGameObject.SetActive(false);
            m_LabelTitle.text = m_MailData.Title;
            m_LabelContent.text = m_MailData.Content;
            // The same text goes to the plain label and the with-items label. The roots set below
            // decide which one is visible.
            m_LabelContetnHasItem.text = m_MailData.Content;
            m_LabelSenderName.text = m_MailData.SenderName;
            m_LabelSendTime.text = m_MailData.StrSendTime;

            if (m_MailData.HasItem && !m_MailData.IsGetItem)
            {
                if (m_SpritGetItem != null)
                {
                    m_SpritGetItem.color = new Color(1f, 1f, 1f, 1f);
                }
            }
            else
            {
                if (m_SpritGetItem != null)
                {
                    m_SpritGetItem.color = new Color(0f, 0f, 0f, 1f);
                }
            }

            if (m_MailData.HasItem)
            {
                m_ListItemData = m_MailData.ListItems;

                m_WrapContent.enabled = false;
                int count = m_ListItemData.Count;
                // With at least as many items as cells, the wrap scrolls over an index range from
                // 0 down to -(count-1). For example, 6 items give minIndex -5.
                if (count >= m_ItemCellCount)
                {
                    m_WrapContent.enabled = true;
                    m_WrapContent.maxIndex = 0;
                    m_WrapContent.minIndex = -count + 1;

                    for (int i = 0; i < m_ListCell.Count; ++i)
                    {
                        m_ListCell[i].cachedGameObject.SetActive(true);
                    }
                }
                else
                {
                    m_WrapContent.enabled = false;

                    // With fewer items than cells there is no scrolling, and cells at index count
                    // or above are turned off. For example, 2 items with 4 cells keep only cells 0
                    // and 1.
                    for (int i = 0, max = m_ListCell.Count; i < max; ++i)
                    {
                        if (i > count - 1)
                        {
                            m_ListCell[i].cachedGameObject.SetActive(false);
                        }
                        else
                        {
                            m_ListCell[i].cachedGameObject.SetActive(true);
                        }
                    }
                }
                m_ItemRoot.SetActive(true);
                m_ContentRootHasItem.SetActive(true);
                m_ContentRoot.SetActive(false);
                // Resets the panel and child positions only after the wrap's enabled state and the
                // active cells are settled.
                m_WrapContent.ResetPanelAndChildPos();
            }
            else
            {
                m_ItemRoot.SetActive(false);
                m_ContentRootHasItem.SetActive(false);
                m_ContentRoot.SetActive(true);
            }
            cachedGameObject.SetActive(true);


            // The open request is sent only for unread mail.
            if (!m_MailData.IsRead)
            {
                ClientData.ClientMail.Singleton.SendMsgMailOpen(m_MailData.MailID);
            }

            // A system mail (SenderID 0) hides the level label and gives the name a fixed color.
            if (m_MailData.SenderID == 0)
            {
                m_LabelSenderLevel.cachedGameObject.SetActive(false);
                m_LabelSenderName.color = new Color32(252, 61, 61, 255);
            }
            else
            {
                m_LabelSenderLevel.cachedGameObject.SetActive(true);
                // 设置发件人的等级
                m_LabelSenderLevel.text = string.Format("Lv.{0}", m_MailData.SenderLevel.ToString());

                // The name color depends on the sender's sex, and the level label copies it.
                m_LabelSenderName.color = FriendCommonDef.GetColorBySex(m_MailData.SenderSexType);
                m_LabelSenderLevel.color = m_LabelSenderName.color;
            }

            // The previous icon is released first. The texture is assigned whenever the load
            // callback fires, using the player's own server id together with the sender's id and
            // sex.
            ClearTxIcon();
            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientData.ClientPlayer.Singleton.RoleInfo.SereverID, m_MailData.SenderID, m_MailData.SenderSexType, (Common.PhotoItem _data) =>
            {
                m_TxIcon.mainTexture = _data.texture;
            });
        }

        /// <summary>
        /// Deactivates the view, drops the mail and item references, hides every cell and releases
        /// the icon.
        /// </summary>
        public void Hide()
        {
            cachedGameObject.SetActive(false);
            m_MailData = null;
            m_ListItemData = null;

            for (int i = 0, max = m_ListCell.Count; i < max; ++i)
            {
                m_ListCell[i].Hide();
            }

            ClearTxIcon();
        }
        #endregion

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        #region SCROLL_ITEM
        private void OnInitItem(GameObject go, int wrapIndex, int realIndex)
        {
            // Wrap realIndex values run from 0 down to -(count-1), so their absolute value is the
            // item index. For example, realIndex -3 shows item 3, and any index past the end hides
            // that cell.
            int index = Mathf.Abs(realIndex);
            if (index >= m_ListItemData.Count)
            {
                m_ListCell[wrapIndex].Hide();
                return;
            }
            m_ListCell[wrapIndex].Show(m_ListItemData[index], m_MailData.IsGetItem);
        }
        #endregion

        #region UI_Button
        /// <summary>
        /// Hides the view first, then tells the owner through callBack if one is set.
        /// </summary>
        private void OnClickBtnBack(GameObject go)
        {
            Hide();
            if (callBack != null)
            callBack();
        }

        private void OnClickBtnDelete(GameObject go)
        {
            // Unclaimed attachments block deletion with an OK-only notice. Otherwise a confirm
            // dialog sends the delete when OK is pressed.
            if (!m_MailData.IsGetItem && m_MailData.HasItem)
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
            ClientData.ClientMail.Singleton.SendMsgMailDelete(listMailIDs);
        }

        private void OnClickBtnGetItem(GameObject go)
        {
            if (!m_MailData.HasItem)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_HasNotItem"), null);
                return;
            }

            // An already claimed mail shows the same notice as a mail without attachments.
            if (m_MailData.IsGetItem)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_HasNotItem"), null);
                return;
            }

            // Sends the claim request. The reply reaches OnGetItemRes.
            ClientData.ClientMail.Singleton.SendMsgMailGetItem(m_MailData.MailID);
        }
        #endregion

        #region MESSAGE CALLBACK
        void OnDeleteMailRes(bool isOK)
        {
            if (isOK)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mail_Delete_Suc"), null);
                // A successful delete reuses the back path, so the view hides and callBack runs.
                OnClickBtnBack(null);
            }
        }

        void OnGetItemRes(bool isOK, long mailID)
        {
            if (isOK)
            {
                ClientMailData mail = ClientData.ClientMail.Singleton.GetMail(mailID);
                if (mail != null)
                {
                    // Builds the reward list from the mail named by mailID: item id, count and
                    // maturity timestamp.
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
                // The claimed look is a black sprite tint with no label effect.
                if (m_SpritGetItem != null)
                {
                    m_SpritGetItem.color = new Color(0f, 0f, 0f, 1f);
                    m_LabelGetItem.effectStyle = UILabel.Effect.None;
                }
                // Asks the wrap content to update all item cells.
                m_WrapContent.UpdateAllItem(false);
            }
        }
        #endregion
    }
}
