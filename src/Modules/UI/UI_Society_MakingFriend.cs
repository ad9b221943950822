using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The making-friend tab of the social window: the players the server recommends (as the
    /// filter window last asked, else anyone), each with an add button, a button that asks them
    /// all, a refresh, the filter and the search window.
    /// </summary>
    public class UI_Society_MakingFriend : MonoBehaviour
    {
        [SerializeField] private GameObject m_Root;
        [SerializeField] private GameObject m_BtnRefresh;
        [SerializeField] private GameObject m_BtnApplyAll;
        [SerializeField] private GameObject m_BtnFiltrate;
        [SerializeField] private GameObject m_BtnSearch;
        [SerializeField] private GameObject m_NoPlayer;
        [SerializeField] private List<UI_Cell_MakingFriend> m_ListCell = new List<UI_Cell_MakingFriend>();

        private List<BasePlayerInfo> m_Players = new List<BasePlayerInfo>();
        private bool isShow;

        void Awake()
        {
            UIEventListener.Get(m_BtnRefresh).onClick = go => CSingleton<ClientFriend>.Singleton.GetRecommendFriend(true, null);
            UIEventListener.Get(m_BtnApplyAll).onClick = OnClickApplyAll;
            UIEventListener.Get(m_BtnFiltrate).onClick = go => UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_friend_filtrate, UIFlag.none, false, null, UIFlag.ui_society);
            UIEventListener.Get(m_BtnSearch).onClick = go => UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_search_friend, UIFlag.none, false, null, UIFlag.ui_society);
        }

        public IEnumerator Show()
        {
            m_Root.SetActive(true);
            if (!isShow)
            {
                isShow = true;
                Messenger<GameMsg_S2C_GetRecommendFriendsResult>.AddListener(Constants.ModEvent.EventID.OnGetRecommendFriendsRes, OnGetRecommendFriendsRes);
            }
            yield return null;
            CSingleton<ClientFriend>.Singleton.GetRecommendFriend(false, null);
        }

        public void Hide()
        {
            if (m_Root.activeSelf)
                m_Root.SetActive(false);
            if (isShow)
            {
                isShow = false;
                Messenger<GameMsg_S2C_GetRecommendFriendsResult>.RemoveListener(Constants.ModEvent.EventID.OnGetRecommendFriendsRes, OnGetRecommendFriendsRes);
            }
            m_Players.Clear();
        }

        /// <summary>
        /// Shows the players recommended, friends and the black list left out, as many as there
        /// are cells.
        /// </summary>
        private void OnGetRecommendFriendsRes(GameMsg_S2C_GetRecommendFriendsResult res)
        {
            ClientFriend friend = CSingleton<ClientFriend>.Singleton;
            m_Players = res.m_listPlayer.FindAll(p => !friend.IsFriend(p.m_nRoleID) && !friend.IsInBlackList(p.m_nRoleID));
            if (m_Players.Count > m_ListCell.Count)
            {
                m_Players.RemoveRange(m_ListCell.Count, m_Players.Count - m_ListCell.Count);
            }
            for (int i = 0; i < m_ListCell.Count; i++)
            {
                if (i < m_Players.Count)
                    m_ListCell[i].Show(m_Players[i], this);
                else
                    m_ListCell[i].Hide();
            }
            m_NoPlayer.SetActive(m_Players.Count == 0);
            m_BtnApplyAll.SetActive(m_Players.Count > 0);
        }

        public void ApplyFriend(BasePlayerInfo info)
        {
            CSingleton<ClientFriend>.Singleton.FriendApply(info.m_nRoleID, (Sex_Type)info.m_nSex, info.m_strName);
        }

        private void OnClickApplyAll(GameObject go)
        {
            CSingleton<ClientFriend>.Singleton.BatchFriendApply(m_Players.ConvertAll(p => p.m_nRoleID));
        }

        public void ShowRoleInfo(uint roleID)
        {
            UI_OtherPlayerInfoNewWnd.Create(UIFlag.ui_society, roleID, UIFlag.none);
        }
    }
}
