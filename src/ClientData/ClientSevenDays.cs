using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The seven days' battle: the state of each day's quest (the player's seven-day quests, which
    /// the window draws) as the server last told, and the claim of a day's reward.
    /// </summary>
    public class ClientSevenDays : CSingleton<ClientSevenDays>, IClentDataProcesser
    {
        private byte m_RewardingDay;

        private static List<ClientQuestData> DayQuests { get { return CSingleton<ClientTask>.Singleton.SevenDaysActivityQuestList; } }

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        public void RegisterMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetActivitySevenFightRes>(GameMsgType.MSG_S2C_GetActivitySevenFightRes, GameMsg_S2C_GetActivitySevenFightRes.CreateMsg, OnGetActivitySevenFightRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ActivitySevenFightRewardRes>(GameMsgType.MSG_S2C_ActivitySevenFightRewardRes, GameMsg_S2C_ActivitySevenFightRewardRes.CreateMsg, OnActivitySevenFightRewardRes);
        }

        public void RemoveMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetActivitySevenFightRes>(GameMsgType.MSG_S2C_GetActivitySevenFightRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ActivitySevenFightRewardRes>(GameMsgType.MSG_S2C_ActivitySevenFightRewardRes, null);
        }

        public void ClearData()
        {
        }

        public void Update()
        {
        }

        public void SendGetActivitySevenFight()
        {
            ClientHandle.SendMsg(new GameMsg_C2S_GetActivitySevenFight());
        }

        private void OnGetActivitySevenFightRes(GameMsg_S2C_GetActivitySevenFightRes msg)
        {
            for (int i = 0; i < msg.m_listState.Count && i < DayQuests.Count; i++)
            {
                DayQuests[i].EState = (eQuestState)msg.m_listState[i];
            }
        }

        /// <summary>Claims the reward of a day (from 1); the window hears by "SubmitSevenDayFightDateRes".</summary>
        public void SendActivitySevenFightReward(byte day)
        {
            m_RewardingDay = day;
            GameMsg_C2S_ActivitySevenFightReward msg = new GameMsg_C2S_ActivitySevenFightReward();
            msg.m_nDay = day;
            ClientHandle.SendMsg(msg);
        }

        private void OnActivitySevenFightRewardRes(GameMsg_S2C_ActivitySevenFightRewardRes msg)
        {
            if (msg.m_nMsgCode == 0 && m_RewardingDay >= 1 && m_RewardingDay <= DayQuests.Count)
            {
                DayQuests[m_RewardingDay - 1].EState = eQuestState.eQuestState_HasReward;
            }
            Messenger<GameMsg_S2C_ActivitySevenFightRewardRes>.Broadcast("SubmitSevenDayFightDateRes", msg);
        }

        /// <summary>A day's quest is done and its reward not yet claimed.</summary>
        public bool isNeedShowRedPoint()
        {
            return DayQuests.Exists(q => q.EState == eQuestState.eQuestState_Completed);
        }
    }
}
