// A stand-in for the game's server (see GameServer.cs): friends, chat and mail. A friend request
// and a private line pass to the other player's connection, a world line to every connection; the
// friend lists go to both sides after each change. Each role gets one welcome mail with an item.
using System.Collections.Generic;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        public const uint Code_NoSuchPlayer = 1;
        public const uint Code_NoSuchMail = 1;
        /// <summary>The welcome mail's item (a row of the shipped item table).</summary>
        public const uint WelcomeItemType = 1;
        private long m_nNextMailID = 1;

        public partial class Role
        {
            public readonly List<uint> Friends = new List<uint>();
            public readonly List<uint> Black = new List<uint>();
            /// <summary>The roles whose friend requests wait for this role's answer.</summary>
            public readonly List<uint> Applicants = new List<uint>();
            public List<CMailInfo> Mails;
        }

        partial void RegisterSocial()
        {
            OnRoleData((session, role) => Send(session, FriendList(role)));
            OnRoleData(PushMails);
            On<GameMsg_C2S_GetRecommendFriends>(GameMsgType.MSG_C2S_GetRecommendFriends, GameMsg_C2S_GetRecommendFriends.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetRecommendFriendsResult res = new GameMsg_S2C_GetRecommendFriendsResult();
                foreach (Role role in Roles)
                {
                    if (role != session.Role && !session.Role.Friends.Contains(role.RoleID) && (request.m_Condition.m_nSex == (byte)Sex_Type.Both || request.m_Condition.m_nSex == role.Sex))
                    {
                        res.m_listPlayer.Add(PlayerInfo(role));
                    }
                }
                Send(session, res);
            });
            On<GameMsg_C2S_FindPlayer>(GameMsgType.MSG_C2S_FindPlayer, GameMsg_C2S_FindPlayer.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_FindPlayerRes res = new GameMsg_S2C_FindPlayerRes();
                foreach (Role role in FindPlayers(session.Role, request.m_FindPlayerCondition))
                {
                    res.m_listFindPlayer.Add(PlayerInfo(role));
                }
                Send(session, res);
            });
            On<GameMsg_C2S_FriendApply>(GameMsgType.MSG_C2S_FriendApply, GameMsg_C2S_FriendApply.CreateMsg, FriendApply);
            On<GameMsg_C2S_AcceptApplication>(GameMsgType.MSG_C2S_AcceptApplication, GameMsg_C2S_AcceptApplication.CreateMsg, (session, request) =>
            {
                Role role = session.Role;
                Role applicant = RoleOf(request.m_nRoleID);
                if (!role.Applicants.Remove(request.m_nRoleID) || applicant == null)
                {
                    Send(session, new GameMsg_S2C_AcceptApplicationFail());
                    return;
                }
                AddFriend(role, applicant.RoleID);
                AddFriend(applicant, role.RoleID);
                applicant.Applicants.Remove(role.RoleID);
                Send(session, new GameMsg_S2C_AcceptApplicationSuc());
                SyncFriendLists(role, applicant);
            });
            On<GameMsg_C2S_RefuseApplication>(GameMsgType.MSG_C2S_RefuseApplication, GameMsg_C2S_RefuseApplication.CreateMsg, (session, request) =>
            {
                session.Role.Applicants.Remove(request.m_nRoleID);
                Send(session, new GameMsg_S2C_RefuseApplicaion());
            });
            On<GameMsg_C2S_DeleteFriend>(GameMsgType.MSG_C2S_DeleteFriend, GameMsg_C2S_DeleteFriend.CreateMsg, (session, request) =>
            {
                Role role = session.Role;
                GameMsg_S2C_DeleteFriendRes res = new GameMsg_S2C_DeleteFriendRes();
                List<Role> others = new List<Role>();
                foreach (uint id in request.m_listRoleID)
                {
                    if (role.Friends.Remove(id))
                    {
                        res.m_listRoleID.Add(id);
                        Role other = RoleOf(id);
                        other.Friends.Remove(role.RoleID);
                        others.Add(other);
                    }
                }
                Send(session, res);
                SyncFriendLists(role, others.ToArray());
            });
            On<GameMsg_C2S_RemoveBlackList>(GameMsgType.MSG_C2S_RemoveBlackList, GameMsg_C2S_RemoveBlackList.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_RemoveBlackListRes res = new GameMsg_S2C_RemoveBlackListRes();
                res.m_nRoleID = request.m_nRoleID;
                res.m_nMsgCode = session.Role.Black.Remove(request.m_nRoleID) ? Code_OK : Code_NoSuchPlayer;
                Send(session, res);
            });
            On<GameMsg_C2S_GetOtherPlayerInfo>(GameMsgType.MSG_C2S_GetOtherPlayerInfo, GameMsg_C2S_GetOtherPlayerInfo.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetOtherPlayerInfoRes res = new GameMsg_S2C_GetOtherPlayerInfoRes();
                Role role = RoleOf(request.m_nRoleID);
                if (role != null)
                {
                    res.m_Info = new OtherPlayerInfo { RoleID = role.RoleID, Name = role.Name, RoleSex = (Sex_Type)role.Sex, ModelID = role.ModelID, Level = role.Level, IsOnline = SessionOf(role.RoleID) != null, CoupleID = role.LoverID };
                    res.m_Info.BaseInfo = PlayerInfo(role);
                }
                Send(session, res);
            });
            On<GameMsg_C2S_Chat>(GameMsgType.MSG_C2S_Chat, GameMsg_C2S_Chat.CreateMsg, Chat);
            On<GameMsg_C2S_Mail_Read>(GameMsgType.MSG_C2S_Mail_Read, GameMsg_C2S_Mail_Read.CreateMsg, (session, request) =>
            {
                CMailInfo mail = session.Role.Mails.Find(m => m.m_nID == request.m_nID);
                if (mail != null && mail.m_nState == (byte)eMailState.EMailState_Unread)
                {
                    mail.m_nState = (byte)eMailState.EMailState_Read;
                }
                Send(session, new GameMsg_S2C_Mail_ReadRes { m_nMsgCode = mail == null ? Code_NoSuchMail : Code_OK });
            });
            On<GameMsg_C2S_Mail_GetItem>(GameMsgType.MSG_C2S_Mail_GetItem, GameMsg_C2S_Mail_GetItem.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                bool taken = TakeMailItems(session.Role, session.Role.Mails.Find(m => m.m_nID == request.m_nID), update);
                if (taken)
                {
                    Send(session, update);
                }
                Send(session, new GameMsg_S2C_Mail_GetItemRes { m_nMsgCode = taken ? Code_OK : Code_NoSuchMail });
            });
            On<GameMsg_C2S_Mail_GetAllItems>(GameMsgType.MSG_C2S_Mail_GetAllItems, GameMsg_C2S_Mail_GetAllItems.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                GameMsg_S2C_Mail_GetAllItemsRes res = new GameMsg_S2C_Mail_GetAllItemsRes();
                foreach (CMailInfo mail in session.Role.Mails)
                {
                    if (TakeMailItems(session.Role, mail, update))
                    {
                        res.m_listIDs.Add(mail.m_nID);
                    }
                }
                Send(session, update);
                Send(session, res);
            });
            On<GameMsg_C2S_Mail_Delete>(GameMsgType.MSG_C2S_Mail_Delete, GameMsg_C2S_Mail_Delete.CreateMsg, (session, request) =>
            {
                session.Role.Mails.RemoveAll(m => request.m_listIDs.Contains(m.m_nID));
                Send(session, new GameMsg_S2C_Mail_DeleteRes());
            });
        }

        /// <summary>By id or by name the one role (never the asker); by sex the others of that sex
        /// (Both for all).</summary>
        private List<Role> FindPlayers(Role asker, FindPlayerCondition condition)
        {
            List<Role> found = new List<Role>();
            foreach (Role role in Roles)
            {
                bool match;
                switch ((FindPlayerType)condition.m_nType)
                {
                    case FindPlayerType.FindPlayerByRoleID: match = role.RoleID == condition.m_nRoleId; break;
                    case FindPlayerType.FindPlayerByName: match = role.Name == condition.m_strRoleName; break;
                    default: match = condition.m_nSex == (byte)Sex_Type.Both || condition.m_nSex == role.Sex; break;
                }
                if (match && role != asker)
                {
                    found.Add(role);
                }
            }
            return found;
        }

        /// <summary>Each role asked, that is not the asker nor a friend yet, gets the request.</summary>
        private void FriendApply(Session session, GameMsg_C2S_FriendApply request)
        {
            Role role = session.Role;
            foreach (uint id in request.m_listRoleID)
            {
                Role other = RoleOf(id);
                if (other == null || other == role || other.Friends.Contains(role.RoleID))
                {
                    continue;
                }
                if (!other.Applicants.Contains(role.RoleID))
                {
                    other.Applicants.Add(role.RoleID);
                }
                GameMsg_S2C_ReceiveFriendApply apply = new GameMsg_S2C_ReceiveFriendApply();
                apply.m_Applicant = FriendOf(role.RoleID);
                SendTo(other.RoleID, apply);
            }
            Send(session, new GameMsg_S2C_FriendApplyRes());
        }

        private static void AddFriend(Role role, uint friendID)
        {
            if (!role.Friends.Contains(friendID))
            {
                role.Friends.Add(friendID);
            }
        }

        private void SyncFriendLists(Role role, params Role[] others)
        {
            SendTo(role.RoleID, FriendList(role));
            foreach (Role other in others)
            {
                SendTo(other.RoleID, FriendList(other));
            }
        }

        private GameMsg_S2C_SyncFriendList FriendList(Role role)
        {
            GameMsg_S2C_SyncFriendList list = new GameMsg_S2C_SyncFriendList();
            role.Friends.ForEach(id => list.m_listFriend.Add(FriendOf(id)));
            role.Black.ForEach(id => list.m_listBlack.Add(FriendOf(id)));
            role.Applicants.ForEach(id => list.m_listApply.Add(FriendOf(id)));
            return list;
        }

        private FriendInfo FriendOf(uint roleID)
        {
            Role role = RoleOf(roleID);
            return new FriendInfo { RoleID = role.RoleID, Name = role.Name, Sex = (Sex_Type)role.Sex, Level = role.Level, IsOnline = SessionOf(roleID) != null };
        }

        /// <summary>
        /// The sender has its answer; the line goes to everyone (world), or to the receiver and the
        /// sender (private).
        /// </summary>
        private void Chat(Session session, GameMsg_C2S_Chat request)
        {
            eChatChannel channel = (eChatChannel)request.m_nChannel;
            Role receiver = channel == eChatChannel.Private ? RoleOf(request.m_nReceiverID) : null;
            bool known = channel == eChatChannel.World || receiver != null;
            Send(session, new GameMsg_S2C_ChatRes { m_nMsgCode = known ? Code_OK : Code_NoSuchPlayer });
            if (!known)
            {
                return;
            }
            GameMsg_S2C_Chat line = new GameMsg_S2C_Chat();
            line.m_nChannel = request.m_nChannel;
            line.m_nHornType = request.m_nHornType;
            line.m_nReceiverID = request.m_nReceiverID;
            line.m_strContent = request.m_strContent;
            line.m_bIsVoice = request.m_bIsVoice;
            line.m_Sender = PlayerInfo(session.Role);
            if (receiver == null)
            {
                SendToAll(line);
                return;
            }
            SendTo(receiver.RoleID, line);
            if (receiver != session.Role)
            {
                Send(session, line);
            }
        }

        /// <summary>The role's mails; the first time, its welcome mail with one item.</summary>
        private void PushMails(Session session, Role role)
        {
            if (role.Mails == null)
            {
                CMailInfo welcome = new CMailInfo { m_nID = m_nNextMailID++, m_strTitle = "Welcome", m_strContent = "Welcome to the dance floor: a gift to start with.", m_nSendTime = (uint)ServerTime() };
                welcome.m_listItems.Add(new RewardItemElem { m_nItemID = WelcomeItemType, m_nCount = 1 });
                role.Mails = new List<CMailInfo> { welcome };
            }
            GameMsg_S2C_Mail_Sync sync = new GameMsg_S2C_Mail_Sync();
            sync.list.AddRange(role.Mails);
            Send(session, sync);
        }

        /// <summary>A mail's items go into the bag once; false when there is no such mail, it has
        /// none or they were taken.</summary>
        private bool TakeMailItems(Role role, CMailInfo mail, GameMsg_S2C_Item_Update update)
        {
            if (mail == null || mail.m_listItems.Count == 0 || mail.m_nState == (byte)eMailState.EMailState_GotItem)
            {
                return false;
            }
            foreach (RewardItemElem item in mail.m_listItems)
            {
                AddItem(role, item.m_nItemID, item.m_nCount, update);
            }
            mail.m_nState = (byte)eMailState.EMailState_GotItem;
            return true;
        }
    }
}
