using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 星光大道: the ranking's page and rows, the role's rank, and the road's level, starlight pass
    /// and claimed rewards as the server last told them.
    /// </summary>
    public partial class ClientActivity
    {
        /// <summary>Fires when the road's rewards may have changed (for the red points).</summary>
        public Action<bool> StarLightEvent;

        /// <summary>The ranking page shown, from 0.</summary>
        public int CurrPage;

        /// <summary>The rows of the page last received; the ranking window keeps this instance.</summary>
        public List<StarLightRankItemData> CurrRowItemDataList = new List<StarLightRankItemData>();

        /// <summary>The role's rank, 0 when it is not ranked.</summary>
        public uint MyRank { get; private set; }

        /// <summary>The recharge id of the starlight pass bought, 0 when none.</summary>
        public uint Light { get; private set; }

        /// <summary>The levels whose ordinary and starlight rewards are claimed.</summary>
        public List<int> NormalRecord = new List<int>();
        public List<int> RedRecord = new List<int>();

        private uint m_StarAvenueLevel;

        public uint GetFirstRoleID()
        {
            return CurrRowItemDataList.Count > 0 ? CurrRowItemDataList[0].rowInfo.m_nRoleID : 0;
        }

        public void GetStarAvenueRankInfo(uint count, ushort page)
        {
            GameMsg_C2S_ActivityStarAvenueRank msg = new GameMsg_C2S_ActivityStarAvenueRank();
            msg.m_nCount = count;
            msg.m_nPage = page;
            SendMsg_GetActivityStarAvenueRank(msg);
        }

        public void SendMsg_GetActivityStarAvenueRank(GameMsg_C2S_ActivityStarAvenueRank msg)
        {
            CSingleton<CClientCore>.Singleton.SendMsg_ActivityStarAvenueRank(msg, OnGetStarAvenueRankRes);
        }

        private void OnGetStarAvenueRankRes(GameMsg_S2C_ActivityStarAvenueRankRes res)
        {
            MyRank = res.m_nMyRank;
            CurrRowItemDataList.Clear();
            foreach (CStarAvenueRankRow row in res.m_listRows)
            {
                StarLightRankItemData data = new StarLightRankItemData();
                data.rowInfo = row;
                CurrRowItemDataList.Add(data);
            }
            Messenger.Broadcast(Activity_OnGetStarAvenueRankRes);
        }

        /// <summary>Keeps the road's state that an info reply brings.</summary>
        private void SetStarAvenueInfo(ActivityStarAvenue info)
        {
            m_StarAvenueLevel = info.m_nLevel;
            Light = info.m_nLight;
            NormalRecord = new List<int>(info.m_listNormalRecord);
            NormalRecord.Sort();
            RedRecord = new List<int>(info.m_listRedRecord);
            RedRecord.Sort();
            if (StarLightEvent != null)
            {
                StarLightEvent(false);
            }
        }

        /// <summary>
        /// A level reached whose ordinary reward is not claimed, or, with the starlight pass
        /// bought, whose starlight reward is not claimed.
        /// </summary>
        public bool HasRewardsToReceive_StarLightRoad()
        {
            for (int level = 1; level <= m_StarAvenueLevel; level++)
            {
                if (!NormalRecord.Contains(level) || (Light != 0 && !RedRecord.Contains(level)))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
