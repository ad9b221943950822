using System;
using System.Collections.Generic;
using Common;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 舞会: when the dance ball is open, by the server's date and t_ball_opentime (a row for the
    /// date where one covers it, else the weekday's row; its f_OpenTime is "open,end|open,end..."),
    /// the role's ball state and dance invites, and the requests; the server's answers are
    /// broadcast for the ball's windows ("str_CallDanceParty...").
    /// </summary>
    public class ClientDanceBall : CSingleton<ClientDanceBall>, IClentDataProcesser
    {
        /// <summary>
        /// The seconds the ball room's countdown last showed.
        /// </summary>
        public float leftDanceBallTime;

        /// <summary>The ball room shows the floor's reflection (the chat's optimize button).</summary>
        public bool isTurnOnDancePartyReflection;

        /// <summary>The role's ball state; null until the server has sent it.</summary>
        public DancePartyInfo m_party;

        /// <summary>The role (or NPC) the role invited to dance; 0 for none.</summary>
        public uint invitedDanceId;
        public bool isInviteDanceNpc;

        /// <summary>The role's dance invite waits for an answer and may be cancelled.</summary>
        public bool isShowCancelInvite;

        private Item_t_ball_opentime GetDayConfig(DateTime day)
        {
            foreach (Item_t_ball_opentime item in Config_t_ball_opentime.Singleton.configDic.Values)
            {
                DateTime date;
                if (item.f_Type == 1 && DateTime.TryParse(item.f_CoverageDate, out date) && date.Date == day.Date)
                {
                    return item;
                }
            }
            Item_t_ball_opentime weekday;
            Config_t_ball_opentime.Singleton.configDic.TryGetValue((uint)day.DayOfWeek, out weekday);
            return weekday;
        }

        /// <summary>
        /// The day's opening windows, in the order the row gives them.
        /// </summary>
        private List<KeyValuePair<DateTime, DateTime>> GetDayOpenTimes(DateTime day)
        {
            List<KeyValuePair<DateTime, DateTime>> times = new List<KeyValuePair<DateTime, DateTime>>();
            Item_t_ball_opentime config = GetDayConfig(day);
            if (config == null || string.IsNullOrEmpty(config.f_OpenTime))
            {
                return times;
            }
            foreach (string pair in config.f_OpenTime.Split('|'))
            {
                string[] hours = pair.Split(',');
                if (hours.Length >= 2)
                {
                    times.Add(new KeyValuePair<DateTime, DateTime>(day.Date + TimeSpan.Parse(hours[0]), day.Date + TimeSpan.Parse(hours[1])));
                }
            }
            return times;
        }

        public bool IsCurOpenTime
        {
            get
            {
                DateTime start, end;
                return GetOpenTime(false, out start, out end);
            }
        }

        /// <summary>
        /// The window open now (next false) or the next one to open (next true): a later window
        /// of today, else tomorrow's first. False when there is none.
        /// </summary>
        public bool GetOpenTime(bool next, out DateTime start, out DateTime end)
        {
            DateTime now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            foreach (KeyValuePair<DateTime, DateTime> time in GetDayOpenTimes(now))
            {
                if (next ? time.Key > now : time.Key <= now && now < time.Value)
                {
                    start = time.Key;
                    end = time.Value;
                    return true;
                }
            }
            if (next)
            {
                List<KeyValuePair<DateTime, DateTime>> tomorrow = GetDayOpenTimes(now.AddDays(1));
                if (tomorrow.Count > 0)
                {
                    start = tomorrow[0].Key;
                    end = tomorrow[0].Value;
                    return true;
                }
            }
            start = DateTime.MinValue;
            end = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// The whole seconds until the open window closes; 0 when the ball is closed.
        /// </summary>
        public int LeftOpenTime
        {
            get
            {
                DateTime start, end;
                if (!GetOpenTime(false, out start, out end))
                {
                    return 0;
                }
                return (int)(end - CSingleton<ClientPlayer>.Singleton.CurDtServerTime).TotalSeconds;
            }
        }

        /// <summary>
        /// Today's ball title.
        /// </summary>
        public string StrTitle
        {
            get
            {
                Item_t_ball_opentime config = GetDayConfig(CSingleton<ClientPlayer>.Singleton.CurDtServerTime);
                return config == null ? "" : config.f_BallTitle;
            }
        }

        public void SendMsgInfo()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_DanceParty_Info());
        }

        public void SendMsgEnterWait()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_DanceParty_EnterWait());
        }

        public void SendMsgAcceptTeamInvite(uint hostRoleID)
        {
            GameMsg_C2S_DanceParty_AcceptTeamInvite msg = new GameMsg_C2S_DanceParty_AcceptTeamInvite();
            msg.m_nHostRoleID = hostRoleID;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>The song and star the team dances; song 0 cancels the choice.</summary>
        public void SendMsgReplySelectMusic(uint musicID, byte star)
        {
            GameMsg_C2S_DanceParty_ReplySelectMusic msg = new GameMsg_C2S_DanceParty_ReplySelectMusic();
            msg.m_nMusicID = musicID;
            msg.m_nStar = star;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Invites a role (or an NPC) to dance, or cancels that invite; the invited one is kept
        /// until the invite is cancelled.
        /// </summary>
        public void SendMsgDanceInvite(uint roleID, bool isNpc = true, bool isCancel = false)
        {
            invitedDanceId = isCancel ? 0 : roleID;
            isInviteDanceNpc = !isCancel && isNpc;
            GameMsg_C2S_DanceParty_DanceInvite msg = new GameMsg_C2S_DanceParty_DanceInvite();
            msg.m_nRoleID = roleID;
            msg.m_bNpc = isNpc;
            msg.m_bCancel = isCancel;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgReplyDanceInvite(uint inviteID, bool agree)
        {
            GameMsg_C2S_DanceParty_ReplyDanceInvite msg = new GameMsg_C2S_DanceParty_ReplyDanceInvite();
            msg.m_nInviteID = inviteID;
            msg.m_bAgree = agree;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgPartyRank(uint musicID, ushort count, ushort page)
        {
            GameMsg_C2S_DanceParty_Rank msg = new GameMsg_C2S_DanceParty_Rank();
            msg.m_nMusicID = musicID;
            msg.m_nCount = count;
            msg.m_nPage = page;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>Claims a gift; the server answers with the ball's state.</summary>
        public void SendMsgGetGift(uint rewardID)
        {
            GameMsg_C2S_DanceParty_GetGift msg = new GameMsg_C2S_DanceParty_GetGift();
            msg.m_nRewardID = rewardID;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgDancePartyDancePowerChange()
        {
            AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_DanceParty_DancePowerChange());
        }

        /// <summary>Asks for the players of that kind; the list comes back as "str_CallDancePartyTeamInviteListRes".</summary>
        public void SendMsgTeamInviteList(EDancePartyType type)
        {
            GameMsg_C2S_DanceParty_TeamInviteList msg = new GameMsg_C2S_DanceParty_TeamInviteList();
            msg.m_nType = (byte)type;
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgLobbyInvite(List<uint> roleIDs)
        {
            GameMsg_C2S_DanceParty_LobbyInvite msg = new GameMsg_C2S_DanceParty_LobbyInvite();
            msg.m_listRoleID.AddRange(roleIDs);
            AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgTeamInvite(List<uint> roleIDs)
        {
            GameMsg_C2S_DanceParty_TeamInvite msg = new GameMsg_C2S_DanceParty_TeamInvite();
            msg.m_listRoleID.AddRange(roleIDs);
            AppInterface.ClientHandle.SendMsg(msg);
        }

        private void OnInfoRes(GameMsg_S2C_DanceParty_InfoRes msg)
        {
            m_party = msg.m_party;
            Common.Messenger.Messenger<GameMsg_S2C_DanceParty_InfoRes>.Broadcast("str_CallDancePartyInfoRes", msg);
        }

        /// <summary>
        /// The answer to the role's invite: a refusal ends the invite; on an agreement the role,
        /// as the inviter, chooses the song, and the invite ends with the choice.
        /// </summary>
        private void OnNotifyReplyDanceInvite(GameMsg_S2C_DanceParty_NotifyReplyDanceInvite msg)
        {
            if (!msg.m_bAgree)
            {
                invitedDanceId = 0;
                isInviteDanceNpc = false;
            }
            Common.Messenger.Messenger<GameMsg_S2C_DanceParty_NotifyReplyDanceInvite>.Broadcast("str_CallDancePartyNotifyReplyDanceInvite", msg);
        }

        private void OnSelectMusicRes(GameMsg_S2C_DanceParty_SelectMusicRes msg)
        {
            invitedDanceId = 0;
            isInviteDanceNpc = false;
            Common.Messenger.Messenger<GameMsg_S2C_DanceParty_SelectMusicRes>.Broadcast("str_CallDancePartySelectMusicRes", msg);
        }

        /// <summary>Sets (or with null clears) the handler of a reply that is only broadcast.</summary>
        private static void Relay<T>(GameMsgType type, MsgMap.MsgConstruct create, string eventName, bool register) where T : GameMsgBase
        {
            if (register)
            {
                AppInterface.ClientHandle.SetMsgHandler<T>(type, create, msg => Common.Messenger.Messenger<T>.Broadcast(eventName, msg));
            }
            else
            {
                AppInterface.ClientHandle.SetMsgHandler<T>(type, null);
            }
        }

        private void RelayAll(bool register)
        {
            Relay<GameMsg_S2C_DanceParty_NotifyDanceInvite>(GameMsgType.MSG_S2C_DanceParty_NotifyDanceInvite, GameMsg_S2C_DanceParty_NotifyDanceInvite.CreateMsg, "str_CallDancePartyNotifyDanceInvite", register);
            Relay<GameMsg_S2C_DanceParty_ReplyDanceInviteRes>(GameMsgType.MSG_S2C_DanceParty_ReplyDanceInviteRes, GameMsg_S2C_DanceParty_ReplyDanceInviteRes.CreateMsg, "str_CallDancePartyReplyDanceInviteRes", register);
            Relay<GameMsg_S2C_DanceParty_DanceInviteRes>(GameMsgType.MSG_S2C_DanceParty_DanceInviteRes, GameMsg_S2C_DanceParty_DanceInviteRes.CreateMsg, "str_CallDancePartyDanceInviteRes", register);
            Relay<GameMsg_S2C_DanceParty_ChangeAreaRes>(GameMsgType.MSG_S2C_DanceParty_ChangeAreaRes, GameMsg_S2C_DanceParty_ChangeAreaRes.CreateMsg, "str_CallDancePartyChangeAreaRes", register);
            Relay<GameMsg_S2C_DanceParty_RankRes>(GameMsgType.MSG_S2C_DanceParty_RankRes, GameMsg_S2C_DanceParty_RankRes.CreateMsg, "str_CallDancePartyRankRes", register);
            Relay<GameMsg_S2C_DanceParty_TeamInviteListRes>(GameMsgType.MSG_S2C_DanceParty_TeamInviteListRes, GameMsg_S2C_DanceParty_TeamInviteListRes.CreateMsg, "str_CallDancePartyTeamInviteListRes", register);
        }

        public void RegisterMessage()
        {
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_DanceParty_InfoRes>(GameMsgType.MSG_S2C_DanceParty_InfoRes, GameMsg_S2C_DanceParty_InfoRes.CreateMsg, OnInfoRes);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_DanceParty_NotifyReplyDanceInvite>(GameMsgType.MSG_S2C_DanceParty_NotifyReplyDanceInvite, GameMsg_S2C_DanceParty_NotifyReplyDanceInvite.CreateMsg, OnNotifyReplyDanceInvite);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_DanceParty_SelectMusicRes>(GameMsgType.MSG_S2C_DanceParty_SelectMusicRes, GameMsg_S2C_DanceParty_SelectMusicRes.CreateMsg, OnSelectMusicRes);
            RelayAll(true);
        }

        public void RemoveMessage()
        {
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_DanceParty_InfoRes>(GameMsgType.MSG_S2C_DanceParty_InfoRes, null);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_DanceParty_NotifyReplyDanceInvite>(GameMsgType.MSG_S2C_DanceParty_NotifyReplyDanceInvite, null);
            AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_DanceParty_SelectMusicRes>(GameMsgType.MSG_S2C_DanceParty_SelectMusicRes, null);
            RelayAll(false);
        }

        /// <summary>The role left the ball: its ball state and invites are forgotten.</summary>
        public void ClearDanceBall()
        {
            m_party = null;
            invitedDanceId = 0;
            isInviteDanceNpc = false;
            isShowCancelInvite = false;
            isTurnOnDancePartyReflection = false;
        }

        public void ClearData()
        {
            leftDanceBallTime = 0;
            ClearDanceBall();
        }

        public void Update()
        {
        }
    }
}
