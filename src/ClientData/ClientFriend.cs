using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's friends, black list and the friend requests waiting for an answer.
    /// FriendEvent tells the society screens to look again.
    /// </summary>
    public partial class ClientFriend : CSingleton<ClientFriend>, IClentDataProcesser
    {
        private List<FriendInfo> m_ListFriend = new List<FriendInfo>();
        private List<FriendInfo> m_ListBlack = new List<FriendInfo>();
        private List<FriendInfo> m_ListFriendApply = new List<FriendInfo>();

        public Action<bool> FriendEvent;

        /// <summary>
        /// Set when a request comes in while a stage loads, so the request window opens after.
        /// </summary>
        public bool IsShowApplyWndFinishLoadingStage;

        public List<FriendInfo> ListFriend
        {
            get { return m_ListFriend; }
        }

        public List<FriendInfo> ListBlack
        {
            get { return m_ListBlack; }
        }

        public List<FriendInfo> ListFriendApply
        {
            get { return m_ListFriendApply; }
        }

        public bool IsFriend(uint roleID)
        {
            return m_ListFriend.Exists(f => f.RoleID == roleID);
        }

        public bool IsInBlackList(uint roleID)
        {
            return m_ListBlack.Exists(f => f.RoleID == roleID);
        }

        /// <summary>
        /// The friends of a sex; Both gives them all.
        /// </summary>
        public List<FriendInfo> GetFriendListBySex(Sex_Type sex)
        {
            return sex == Sex_Type.Both ? new List<FriendInfo>(m_ListFriend) : m_ListFriend.FindAll(f => f.Sex == sex);
        }

        public bool HasNotApplyFriends()
        {
            return m_ListFriendApply.Count > 0;
        }

        public void ClearApplyQueue()
        {
            m_ListFriendApply.Clear();
            NotifyChange();
        }

        private void NotifyChange()
        {
            if (FriendEvent != null)
            {
                FriendEvent(false);
            }
        }

        public void RegisterMessage()
        {
            RegisterRequestMessage();
        }

        public void RemoveMessage()
        {
            RemoveRequestMessage();
        }

        public void ClearData()
        {
            m_ListFriend.Clear();
            m_ListBlack.Clear();
            m_ListFriendApply.Clear();
            IsShowApplyWndFinishLoadingStage = false;
        }

        public void Update()
        {
        }

        // The server's friend lists and the requests (ClientFriend.Requests.cs).
        partial void RegisterRequestMessage();
        partial void RemoveRequestMessage();
    }
}
