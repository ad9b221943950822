using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's dance group. DanceRegimentEvent tells the group screens' red points to look
    /// again.
    /// </summary>
    public partial class ClientDanceRegiment : CSingleton<ClientDanceRegiment>, IClentDataProcesser
    {
        public Action<bool> DanceRegimentEvent;

        /// <summary>
        /// The scene of the dance group's room (stage 60001).
        /// </summary>
        public static string DanceGroupStageName
        {
            get { return Config_t_scene.Singleton.GetConfig(60001).f_Resources; }
        }

        /// <summary>
        /// The name of the player's group, empty when in none.
        /// </summary>
        public string SelfDGName { get; private set; }

        /// <summary>
        /// The id of the player's group, 0 when in none.
        /// </summary>
        public uint SelfDGID { get; private set; }

        public bool IsJoinDanceGroup
        {
            get { return SelfDGID != 0; }
        }

        /// <summary>
        /// The player's group with its members and posts, as the last group sync told; null
        /// before the first sync.
        /// </summary>
        public DanceGroupInfo CurrDanceGroupInfo { get; private set; }

        public int CurrMemberCount
        {
            get { return CurrDanceGroupInfo != null ? CurrDanceGroupInfo.MemberList.Count : 0; }
        }

        public DanceGroupMember LeaderInfo
        {
            get { return CurrDanceGroupInfo != null ? CurrDanceGroupInfo.GetMember(CurrDanceGroupInfo.BaseInfo.m_nLeaderRoleID) : null; }
        }

        /// <summary>
        /// The groups the player has applied to, as the last self apply list reply told.
        /// </summary>
        public List<DanceGroupListInfo> SelfApplyList = new List<DanceGroupListInfo>();

        /// <summary>
        /// Set when the server tells that the player was put out of their group while away; the
        /// world tells them once it is loaded.
        /// </summary>
        private bool m_bKickedOut;

        /// <summary>
        /// Whether the player may still pray to the group's god today; cleared once they pray.
        /// </summary>
        public bool NowCanPay;

        /// <summary>
        /// The members who have prayed, as the last pray info told.
        /// </summary>
        public List<uint> CurrPrayRoleIdList = new List<uint>();

        /// <summary>
        /// The players waiting on the group's answer: each apply the server tells of adds one,
        /// each withdrawn apply takes one off, each answer takes its player off. Changes are told
        /// as "DanceGroupApplicants".
        /// </summary>
        public readonly List<GameMsg_S2C_DanceGroup_NotifyApply> Applicants = new List<GameMsg_S2C_DanceGroup_NotifyApply>();

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        private static DanceGroupMsgProcesser DanceGroupHandle { get { return ClientHandle.DanceGroupHandle; } }

        public ClientDanceRegiment()
        {
            SelfDGName = "";
        }

        public void ShowKickedOutTips()
        {
            if (m_bKickedOut)
            {
                m_bKickedOut = false;
                UIMessageMgr.ShowMessageTips(Localization.Get("你已被移出舞团"));
            }
        }

        public bool HavePlayersInAskList()
        {
            return IsJoinDanceGroup && Applicants.Count > 0;
        }

        private void OnNotifyApply(GameMsg_S2C_DanceGroup_NotifyApply msg)
        {
            Applicants.Add(msg);
            Messenger.Broadcast("DanceGroupApplicants");
        }

        private void OnNotifyCancelApply(GameMsg_S2C_DanceGroup_NotifyCancelApply msg)
        {
            if (Applicants.Count > 0)
            {
                Applicants.RemoveAt(0);
            }
            Messenger.Broadcast("DanceGroupApplicants");
        }

        public bool CanPray()
        {
            return IsJoinDanceGroup && NowCanPay;
        }

        /// <summary>
        /// The answer is kept and told as EMessengerType.GetPrayInfoRes.
        /// </summary>
        public void SendMsgGetPrayInfo(GameMsg_C2S_God_GetPrayInfo msg)
        {
            ClientHandle.SendMsgGod_GetPrayInfo(msg, (GameMsg_S2C_God_GetPrayInfoRes r) =>
            {
                NowCanPay = r.m_bCanPray;
                CurrPrayRoleIdList = r.m_listPrayRoleID;
                Messenger.Broadcast(EMessengerType.GetPrayInfoRes);
            });
        }

        /// <summary>
        /// The answer is told as EMessengerType.GodPrayRes; the pray window then clears NowCanPay.
        /// </summary>
        public void SendMsgGodPray(GameMsg_C2S_God_Pray msg)
        {
            ClientHandle.SendMsgGod_Pray(msg, (GameMsg_S2C_God_PrayRes r) =>
            {
                Messenger<GameMsg_S2C_God_PrayRes>.Broadcast(EMessengerType.GodPrayRes, r);
            });
        }

        private void OnSyncInfo(GameMsg_S2C_DanceGroup_SyncInfo msg)
        {
            SelfDGID = msg.m_nGroupID;
            SelfDGName = msg.m_strGroupName;
            m_bKickedOut = msg.m_bKickedOut;
            CurrDanceGroupInfo = msg.m_DanceGroupInfo;
            Messenger.Broadcast("DanceGroupSyncInfo");
        }

        /// <summary>
        /// The leader holds every right; any other member holds those whose bit is set in their
        /// post's rights.
        /// </summary>
        public bool HasRight(uint roleId, ePosJurisdiction right)
        {
            if (CurrDanceGroupInfo == null)
            {
                return false;
            }
            if (CurrDanceGroupInfo.BaseInfo.m_nLeaderRoleID == roleId)
            {
                return true;
            }
            DanceGroupMember member = CurrDanceGroupInfo.GetMember(roleId);
            DanceGroupTitle title = member != null ? CurrDanceGroupInfo.GetTitle(member.m_nTitleID) : null;
            return title != null && (title.m_nRight & (1u << (int)right)) != 0;
        }

        /// <summary>
        /// The post being edited, as the post list picked it.
        /// </summary>
        public DanceGroupTitle CurrSelectDanceGroupTitleInfo;

        /// <summary>
        /// How many members a post may hold: the group's member cap at its base level.
        /// </summary>
        public ushort TitleMemberUpperLimit
        {
            get
            {
                Item_t_dance_company_upgrade cfg = CurrDanceGroupInfo != null ? Config_t_dance_company_upgrade.Singleton.GetConfig(CurrDanceGroupInfo.BaseInfo.m_nLevel) : null;
                return cfg != null ? (ushort)cfg.f_UpperLimit : (ushort)0;
            }
        }

        public DanceGroupTitle GetTitleInfoFromAllDanceGroupById(uint titleId)
        {
            return CurrDanceGroupInfo != null ? CurrDanceGroupInfo.GetTitle(titleId) : null;
        }

        /// <summary>
        /// The members who hold the post.
        /// </summary>
        public List<DanceGroupMember> GetPostMemberListByTitleId(uint titleId)
        {
            return CurrDanceGroupInfo != null ? CurrDanceGroupInfo.MemberList.FindAll(m => m.m_nTitleID == titleId) : new List<DanceGroupMember>();
        }

        /// <summary>
        /// The answer is told as "DanceGroupAddTitleRes"; the new post comes with the post
        /// notices.
        /// </summary>
        public void SendMsgDanceGroupAddTitle(GameMsg_C2S_DanceGroup_AddTitle msg)
        {
            DanceGroupHandle.addTitleRes = r => Messenger<GameMsg_S2C_DanceGroup_AddTitleRes>.Broadcast("DanceGroupAddTitleRes", r);
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Once accepted the group keeps the post as sent; the answer is told as
        /// "DanceGroupUpdateTitleRes".
        /// </summary>
        public void SendMsgDanceGroupUpdateTitle(GameMsg_C2S_DanceGroup_UpdateTitle msg)
        {
            DanceGroupHandle.updateTitleRes = r =>
            {
                if (r.m_nMsgCode == 0 && CurrDanceGroupInfo != null)
                {
                    int index = CurrDanceGroupInfo.TitleList.FindIndex(t => t.m_nID == msg.m_title.m_nID);
                    if (index >= 0)
                    {
                        CurrDanceGroupInfo.TitleList[index] = msg.m_title;
                    }
                }
                Messenger<GameMsg_S2C_DanceGroup_UpdateTitleRes>.Broadcast("DanceGroupUpdateTitleRes", r);
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The group's posts in order, then one entry marked isLastItem that stands for the end of
        /// the list.
        /// </summary>
        public List<RedefineDanceGroupTitle> GetTitleList()
        {
            List<RedefineDanceGroupTitle> list = new List<RedefineDanceGroupTitle>();
            if (CurrDanceGroupInfo != null)
            {
                foreach (DanceGroupTitle title in CurrDanceGroupInfo.TitleList)
                {
                    RedefineDanceGroupTitle item = new RedefineDanceGroupTitle();
                    item.titleInfo = title;
                    list.Add(item);
                }
            }
            RedefineDanceGroupTitle last = new RedefineDanceGroupTitle();
            last.isLastItem = true;
            list.Add(last);
            return list;
        }

        /// <summary>
        /// The answer is told as "CreateDanceGroupRes".
        /// </summary>
        public void CreateDanceGroup(string name)
        {
            GameMsg_C2S_DanceGroup_Create msg = new GameMsg_C2S_DanceGroup_Create();
            msg.m_strName = name;
            DanceGroupHandle.createResRes = r => Messenger<GameMsg_S2C_DanceGroup_CreateRes>.Broadcast("CreateDanceGroupRes", r);
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The group found (none when not found) and its rank are told as "SearchDanceGroupRes".
        /// </summary>
        public void SearchDanceGroupById(uint groupId)
        {
            GameMsg_C2S_DanceGroup_SearchGroup msg = new GameMsg_C2S_DanceGroup_SearchGroup();
            msg.m_nDanceGroupID = groupId;
            DanceGroupHandle.searchGroupRes = r =>
            {
                List<DanceGroupListInfo> list = new List<DanceGroupListInfo>();
                if (r.m_bFound)
                {
                    list.Add(r.m_info);
                }
                Messenger<List<DanceGroupListInfo>, int>.Broadcast("SearchDanceGroupRes", list, (int)r.m_nRank);
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// A page (from 0) of the groups; the answer is told as "DanceGroupGetListRes".
        /// </summary>
        public void GetDanceGroupList(ushort page, byte count)
        {
            GameMsg_C2S_DanceGroup_GetList msg = new GameMsg_C2S_DanceGroup_GetList();
            msg.m_nPage = page;
            msg.m_nCount = count;
            DanceGroupHandle.danceGroup_GetListRes = r => Messenger<GameMsg_S2C_DanceGroup_GetListRes>.Broadcast("DanceGroupGetListRes", r);
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The leader's answer to a player's apply; once given, the player is off the applicants.
        /// </summary>
        public void ReplyApply(uint roleID, bool allow)
        {
            GameMsg_C2S_DanceGroup_ReplyApply msg = new GameMsg_C2S_DanceGroup_ReplyApply();
            msg.m_nRoleID = roleID;
            msg.m_bAllow = allow;
            DanceGroupHandle.replyApplyRes = r =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                Applicants.RemoveAll(a => a.m_nRoleID == r.m_nRemoveRoleId);
                Messenger.Broadcast("DanceGroupApplicants");
            };
            ClientHandle.SendMsg(msg);
        }

        public void GetSelfApplyList()
        {
            DanceGroupHandle.getSelfApplyListRes = r => SelfApplyList = r.m_listInfo;
            ClientHandle.SendMsg(new GameMsg_C2S_DanceGroup_GetSelfApplyList());
        }

        /// <summary>
        /// Once accepted the group keeps the new announcement; the answer is told as
        /// "DanceGroupUpdateAnnouncement".
        /// </summary>
        public void SendMsgDanceGroupUpdateAnnoncement(string content)
        {
            GameMsg_C2S_DanceGroup_UpdateAnnouncement msg = new GameMsg_C2S_DanceGroup_UpdateAnnouncement();
            msg.m_strAnnouncement = content;
            DanceGroupHandle.updateAnnouncementRes = r =>
            {
                if (r.m_nMsgCode == 0 && CurrDanceGroupInfo != null)
                {
                    CurrDanceGroupInfo.BaseInfo.m_strAnno = content;
                }
                Messenger<GameMsg_S2C_DanceGroup_UpdateAnnouncementRes>.Broadcast("DanceGroupUpdateAnnouncement", r);
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Once accepted the member holds the post; the answer is told as
        /// "DanceGroupAssignTitleRes".
        /// </summary>
        public void SendMsgDanceGroupAssignTitle(GameMsg_C2S_DanceGroup_AssignTitle msg)
        {
            DanceGroupHandle.assignTitleRes = r =>
            {
                DanceGroupMember member = CurrDanceGroupInfo != null ? CurrDanceGroupInfo.GetMember(msg.m_nRoleId) : null;
                if (r.m_nMsgCode == 0 && member != null)
                {
                    member.m_nTitleID = msg.m_nTitleId;
                }
                Messenger<GameMsg_S2C_DanceGroup_AssignTitleRes>.Broadcast("DanceGroupAssignTitleRes", r);
            };
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// The answer is told as "SendMsgDanceGroupSendMailRes".
        /// </summary>
        public void SendMsgDanceGroupSendMail(GameMsg_C2S_DanceGroup_SendMail msg)
        {
            DanceGroupHandle.sendMailRes = r => Messenger<GameMsg_S2C_DanceGroup_SendMailRes>.Broadcast("SendMsgDanceGroupSendMailRes", r);
            ClientHandle.SendMsg(msg);
        }

        // The facility's and the god's parts register, remove and clear their own state.
        partial void RegisterFacilityMessage();
        partial void RemoveFacilityMessage();
        partial void ClearFacilityData();
        partial void RegisterGodMessage();
        partial void RemoveGodMessage();
        partial void ClearGodData();

        public void RegisterMessage()
        {
            ClientHandle.RegPushMsgDanceGroup(OnSyncInfo);
            ClientHandle.RegPushMsgDanceGroupApply(OnNotifyApply, OnNotifyCancelApply);
            RegisterFacilityMessage();
            RegisterGodMessage();
        }

        public void RemoveMessage()
        {
            ClientHandle.RegPushMsgDanceGroup(null);
            ClientHandle.RegPushMsgDanceGroupApply(null, null);
            RemoveFacilityMessage();
            RemoveGodMessage();
        }

        public void ClearData()
        {
            SelfDGName = "";
            SelfDGID = 0;
            m_bKickedOut = false;
            Applicants.Clear();
            NowCanPay = false;
            CurrPrayRoleIdList = new List<uint>();
            CurrDanceGroupInfo = null;
            CurrSelectDanceGroupTitleInfo = null;
            SelfApplyList = new List<DanceGroupListInfo>();
            ClearFacilityData();
            ClearGodData();
        }

        public void Update()
        {
        }
    }
}
