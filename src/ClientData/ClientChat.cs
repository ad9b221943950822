using System.Collections.Generic;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The chat: the lines heard, by tab and by private talk, the channels the player listens to
    /// (settings) and shows (the channel list), the auto horn that says a line a number of times,
    /// the chat symbols owned, and whether reports keep the player from chatting. Each line heard
    /// is broadcast as "OnRefreshChat", with the words players may not use masked.
    /// </summary>
    public class ClientChat : CSingleton<ClientChat>, IClentDataProcesser
    {
        /// <summary>The unread private lines counted at most.</summary>
        public const int WorldPrivInfoLimit = 99;
        /// <summary>The unread group lines counted at most.</summary>
        public const int WorldGroupInfoLimit = 99;
        /// <summary>The lines a tab (or a private talk) keeps; older ones go.</summary>
        public const int ChatInfoLimit = 100;
        /// <summary>Seconds between two lines of the auto horn.</summary>
        public const float AutoSpeechInterval = 10f;

        private Dictionary<eChatTagType, List<ChatInfo>> m_ChatByTag = new Dictionary<eChatTagType, List<ChatInfo>>();
        private List<PrivChatInfo> m_PrivRoles = new List<PrivChatInfo>();
        private Queue<ChatInfo> m_AdminInfos = new Queue<ChatInfo>();
        private HashSet<eChatChannel> m_HideChannels = new HashSet<eChatChannel>();
        private int m_GroupReadCount;
        private uint m_BanEndTime;
        private float m_NextSpeechTime;
        private int m_SpeechLeft;

        public List<int> hadSymbolList = new List<int>();

        /// <summary>The player a private line goes to.</summary>
        public uint CurrPrivRoleID { get; set; }

        public AutoSpeechState CurrentState { get; private set; }
        public string AutoSpeechContent { get; private set; }
        public HornType CurrentHornType { get; private set; }

        public List<ChatInfo> GetChatInfoByTag(eChatTagType tag)
        {
            List<ChatInfo> list;
            if (!m_ChatByTag.TryGetValue(tag, out list))
            {
                m_ChatByTag[tag] = list = new List<ChatInfo>();
            }
            if (tag == eChatTagType.Group)
            {
                m_GroupReadCount = list.Count;
            }
            return list;
        }

        /// <summary>
        /// The private talks, the latest last.
        /// </summary>
        public List<PrivChatInfo> GetPrivRoleInfo()
        {
            return m_PrivRoles;
        }

        public int PrivateChatTipsCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < m_PrivRoles.Count; i++)
                {
                    count += m_PrivRoles[i].m_ListChat.Count - m_PrivRoles[i].readCount;
                }
                return count;
            }
        }

        /// <summary>
        /// The group lines heard since the group tab was last read.
        /// </summary>
        public int GroupChatTipsCount
        {
            get
            {
                List<ChatInfo> list;
                return m_ChatByTag.TryGetValue(eChatTagType.Group, out list) ? list.Count - m_GroupReadCount : 0;
            }
        }

        public void AddPrivRole(ChatParam param)
        {
            PrivChatInfo info = m_PrivRoles.Find(p => p.m_RoleID == param.m_RoleID);
            if (info == null)
            {
                info = new PrivChatInfo();
                info.m_RoleID = param.m_RoleID;
                m_PrivRoles.Add(info);
            }
            else if (param.m_bToLast)
            {
                m_PrivRoles.Remove(info);
                m_PrivRoles.Add(info);
            }
            info.m_Name = param.m_Name;
            info.m_VipLevel = param.m_VipLevel;
            info.m_bHideVIP = param.m_bHideVIP;
            info.m_Sex = param.m_Sex;
        }

        public void RemovePrivRole(uint roleID)
        {
            m_PrivRoles.RemoveAll(p => p.m_RoleID == roleID);
            if (CurrPrivRoleID == roleID)
            {
                CurrPrivRoleID = 0;
            }
        }

        /// <summary>
        /// The next line of the administrators (shown in the marquee), or null.
        /// </summary>
        public ChatInfo GetOneAdminInfo()
        {
            return m_AdminInfos.Count > 0 ? m_AdminInfos.Dequeue() : null;
        }

        #region 频道
        public bool CheckChannelHide(eChatChannel channel)
        {
            return m_HideChannels.Contains(channel);
        }

        public void SetChannelHide(eChatChannel channel, bool hide)
        {
            if (hide)
            {
                m_HideChannels.Add(channel);
            }
            else
            {
                m_HideChannels.Remove(channel);
            }
        }

        // The settings: whether the world's lines, the dance group's, the horns and the private
        // lines are heard at all (1) or not (0).
        private const string CurrChannelKey = "Chat_CurrChannelState";
        private const string DanceGroupChannelKey = "Chat_DanceGroupChannelState";
        private const string HornChannelKey = "Chat_HornChannelState";
        private const string PerChannelKey = "Chat_PerChannelState";

        public bool GetCurrChannelState() { return PlayerPrefs.GetInt(CurrChannelKey, 1) == 1; }
        public bool GetDanceGroupChannelState() { return PlayerPrefs.GetInt(DanceGroupChannelKey, 1) == 1; }
        public bool GetHornChannelState() { return PlayerPrefs.GetInt(HornChannelKey, 1) == 1; }
        public bool GetPerChannelState() { return PlayerPrefs.GetInt(PerChannelKey, 1) == 1; }
        public void SetCurrChannelState(int state) { PlayerPrefs.SetInt(CurrChannelKey, state); }
        public void SetDanceGroupChannelState(int state) { PlayerPrefs.SetInt(DanceGroupChannelKey, state); }
        public void SetHornChannelState(int state) { PlayerPrefs.SetInt(HornChannelKey, state); }
        public void SetPerChannelState(int state) { PlayerPrefs.SetInt(PerChannelKey, state); }

        /// <summary>
        /// Whether a line of this channel (and horn) is heard, by the settings.
        /// </summary>
        private bool IsHeard(eChatChannel channel, HornType horn)
        {
            switch (channel)
            {
                case eChatChannel.World:
                    return horn == HornType.NormalHorn ? GetCurrChannelState() : GetHornChannelState();
                case eChatChannel.DanceGroup:
                    return GetDanceGroupChannelState();
                case eChatChannel.Private:
                    return GetPerChannelState();
            }
            return true;
        }
        #endregion

        #region 发送
        public void SendChatContent(string content, eChatChannel channel, HornType horn, bool isVoice, bool isQuick)
        {
            if (string.IsNullOrEmpty(content) || (!isQuick && ReportTips(channel, (byte)horn)))
            {
                return;
            }
            GameMsg_C2S_Chat msg = new GameMsg_C2S_Chat();
            msg.m_nChannel = (byte)channel;
            msg.m_nHornType = (byte)horn;
            msg.m_nReceiverID = channel == eChatChannel.Private ? CurrPrivRoleID : 0;
            msg.m_strContent = content;
            msg.m_bIsVoice = isVoice;
            Common.AppInterface.ClientHandle.SendMsgChat(msg, (GameMsg_S2C_ChatRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            });
        }

        /// <summary>
        /// Says the line count times with the horn, a line every AutoSpeechInterval seconds.
        /// </summary>
        public void StartAutoSpeech(string content, int count, HornType horn)
        {
            AutoSpeechContent = content;
            CurrentHornType = horn;
            m_SpeechLeft = count;
            m_NextSpeechTime = Time.realtimeSinceStartup;
            CurrentState = count > 0 ? AutoSpeechState.Speeching : AutoSpeechState.Stop;
        }

        /// <summary>
        /// True, with a tip, while reports keep the player from chatting.
        /// </summary>
        public bool ReportTips(eChatChannel channel, byte horn)
        {
            if (channel == eChatChannel.System || m_BanEndTime <= (uint)CSingleton<ClientPlayer>.Singleton.SavedServerTime)
            {
                return false;
            }
            UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("Chat_ReportBan"), m_BanEndTime - (uint)CSingleton<ClientPlayer>.Singleton.SavedServerTime));
            return true;
        }

        /// <summary>
        /// Asks the server whether reports keep the player from chatting.
        /// </summary>
        public void SendReportInfo()
        {
            Common.AppInterface.ClientHandle.SendMsgGetReportInfo((GameMsg_S2C_GetReportInfoRes r) =>
            {
                m_BanEndTime = r.m_nBanEndTime;
            });
        }

        public void MallBuyGoods(uint groupId)
        {
            Common.AppInterface.ClientHandle.SendMsgBuySymbol(groupId, (GameMsg_S2C_BuySymbolRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMsgWait(false);
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            });
        }

        /// <summary>
        /// Asks for the symbol groups owned; the answer ends the wait of a purchase.
        /// </summary>
        public void GetSymbol()
        {
            Common.AppInterface.ClientHandle.SendMsgGetSymbol((GameMsg_S2C_GetSymbolRes r) =>
            {
                UIMessageMgr.ShowMsgWait(false);
                hadSymbolList.Clear();
                for (int i = 0; i < r.m_listGroupID.Count; i++)
                {
                    hadSymbolList.Add((int)r.m_listGroupID[i]);
                }
            });
        }
        #endregion

        #region 接收
        private void OnPushMsgChat(GameMsg_S2C_Chat msg)
        {
            eChatChannel channel = (eChatChannel)msg.m_nChannel;
            if (!IsHeard(channel, (HornType)msg.m_nHornType))
            {
                return;
            }
            uint selfID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            ChatInfo info = new ChatInfo();
            info.Channel = channel;
            info.HornType = msg.m_nHornType;
            info.OriginContent = msg.m_strContent;
            info.IsVoice = msg.m_bIsVoice;
            // A text line is kept with the words players may not use masked, as the chat bar
            // shows it.
            string word;
            if (!info.IsVoice)
                FilterSensitiveWords.IsContainSensitiveWords(ref info.OriginContent, out word);
            info.chatBubbleID = msg.m_nBubbleID;
            info.SenderRoleID = msg.m_Sender.m_nRoleID;
            info.SenderRoleName = msg.m_Sender.m_strName;
            info.SenderRoleSex = (Sex_Type)msg.m_Sender.m_nSex;
            info.IsSenderSelf = info.SenderRoleID != 0 && info.SenderRoleID == selfID;
            info.FrameID = (ushort)msg.m_Sender.m_nHeadFrame;
            info.VIPLevel = msg.m_Sender.m_nVipLev;
            info.IsVIP = msg.m_Sender.m_nVipLev > 0;
            info.bHideVIP = msg.m_Sender.m_bHideVIP;
            if (channel == eChatChannel.Admin)
            {
                m_AdminInfos.Enqueue(info);
            }
            else if (channel == eChatChannel.Private)
            {
                AddPrivLine(info, info.IsSenderSelf ? msg.m_nReceiverID : info.SenderRoleID, msg.m_Sender);
            }
            AddLine(eChatTagType.Total, info);
            switch (channel)
            {
                case eChatChannel.World: AddLine(eChatTagType.World, info); break;
                case eChatChannel.DanceGroup: AddLine(eChatTagType.Group, info); break;
                case eChatChannel.System: AddLine(eChatTagType.System, info); break;
            }
            Messenger<ChatInfo, bool>.Broadcast("OnRefreshChat", info, true);
        }

        private void AddLine(eChatTagType tag, ChatInfo info)
        {
            List<ChatInfo> list;
            if (!m_ChatByTag.TryGetValue(tag, out list))
            {
                m_ChatByTag[tag] = list = new List<ChatInfo>();
            }
            list.Add(info);
            if (list.Count > ChatInfoLimit)
            {
                list.RemoveAt(0);
                if (tag == eChatTagType.Group && m_GroupReadCount > 0)
                {
                    m_GroupReadCount--;
                }
            }
        }

        private void AddPrivLine(ChatInfo info, uint otherID, BasePlayerInfo sender)
        {
            PrivChatInfo priv = m_PrivRoles.Find(p => p.m_RoleID == otherID);
            if (priv == null)
            {
                priv = new PrivChatInfo();
                priv.m_RoleID = otherID;
                m_PrivRoles.Add(priv);
            }
            if (!info.IsSenderSelf)
            {
                priv.m_Name = sender.m_strName;
                priv.m_VipLevel = sender.m_nVipLev;
                priv.m_bHideVIP = sender.m_bHideVIP;
                priv.m_Sex = (Sex_Type)sender.m_nSex;
            }
            priv.m_ListChat.Add(info);
            if (info.IsSenderSelf)
            {
                priv.readCount = priv.m_ListChat.Count;
            }
            if (priv.m_ListChat.Count > ChatInfoLimit)
            {
                priv.m_ListChat.RemoveAt(0);
                priv.readCount = Mathf.Max(0, priv.readCount - 1);
            }
        }
        #endregion

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgChat(OnPushMsgChat);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RemoveChatRegisterMsg();
        }

        public void ClearData()
        {
            m_ChatByTag.Clear();
            m_PrivRoles.Clear();
            m_AdminInfos.Clear();
            m_GroupReadCount = 0;
            m_BanEndTime = 0;
            CurrPrivRoleID = 0;
            CurrentState = AutoSpeechState.Stop;
            hadSymbolList.Clear();
        }

        /// <summary>
        /// Says the auto horn's next line when its time has come.
        /// </summary>
        public void Update()
        {
            if (CurrentState != AutoSpeechState.Speeching || Time.realtimeSinceStartup < m_NextSpeechTime)
            {
                return;
            }
            SendChatContent(AutoSpeechContent, eChatChannel.World, CurrentHornType, false, false);
            m_NextSpeechTime = Time.realtimeSinceStartup + AutoSpeechInterval;
            if (--m_SpeechLeft <= 0)
            {
                CurrentState = AutoSpeechState.Stop;
            }
        }
    }
}
