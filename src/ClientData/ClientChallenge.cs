using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 排位挑战: the season, the player's level and stars, today's match time, the daily box and
    /// the exchange's refresh cost, as the server last told.
    /// </summary>
    public class ClientChallenge : CSingleton<ClientChallenge>, IClentDataProcesser
    {
        private GameMsg_S2C_SyncChallengeInfo m_Info = new GameMsg_S2C_SyncChallengeInfo();

        private static int Now
        {
            get { return CSingleton<ClientPlayer>.Singleton.SavedServerTime; }
        }

        public void RegisterMessage()
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_SyncChallengeInfo>(GameMsgType.MSG_S2C_SyncChallengeInfo, GameMsg_S2C_SyncChallengeInfo.CreateMsg, OnSyncChallengeInfo);
        }

        public void RemoveMessage()
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_SyncChallengeInfo>(GameMsgType.MSG_S2C_SyncChallengeInfo, null);
        }

        public void ClearData()
        {
            m_Info = new GameMsg_S2C_SyncChallengeInfo();
        }

        public void Update()
        {
        }

        private void OnSyncChallengeInfo(GameMsg_S2C_SyncChallengeInfo msg)
        {
            m_Info = msg;
        }

        public int CurrStarCount
        {
            get { return m_Info.m_nStarCount; }
        }

        public uint RefreshCost
        {
            get { return m_Info.m_nRefreshCost; }
        }

        /// <summary>The sprite of the level's name.</summary>
        public string GetLevelSprname
        {
            get { return "challenge_level_" + m_Info.m_nLevel; }
        }

        /// <summary>The sprite of the level's icon.</summary>
        public string GetLevelIocnSprname
        {
            get { return "challenge_icon_" + m_Info.m_nLevel; }
        }

        /// <summary>Matching is open only within today's match time.</summary>
        public bool isCanMatch
        {
            get { return Now >= m_Info.m_nMatchStartTime && Now < m_Info.m_nMatchEndTime; }
        }

        public bool HasRewardToReceive()
        {
            return m_Info.m_bHasDailyReward;
        }

        /// <summary>The time left in the season.</summary>
        public string GetSeasonTime()
        {
            int left = (int)m_Info.m_nSeasonEndTime - Now;
            return left > 0 ? FriendCommonDef.GetPlayerLeftTime(left) : "";
        }

        /// <summary>Before the match time the time until it starts, within it the time until it ends (H:MM:SS).</summary>
        public string GetStartTimeCountDownOrEndTimeCountDown()
        {
            int left = (int)(Now < m_Info.m_nMatchStartTime ? m_Info.m_nMatchStartTime : m_Info.m_nMatchEndTime) - Now;
            if (left < 0)
            {
                left = 0;
            }
            return string.Format("{0}:{1:D2}:{2:D2}", left / 3600, left % 3600 / 60, left % 60);
        }
    }
}
