using System.Collections;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The friends page of the society window: the friend list or the black list, one wrapped
    /// cell a player, and the selected player's model. From a cell the player chats, adds a friend,
    /// deletes friends or takes a player off the black list.
    /// </summary>
    public class UI_Society_Friend : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Root;
        [SerializeField]
        private GameObject m_TagFriend;
        [SerializeField]
        private GameObject m_TagBlackList;
        [SerializeField]
        private GameObject m_NoFriend;
        [SerializeField]
        private GameObject m_Prefab_Cell;
        [SerializeField]
        private UIWrapContentHelper m_CellContent;
        [SerializeField]
        private UI_Society_Model m_ModelCtrl;

        /// <summary>Zero means no selection; GetData then picks the first player.</summary>
        private uint m_CurrentSelectRoleID;
        private UIFriendTagType m_TagType = UIFriendTagType.Friend;
        private List<UI_Cell_FriendInfo> m_ListCell = new List<UI_Cell_FriendInfo>();
        private List<FriendInfo> m_ListInfo = new List<FriendInfo>();
        private bool isShow;

        void Awake()
        {
            UIEventListener.Get(m_TagFriend).onClick = go => ChangeTag(UIFriendTagType.Friend);
            UIEventListener.Get(m_TagBlackList).onClick = go => ChangeTag(UIFriendTagType.BlackList);
            m_CellContent.onInitItem = OnInitializeItem;
        }

        public IEnumerator Show()
        {
            m_Root.SetActive(true);
            m_ModelCtrl.ShowUI();
            if (!isShow)
            {
                isShow = true;
                CSingleton<ClientFriend>.Singleton.FriendEvent += OnFriendEvent;
            }
            if (!m_CellContent.WasInitPrefab)
            {
                List<GameObject> listObj = m_CellContent.PrepareCell(m_Prefab_Cell);
                for (int i = 0, count = listObj.Count; i < count; ++i)
                {
                    UI_Cell_FriendInfo cell = listObj[i].GetComponent<UI_Cell_FriendInfo>();
                    m_ListCell.Add(cell);
                    cell.cachedGameObject.SetActive(false);
                }
            }
            // The prepared cells exist from the next frame.
            yield return null;
            GetData();
        }

        public void Hide()
        {
            if (m_Root.activeSelf)
                m_Root.SetActive(false);
            if (isShow)
            {
                isShow = false;
                CSingleton<ClientFriend>.Singleton.FriendEvent -= OnFriendEvent;
            }
            m_CurrentSelectRoleID = 0;
            m_ListInfo.Clear();
            m_ModelCtrl.HideModel();
            for (int i = 0, count = m_ListCell.Count; i < count; ++i)
                m_ListCell[i].Hide();
        }

        private void ChangeTag(UIFriendTagType tagType)
        {
            if (m_TagType == tagType)
                return;
            m_TagType = tagType;
            m_CurrentSelectRoleID = 0;
            GetData();
        }

        /// <summary>Online players first, then by level.</summary>
        private void GetData()
        {
            m_ListInfo = new List<FriendInfo>(m_TagType == UIFriendTagType.BlackList ? CSingleton<ClientFriend>.Singleton.ListBlack : CSingleton<ClientFriend>.Singleton.ListFriend);
            m_ListInfo.Sort((a, b) => a.IsOnline != b.IsOnline ? (a.IsOnline ? -1 : 1) : b.Level.CompareTo(a.Level));
            if (!m_ListInfo.Exists(f => f.RoleID == m_CurrentSelectRoleID))
                m_CurrentSelectRoleID = m_ListInfo.Count > 0 ? m_ListInfo[0].RoleID : 0;
            m_CellContent.SetItemRange(m_ListInfo.Count);
            m_CellContent.ResetChildPositions();
            m_NoFriend.SetActive(m_ListInfo.Count == 0);
            if (m_ListInfo.Count == 0)
                m_ModelCtrl.HideModel();
            else
                StartCoroutine(m_ModelCtrl.ShowModel(m_CurrentSelectRoleID));
        }

        private void OnFriendEvent(bool isApply)
        {
            if (isShow)
                GetData();
        }

        /// <summary>minIndex is the data index of the wrapped cell; past the list the cell hides.</summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex >= m_ListInfo.Count)
            {
                m_ListCell[wrapIndex].Hide();
                m_ListCell[wrapIndex].cachedGameObject.SetActive(false);
                return;
            }
            m_ListCell[wrapIndex].cachedGameObject.SetActive(true);
            m_ListCell[wrapIndex].Show(m_ListInfo[minIndex], this, m_TagType);
        }

        public bool IsSelected(uint roleId)
        {
            return m_CurrentSelectRoleID == roleId;
        }

        public void CellClickSelected(uint roleId)
        {
            if (m_CurrentSelectRoleID == roleId)
                return;
            m_CurrentSelectRoleID = roleId;
            StartCoroutine(m_ModelCtrl.ShowModel(roleId));
            for (int i = 0, count = m_ListCell.Count; i < count; ++i)
                m_ListCell[i].UpdateSelected();
        }

        public void CellClickFriendChat(FriendInfo info)
        {
            ChatParam chatParam = new ChatParam(info.RoleID, info.Name, info.VipLevel, info.IsHideVIP, info.Sex);
            UIManager.HideUIWnd(UIFlag.ui_society);
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat, UIFlag.ui_world, false, chatParam);
        }

        public void CellClickAddFriend(FriendInfo info)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(info.RoleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }
            CSingleton<ClientFriend>.Singleton.FriendApply(info.RoleID, info.Sex, info.Name);
        }

        public void DeleteFriends(List<uint> friendIDList)
        {
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("确定要删除好友吗？"), () =>
            {
                CSingleton<ClientFriend>.Singleton.DeleteFriends(friendIDList);
            });
        }

        public void OnClickDeleteBlackPlayer(FriendInfo info)
        {
            CSingleton<ClientFriend>.Singleton.RemoveBlackList(info.RoleID);
        }
    }
}
