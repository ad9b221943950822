// A stand-in for the game's server (see GameServer.cs): the dance group, the family, the couple and
// the marriage.
using System.Collections.Generic;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        public const uint Code_CoupleTaken = 1;
        public const uint Code_NotInvited = 3;
        public const uint Code_AlreadyFamily = 4;
        public const uint Code_NotFamily = 5;
        public const uint Code_GroupNameUsed = 6;
        public const uint Code_InGroup = 7;
        public const uint Code_NoSuchGroup = 8;
        public const uint Code_NotLeader = 9;
        public const uint Code_NotApplied = 10;
        public const uint Code_NotCouple = 11;
        public const uint Code_DiaryCheckedIn = 12;
        public const uint Code_DiaryPostsUsed = 13;
        // The diary entries a role may post a day, as t_lovers_diary's row asks.
        public const uint DiaryPostsADay = 1;
        public const int DiaryPageSize = 10;
        // A group's price in gems, as t_sundry's CreateDGPrice row asks.
        public const uint GroupPrice = 10;

        /// <summary>A couple's diary: its check-ins and its entries, newest first.</summary>
        private class Diary
        {
            public readonly CoupleDiary Info = new CoupleDiary();
            public System.DateTime LastCheckInDay;
            public readonly List<LoverDiaryContent> Entries = new List<LoverDiaryContent>();
        }

        private class DanceGroup
        {
            public uint ID;
            public string Name;
            public uint LeaderID;
            public readonly List<uint> Members = new List<uint>();
            public readonly List<uint> Applicants = new List<uint>();
        }

        public partial class Role
        {
            // The love letters this role sent that are not answered yet, by their target.
            public readonly HashSet<uint> LettersTo = new HashSet<uint>();
            // The role's family members (the lover aside), and who invited it into theirs.
            public readonly List<uint> Family = new List<uint>();
            public readonly HashSet<uint> FamilyInvitesFrom = new HashSet<uint>();
            // The role's dance group, 0 when in none.
            public uint GroupID;
            // The diary entries the role asked to post on the day of DiaryPublishDay.
            public uint DiaryPublishCount;
            public System.DateTime DiaryPublishDay;
        }

        // Each couple, under both of its roles.
        private readonly Dictionary<uint, CCoupleInfo> m_Couples = new Dictionary<uint, CCoupleInfo>();
        private uint m_nNextCoupleID = 1;
        private readonly List<DanceGroup> m_Groups = new List<DanceGroup>();
        // Each couple's diary, by the couple's DB index.
        private readonly Dictionary<uint, Diary> m_Diaries = new Dictionary<uint, Diary>();

        partial void RegisterGroups()
        {
            OnRoleData(PushCouple);
            OnRoleData((session, role) =>
            {
                if (role.LoverID != 0)
                {
                    Send(session, DiarySync(role));
                }
            });
            OnRoleData((session, role) =>
            {
                if (role.GroupID != 0)
                {
                    Send(session, GroupSync(role));
                }
            });
            On<GameMsg_C2S_DanceGroup_Create>(GameMsgType.MSG_C2S_DanceGroup_Create, () => new GameMsg_C2S_DanceGroup_Create(), CreateDanceGroup);
            On<GameMsg_C2S_DanceGroup_GetList>(GameMsgType.MSG_C2S_DanceGroup_GetList, () => new GameMsg_C2S_DanceGroup_GetList(), GetDanceGroupList);
            On<GameMsg_C2S_DanceGroup_Apply>(GameMsgType.MSG_C2S_DanceGroup_Apply, () => new GameMsg_C2S_DanceGroup_Apply(), ApplyToDanceGroup);
            On<GameMsg_C2S_DanceGroup_ReplyApply>(GameMsgType.MSG_C2S_DanceGroup_ReplyApply, () => new GameMsg_C2S_DanceGroup_ReplyApply(), ReplyDanceGroupApply);
            On<GameMsg_C2S_RequestSingleList>(GameMsgType.MSG_C2S_RequestSingleList, GameMsg_C2S_RequestSingleList.CreateMsg, RequestSingleList);
            On<GameMsg_C2S_SendCoupleRequest>(GameMsgType.MSG_C2S_SendCoupleRequest, GameMsg_C2S_SendCoupleRequest.CreateMsg, SendCoupleRequest);
            On<GameMsg_C2S_CoupleDiary_GetContent>(GameMsgType.MSG_C2S_CoupleDiary_GetContent, GameMsg_C2S_CoupleDiary_GetContent.CreateMsg, GetDiaryContent);
            On<GameMsg_C2S_CoupleDiary_CheckIn>(GameMsgType.MSG_C2S_CoupleDiary_CheckIn, GameMsg_C2S_CoupleDiary_CheckIn.CreateMsg, DiaryCheckIn);
            On<GameMsg_C2S_CoupleDiary_Publish>(GameMsgType.MSG_C2S_CoupleDiary_Publish, GameMsg_C2S_CoupleDiary_Publish.CreateMsg, DiaryPublish);
            On<GameMsg_C2S_CoupleDiary_Post>(GameMsgType.MSG_C2S_CoupleDiary_Post, GameMsg_C2S_CoupleDiary_Post.CreateMsg, DiaryPost);
            On<GameMsg_C2S_GetFamilyInfo>(GameMsgType.MSG_C2S_GetFamilyInfo, GameMsg_C2S_GetFamilyInfo.CreateMsg, GetFamilyInfo);
            On<GameMsg_C2S_GetFamilyMemberSuggestionList>(GameMsgType.MSG_C2S_GetFamilyMemberSuggestionList, GameMsg_C2S_GetFamilyMemberSuggestionList.CreateMsg, GetFamilyMemberSuggestionList);
            On<GameMsg_C2S_FamilyApplication>(GameMsgType.MSG_C2S_FamilyApplication, GameMsg_C2S_FamilyApplication.CreateMsg, FamilyApplication);
            On<GameMsg_C2S_ProcessFamilyApplication>(GameMsgType.MSG_C2S_ProcessFamilyApplication, GameMsg_C2S_ProcessFamilyApplication.CreateMsg, ProcessFamilyApplication);
            On<GameMsg_C2S_DeleteFamilyMember>(GameMsgType.MSG_C2S_DeleteFamilyMember, GameMsg_C2S_DeleteFamilyMember.CreateMsg, DeleteFamilyMember);
        }

        private void PushCouple(Session session, Role role)
        {
            GameMSG_S2C_GetCoupleInfoResult info = new GameMSG_S2C_GetCoupleInfoResult();
            CCoupleInfo couple;
            if (m_Couples.TryGetValue(role.RoleID, out couple))
            {
                info.m_CoupleInfo = couple;
            }
            Send(session, info);
        }

        /// <summary>The roles, other than the asker's, that have no lover.</summary>
        private void RequestSingleList(Session session, GameMsg_C2S_RequestSingleList request)
        {
            GameMSG_S2C_RequestSingleListResult res = new GameMSG_S2C_RequestSingleListResult();
            foreach (Role role in Roles)
            {
                if (role != session.Role && role.LoverID == 0)
                {
                    res.m_listSingles.Add(new CSinglesInfo { m_nRoleID = role.RoleID, m_strName = role.Name, m_nSex = role.Sex, m_nLev = role.Level });
                }
            }
            Send(session, res);
        }

        /// <summary>
        /// Passes the love letter on to its target. The client offers no answer to a letter but a
        /// letter back: two singles who wrote to each other become a couple.
        /// </summary>
        private void SendCoupleRequest(Session session, GameMsg_C2S_SendCoupleRequest request)
        {
            Role sender = session.Role;
            Role target = RoleOf(request.m_nTargetID);
            if (target == null || target == sender)
            {
                Send(session, new GameMsg_S2C_SendCoupleRequestFail { m_nMsgCode = Code_NoSuchRole });
                return;
            }
            if (sender.LoverID != 0 || target.LoverID != 0)
            {
                Send(session, new GameMsg_S2C_SendCoupleRequestFail { m_nMsgCode = Code_CoupleTaken });
                return;
            }
            Send(session, new GameMSG_S2C_SendCoupleRequestSuc());
            SendTo(target.RoleID, new GameMsg_S2C_ReceiveCoupleRequest { m_nSenderID = sender.RoleID, m_strSenderName = sender.Name, m_nStyle = request.m_nStyle, m_strContent = request.m_strContent });
            if (target.LettersTo.Contains(sender.RoleID))
            {
                FormCouple(sender, target);
            }
            else
            {
                sender.LettersTo.Add(target.RoleID);
            }
        }

        private void FormCouple(Role a, Role b)
        {
            Role male = a.Sex == (byte)Sex_Type.Boy ? a : b;
            Role female = male == a ? b : a;
            CCoupleInfo couple = new CCoupleInfo
            {
                m_nDBIndexID = m_nNextCoupleID++,
                m_nMaleRoleID = male.RoleID,
                m_strMaleName = male.Name,
                m_nFemaleRoleID = female.RoleID,
                m_strFemaleName = female.Name,
                m_nCoupleDate = (uint)ServerTime(),
            };
            a.LoverID = b.RoleID;
            b.LoverID = a.RoleID;
            a.LettersTo.Clear();
            b.LettersTo.Clear();
            m_Couples[a.RoleID] = couple;
            m_Couples[b.RoleID] = couple;
            PushCoupleInfo(couple);
            // The new couple's baby (the baby's part, GameServer.Home.cs).
            SendTo(a.RoleID, BabiesOf(a));
            SendTo(b.RoleID, BabiesOf(b));
        }

        /// <summary>Sends the couple's info to both of its roles.</summary>
        private void PushCoupleInfo(CCoupleInfo couple)
        {
            GameMSG_S2C_PushCoupleInfo push = new GameMSG_S2C_PushCoupleInfo { m_CoupleInfo = couple };
            SendTo(couple.m_nMaleRoleID, push);
            SendTo(couple.m_nFemaleRoleID, push);
        }

        /// <summary>The diary of the role's couple (made when first asked for).</summary>
        private Diary DiaryOf(Role role)
        {
            CCoupleInfo couple = m_Couples[role.RoleID];
            Diary diary;
            if (!m_Diaries.TryGetValue(couple.m_nDBIndexID, out diary))
            {
                diary = m_Diaries[couple.m_nDBIndexID] = new Diary();
            }
            return diary;
        }

        /// <summary>The role's couple diary and the entries it asked to post today.</summary>
        private GameMsg_S2C_CoupleDiary_SynInfo DiarySync(Role role)
        {
            return new GameMsg_S2C_CoupleDiary_SynInfo { m_diary = DiaryOf(role).Info, m_nPublishCount = role.DiaryPublishDay == System.DateTime.UtcNow.Date ? role.DiaryPublishCount : 0 };
        }

        /// <summary>A page (from 1) of the couple's diary, newest first; an unknown couple's diary is empty.</summary>
        private void GetDiaryContent(Session session, GameMsg_C2S_CoupleDiary_GetContent request)
        {
            GameMsg_S2C_CoupleDiary_GetContentRes res = new GameMsg_S2C_CoupleDiary_GetContentRes();
            Diary diary;
            if (m_Diaries.TryGetValue(request.m_nCoupleID, out diary))
            {
                res.m_nMaxPage = (uint)((diary.Entries.Count + DiaryPageSize - 1) / DiaryPageSize);
                int first = ((int)request.m_nPage - 1) * DiaryPageSize;
                for (int i = System.Math.Max(first, 0); i < diary.Entries.Count && i < first + DiaryPageSize; i++)
                {
                    res.m_listContent.Add(diary.Entries[i]);
                }
            }
            Send(session, res);
        }

        /// <summary>
        /// Checks the role in, once a day; the couple's first check-in of a day counts the day.
        /// Both roles get the diary anew before the answer.
        /// </summary>
        private void DiaryCheckIn(Session session, GameMsg_C2S_CoupleDiary_CheckIn request)
        {
            Role role = session.Role;
            GameMsg_S2C_CoupleDiary_CheckInRes res = new GameMsg_S2C_CoupleDiary_CheckInRes();
            if (role.LoverID == 0)
            {
                res.m_nMsgCode = Code_NotCouple;
                Send(session, res);
                return;
            }
            Diary diary = DiaryOf(role);
            CoupleDiary info = diary.Info;
            bool male = m_Couples[role.RoleID].m_nMaleRoleID == role.RoleID;
            uint last = male ? info.m_nMaleCheckInTime : info.m_nFemaleCheckInTime;
            if (last != 0 && m_Epoch.AddSeconds(last).Date == System.DateTime.UtcNow.Date)
            {
                res.m_nMsgCode = Code_DiaryCheckedIn;
                Send(session, res);
                return;
            }
            if (male)
            {
                info.m_nMaleCheckInTime = (uint)ServerTime();
            }
            else
            {
                info.m_nFemaleCheckInTime = (uint)ServerTime();
            }
            if (diary.LastCheckInDay != System.DateTime.UtcNow.Date)
            {
                diary.LastCheckInDay = System.DateTime.UtcNow.Date;
                info.m_nCheckInCount++;
            }
            SendTo(role.LoverID, DiarySync(RoleOf(role.LoverID)));
            Send(session, DiarySync(role));
            Send(session, res);
        }

        /// <summary>Counts an entry toward the role's posts of the day, refused once they are used.</summary>
        private void DiaryPublish(Session session, GameMsg_C2S_CoupleDiary_Publish request)
        {
            Role role = session.Role;
            GameMsg_S2C_CoupleDiary_PublishRes res = new GameMsg_S2C_CoupleDiary_PublishRes();
            if (role.DiaryPublishDay != System.DateTime.UtcNow.Date)
            {
                role.DiaryPublishDay = System.DateTime.UtcNow.Date;
                role.DiaryPublishCount = 0;
            }
            if (role.LoverID == 0)
            {
                res.m_nMsgCode = Code_NotCouple;
            }
            else if (role.DiaryPublishCount >= DiaryPostsADay)
            {
                res.m_nMsgCode = Code_DiaryPostsUsed;
            }
            else
            {
                role.DiaryPublishCount++;
            }
            res.m_nPublishCount = role.DiaryPublishCount;
            Send(session, res);
        }

        /// <summary>Keeps the entry first in the couple's diary.</summary>
        private void DiaryPost(Session session, GameMsg_C2S_CoupleDiary_Post request)
        {
            GameMsg_S2C_CoupleDiary_PostRes res = new GameMsg_S2C_CoupleDiary_PostRes();
            if (session.Role.LoverID == 0)
            {
                res.m_nMsgCode = Code_NotCouple;
            }
            else
            {
                DiaryOf(session.Role).Entries.Insert(0, new LoverDiaryContent { RoleID = session.Role.RoleID, Time = (uint)ServerTime(), Content = request.m_strContent });
            }
            Send(session, res);
        }

        /// <summary>The asked role's family: its lover first, then its members.</summary>
        private void GetFamilyInfo(Session session, GameMsg_C2S_GetFamilyInfo request)
        {
            GameMsg_S2C_GetFamilyInfoRes res = new GameMsg_S2C_GetFamilyInfoRes { m_nRoleID = request.m_nRoleID };
            Role role = RoleOf(request.m_nRoleID);
            if (role == null)
            {
                res.m_nMsgCode = Code_NoSuchRole;
            }
            else
            {
                List<uint> members = new List<uint>(role.Family);
                if (role.LoverID != 0)
                {
                    members.Insert(0, role.LoverID);
                }
                foreach (uint id in members)
                {
                    Role member = RoleOf(id);
                    res.m_listMember.Add(new FamilyMemberInfo { m_nRoleID = id, m_strName = member.Name, m_nSex = member.Sex, m_bIsCouple = id == role.LoverID });
                }
            }
            Send(session, res);
        }

        /// <summary>The roles that the asker may invite: all others not in its family.</summary>
        private void GetFamilyMemberSuggestionList(Session session, GameMsg_C2S_GetFamilyMemberSuggestionList request)
        {
            GameMsg_S2C_GetFamilyMemberSuggestionListRes res = new GameMsg_S2C_GetFamilyMemberSuggestionListRes();
            foreach (Role role in Roles)
            {
                if (role != session.Role && !session.Role.Family.Contains(role.RoleID) && role.RoleID != session.Role.LoverID)
                {
                    res.m_listMemberInfo.Add(PlayerInfo(role));
                }
            }
            Send(session, res);
        }

        /// <summary>Passes the invitation into the asker's family on to the invited role.</summary>
        private void FamilyApplication(Session session, GameMsg_C2S_FamilyApplication request)
        {
            GameMsg_S2C_FamilyApplicationRes res = new GameMsg_S2C_FamilyApplicationRes { m_nRoleID = request.m_nRoleID };
            Role target = RoleOf(request.m_nRoleID);
            if (target == null || target == session.Role)
            {
                res.m_nMsgCode = Code_NoSuchRole;
            }
            else if (session.Role.Family.Contains(target.RoleID))
            {
                res.m_nMsgCode = Code_AlreadyFamily;
            }
            else
            {
                target.FamilyInvitesFrom.Add(session.Role.RoleID);
                SendTo(target.RoleID, new GameMsg_S2C_RecvFamilyApplication { m_Applicant = PlayerInfo(session.Role) });
            }
            Send(session, res);
        }

        /// <summary>
        /// The invited role's answer: taken, each joins the other's family. Both get the reply,
        /// each naming the other.
        /// </summary>
        private void ProcessFamilyApplication(Session session, GameMsg_C2S_ProcessFamilyApplication request)
        {
            Role self = session.Role;
            Role inviter = RoleOf(request.m_nRoleID);
            GameMsg_S2C_ProcessFamilyApplicationRes res = new GameMsg_S2C_ProcessFamilyApplicationRes { m_nRoleID = request.m_nRoleID, m_bAccept = request.m_bAccept };
            if (inviter == null || !self.FamilyInvitesFrom.Remove(inviter.RoleID))
            {
                res.m_nMsgCode = Code_NotInvited;
                Send(session, res);
                return;
            }
            if (request.m_bAccept && !self.Family.Contains(inviter.RoleID))
            {
                self.Family.Add(inviter.RoleID);
                inviter.Family.Add(self.RoleID);
            }
            Send(session, res);
            SendTo(inviter.RoleID, new GameMsg_S2C_ProcessFamilyApplicationRes { m_nRoleID = self.RoleID, m_bAccept = request.m_bAccept });
        }

        private void DeleteFamilyMember(Session session, GameMsg_C2S_DeleteFamilyMember request)
        {
            GameMsg_S2C_DeleteFamilyMemberRes res = new GameMsg_S2C_DeleteFamilyMemberRes { m_nRoleID = request.m_nRoleID };
            if (session.Role.Family.Remove(request.m_nRoleID))
            {
                RoleOf(request.m_nRoleID).Family.Remove(session.Role.RoleID);
            }
            else
            {
                res.m_nMsgCode = Code_NotFamily;
            }
            Send(session, res);
        }

        /// <summary>The role's group with its members, as the client keeps it (none: group 0).</summary>
        private GameMsg_S2C_DanceGroup_SyncInfo GroupSync(Role role)
        {
            GameMsg_S2C_DanceGroup_SyncInfo sync = new GameMsg_S2C_DanceGroup_SyncInfo();
            DanceGroup group = m_Groups.Find(g => g.ID == role.GroupID);
            if (group != null)
            {
                sync.m_nGroupID = group.ID;
                sync.m_strGroupName = group.Name;
                sync.m_DanceGroupInfo.BaseInfo = new DanceGroupBaseInfo { m_nID = group.ID, m_strName = group.Name, m_nLeaderRoleID = group.LeaderID, m_nLevel = 1 };
                foreach (uint id in group.Members)
                {
                    Role member = RoleOf(id);
                    sync.m_DanceGroupInfo.MemberList.Add(new DanceGroupMember { m_nRoleID = id, m_strName = member.Name, m_nSex = member.Sex });
                }
            }
            return sync;
        }

        private void CreateDanceGroup(Session session, GameMsg_C2S_DanceGroup_Create request)
        {
            GameMsg_S2C_DanceGroup_CreateRes res = new GameMsg_S2C_DanceGroup_CreateRes();
            string name = request.m_strName == null ? "" : request.m_strName.Trim();
            if (session.Role.GroupID != 0)
            {
                res.m_nMsgCode = Code_InGroup;
            }
            else if (name.Length == 0 || m_Groups.Exists(g => g.Name == name))
            {
                res.m_nMsgCode = Code_GroupNameUsed;
            }
            else if (!Spend(session.Role, MallCurrencyType.MallCurrencyType_Gem, GroupPrice))
            {
                res.m_nMsgCode = Code_NotEnoughMoney;
            }
            else
            {
                DanceGroup group = new DanceGroup { ID = (uint)m_Groups.Count + 1, Name = name, LeaderID = session.Role.RoleID };
                group.Members.Add(session.Role.RoleID);
                m_Groups.Add(group);
                session.Role.GroupID = group.ID;
            }
            Send(session, res);
            if (res.m_nMsgCode == Code_OK)
            {
                PushMoney(session);
                Send(session, GroupSync(session.Role));
            }
        }

        /// <summary>A page of the groups, and how many groups the asker has applied to.</summary>
        private void GetDanceGroupList(Session session, GameMsg_C2S_DanceGroup_GetList request)
        {
            GameMsg_S2C_DanceGroup_GetListRes res = new GameMsg_S2C_DanceGroup_GetListRes { m_nPage = request.m_nPage, m_nTotalCount = (uint)m_Groups.Count };
            int count = request.m_nCount == 0 ? m_Groups.Count : request.m_nCount;
            for (int i = request.m_nPage * count; i < m_Groups.Count && i < (request.m_nPage + 1) * count; i++)
            {
                DanceGroup group = m_Groups[i];
                res.m_listInfo.Add(new DanceGroupListInfo { m_nDanceGroupID = group.ID, m_strName = group.Name, m_strLeaderName = RoleOf(group.LeaderID).Name, m_nLevel = 1, m_nMemberCount = (uint)group.Members.Count });
            }
            res.m_nApplyCount = (byte)m_Groups.FindAll(g => g.Applicants.Contains(session.Role.RoleID)).Count;
            Send(session, res);
        }

        /// <summary>Keeps the application and tells the group's leader of it.</summary>
        private void ApplyToDanceGroup(Session session, GameMsg_C2S_DanceGroup_Apply request)
        {
            GameMsg_S2C_DanceGroup_ApplyRes res = new GameMsg_S2C_DanceGroup_ApplyRes();
            DanceGroup group = m_Groups.Find(g => g.ID == request.m_nDanceGroupID);
            if (session.Role.GroupID != 0)
            {
                res.m_nMsgCode = Code_InGroup;
            }
            else if (group == null)
            {
                res.m_nMsgCode = Code_NoSuchGroup;
            }
            else if (!group.Applicants.Contains(session.Role.RoleID))
            {
                group.Applicants.Add(session.Role.RoleID);
                SendTo(group.LeaderID, new GameMsg_S2C_DanceGroup_NotifyApply { m_nRoleID = session.Role.RoleID, m_strRoleName = session.Role.Name });
            }
            Send(session, res);
        }

        /// <summary>
        /// The leader's answer: a player taken in joins the group, and every member gets the
        /// group anew.
        /// </summary>
        private void ReplyDanceGroupApply(Session session, GameMsg_C2S_DanceGroup_ReplyApply request)
        {
            GameMsg_S2C_DanceGroup_ReplyApplyRes res = new GameMsg_S2C_DanceGroup_ReplyApplyRes { m_nRemoveRoleId = request.m_nRoleID };
            DanceGroup group = m_Groups.Find(g => g.LeaderID == session.Role.RoleID);
            Role applicant = RoleOf(request.m_nRoleID);
            if (group == null)
            {
                res.m_nMsgCode = Code_NotLeader;
            }
            else if (!group.Applicants.Remove(request.m_nRoleID))
            {
                res.m_nMsgCode = Code_NotApplied;
            }
            else if (request.m_bAllow && applicant.GroupID != 0)
            {
                res.m_nMsgCode = Code_InGroup;
            }
            Send(session, res);
            if (res.m_nMsgCode == Code_OK && request.m_bAllow)
            {
                applicant.GroupID = group.ID;
                group.Members.Add(applicant.RoleID);
                foreach (uint id in group.Members)
                {
                    SendTo(id, GroupSync(RoleOf(id)));
                }
            }
        }
    }
}
