using UnityGMClient;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{

    /// <summary>
    /// Contact cell in the private-chat list: shows a partner's name, avatar and unread count, and
    /// forwards select and close clicks to the chat window.
    /// </summary>
    public class UI_Cell_PrivRole : MonoBehaviour
    {
        public GameObject cachedGameObject
        {
            get
            {
                // Caches gameObject on first use so later accesses skip the engine lookup.
                if(m_Obj == null) { m_Obj = gameObject; }
                return m_Obj;
            }
        }

        [SerializeField]
        GameObject m_Selected;
        [SerializeField]
        UILabel m_LabelName;
        [SerializeField]
        UITexture m_TxIcon;
        [SerializeField]
        GameObject m_Close;

        [SerializeField]
        UILabel m_LabelNotReadCount;
        [SerializeField]
        GameObject notReadBg;

        GameObject m_Obj;
        ImageAssetItem m_IconElem;

        UI_ChatWnd m_ChatWnd;
        uint m_RoleID;
        PrivChatInfo privInfo;

        /// <summary>
        /// Rebinds this pooled cell to a new partner; every visual state is reset here because the
        /// cell may still show a previous partner.
        /// </summary>
        public void Show(PrivChatInfo privInfo, UI_ChatWnd chaWnd)
        {
            this.privInfo = privInfo;
            m_RoleID = privInfo.m_RoleID;
            m_ChatWnd = chaWnd;

            m_LabelName.text = privInfo.m_Name;

            // Clears any old avatar before the new load starts, so a reused cell does not briefly
            // show the previous partner's face.
            ClearTxIcon();
            UIEventListener.Get(m_Close).onClick = OnClickBtnClose;
            // The texture arrives through a callback; if the cell is rebound before it fires, the
            // late texture can land on the new partner's cell.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, privInfo.m_RoleID, privInfo.m_Sex, (_data) => {
                m_TxIcon.mainTexture = _data.texture;
            });

            cachedGameObject.SetActive(true);

            if(m_ChatWnd.IsSelected(privInfo.m_RoleID))
            {
                m_Selected.SetActive(true);
            }
            else
            {
                m_Selected.SetActive(false);
            }

            // The open conversation counts as read, so its badge stays hidden while messages
            // arrive.
            if (m_ChatWnd.m_NowPrivRoleID == m_RoleID)
            {
                privInfo.readCount = privInfo.m_ListChat.Count;
            }
            UpdateReadCount();
        }

        void UpdateReadCount()
        {
            // Unread is total messages minus those already seen, e.g. 15 messages with readCount
            // 12 gives a badge of 3.
            int readCount = privInfo.m_ListChat.Count - privInfo.readCount;
            if (readCount > 0)
            {
                notReadBg.SetActive(true);
                // Caps the badge text so large counts fit, e.g. 150 unread shows as 99+.
                m_LabelNotReadCount.text = readCount > 99 ? "99+" : readCount.ToString();
            }
            else
            {
                notReadBg.SetActive(false);
                m_LabelNotReadCount.text = "";
            }
        }

        public void Hide()
        {
            ClearTxIcon();
            // Dropping the window reference makes clicks on a hidden cell do nothing.
            m_ChatWnd = null;
            cachedGameObject.SetActive(false);
        }
        void ClearTxIcon()
        {
            if(m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;

                m_TxIcon.mainTexture = null;
            }
        }

        void OnClick()
        {
            if (m_ChatWnd != null)
            {
                m_ChatWnd.OnClickPrivChatRole(m_RoleID);
                // Marks everything read only after the window has switched to this partner.
                privInfo.readCount = privInfo.m_ListChat.Count;
                UpdateReadCount();
            }
        }

        public void OnClickBtnClose(GameObject go)
        {
            if (m_ChatWnd != null)
            {
                m_ChatWnd.OnClickPrivChatClose(m_RoleID);
            }
        }
    }
}
