using System.Collections.Generic;
using Common.Messenger;
using Modules.UI;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The friend lists as the server sends them, and the requests about friends; each answer
    /// is kept and broadcast for the windows.
    /// </summary>
    public partial class ClientFriend
    {
        partial void RegisterRequestMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgSyncFriendList(OnPushMsgSyncFriendList);
            Common.AppInterface.ClientHandle.RegPushMsgReceiveFriendApply(OnPushMsgReceiveFriendApply);
            Messenger.AddListener("ShowFriendAppltTipWnd", ShowApplyBox);
        }

        partial void RemoveRequestMessage()
        {
            Common.AppInterface.ClientHandle.RemoveFriendRegisterMsg();
            Messenger.RemoveListener("ShowFriendAppltTipWnd", ShowApplyBox);
        }

        /// <summary>
        /// The request box asks about the first request waiting; while a stage loads, the loading
        /// window asks again when it ends.
        /// </summary>
        private void ShowApplyBox()
        {
            if (m_ListFriendApply.Count == 0)
                return;
            if (UI_LoadingWnd.isLoading)
                IsShowApplyWndFinishLoadingStage = true;
            else
                UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_friend_apply_box, UIFlag.none, false, m_ListFriendApply[0]);
        }

        private void OnPushMsgSyncFriendList(GameMsg_S2C_SyncFriendList msg)
        {
            m_ListFriend = msg.m_listFriend;
            m_ListBlack = msg.m_listBlack;
            m_ListFriendApply = msg.m_listApply;
            NotifyChange();
        }

        private void OnPushMsgReceiveFriendApply(GameMsg_S2C_ReceiveFriendApply msg)
        {
            m_ListFriendApply.RemoveAll(f => f.RoleID == msg.m_Applicant.RoleID);
            m_ListFriendApply.Add(msg.m_Applicant);
            Messenger.Broadcast("ShowFriendAppltTipWnd");
            NotifyChange();
        }

        public void FriendApply(uint roleID, Sex_Type sex, string name)
        {
            BatchFriendApply(new List<uint>() { roleID });
        }

        public void BatchFriendApply(List<uint> roleIDs)
        {
            Common.AppInterface.ClientHandle.SendMsgFriendApply(roleIDs, (GameMsg_S2C_FriendApplyRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            });
        }

        public void FriendAcceptApply(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgAcceptApplication(roleID, (GameMsg_S2C_AcceptApplicationSuc r) =>
            {
                FriendInfo info = m_ListFriendApply.Find(f => f.RoleID == roleID);
                m_ListFriendApply.Remove(info);
                if (info != null && !IsFriend(roleID))
                {
                    m_ListFriend.Add(info);
                }
                Messenger<GameMsg_S2C_AcceptApplicationSuc>.Broadcast("FriendApplyBoxWndAccepySuc", r);
                Messenger<uint>.Broadcast("OnFriendAcceptApplySuc", roleID);
                NotifyChange();
            }, (GameMsg_S2C_AcceptApplicationFail r) =>
            {
                Messenger<GameMsg_S2C_AcceptApplicationFail>.Broadcast("FriendApplyBoxWndAccepyFail", r);
            });
        }

        /// <summary>
        /// Takes (or, with false, turns down) every request waiting.
        /// </summary>
        public void FriendAcceptAll(bool accept = true)
        {
            List<FriendInfo> applicants = new List<FriendInfo>(m_ListFriendApply);
            for (int i = 0; i < applicants.Count; i++)
            {
                if (accept)
                    FriendAcceptApply(applicants[i].RoleID);
                else
                    FriendRefuseApply(applicants[i].RoleID);
            }
            if (accept)
                Messenger.Broadcast("OnFriendAcceptApplyAll");
        }

        public void DeleteFriends(List<uint> roleIDs)
        {
            Common.AppInterface.ClientHandle.SendMsgDeleteFriend(roleIDs, (GameMsg_S2C_DeleteFriendRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                m_ListFriend.RemoveAll(f => r.m_listRoleID.Contains(f.RoleID));
                NotifyChange();
            });
        }

        public void RemoveBlackList(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgRemoveBlackList(roleID, (GameMsg_S2C_RemoveBlackListRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                m_ListBlack.RemoveAll(f => f.RoleID == r.m_nRoleID);
                NotifyChange();
            });
        }

        public void FriendRefuseApply(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgRefuseApplication(roleID, (GameMsg_S2C_RefuseApplicaion r) =>
            {
                FriendInfo info = m_ListFriendApply.Find(f => f.RoleID == roleID);
                m_ListFriendApply.Remove(info);
                Messenger<GameMsg_S2C_RefuseApplicaion>.Broadcast("FriendApplyBoxWndRefuseRes", r);
                Messenger<bool, uint, string>.Broadcast("OnFriendRefuseApplyRes", true, roleID, info != null ? info.Name : "");
                NotifyChange();
            });
        }

        public void FriendFindPlayer(GameMsg_C2S_FindPlayer msg)
        {
            Common.AppInterface.ClientHandle.SendMsgFindPlayer(msg, (GameMsg_S2C_FindPlayerRes r) =>
            {
                Messenger<GameMsg_S2C_FindPlayerRes>.Broadcast("OnFriendFindPlayerSuc", r);
            });
        }

        public void GetRecommendFriend(bool refresh, CFindRecommondCondition condition)
        {
            Common.AppInterface.ClientHandle.SendMsgGetRecommendFriends(refresh, condition, (GameMsg_S2C_GetRecommendFriendsResult r) =>
            {
                Messenger<GameMsg_S2C_GetRecommendFriendsResult>.Broadcast(Constants.ModEvent.EventID.OnGetRecommendFriendsRes, r);
            });
        }

        public void SendMsgChangeComment(uint friendID, string comment)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeFriendComment(friendID, comment, (GameMsg_S2C_ChangeFriendCommentRes r) =>
            {
                FriendInfo info = m_ListFriend.Find(f => f.RoleID == friendID);
                if (r.m_nMsgCode == 0 && info != null)
                {
                    info.Comment = comment;
                    NotifyChange();
                }
            });
        }
    }
}
