using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The rankings the client holds: the rank hall's players, and the page of a ranking (or of
    /// the baby ranking) that the rank windows show, with the player's own rank.
    /// </summary>
    public class ClientRank : CSingleton<ClientRank>, IClentDataProcesser
    {
        /// <summary>The rows a page holds.</summary>
        public const int PageSize = 10;

        public RankHallData CurrRankData = new RankHallData();
        public List<RankItemData> CurrRowItemDataList = new List<RankItemData>();
        public List<RankBabyItemData> currBabyItemDataList = new List<RankBabyItemData>();
        public int currPage;
        public int totlaPages;
        /// <summary>The player's rank on the ranking shown; 0 when not on it.</summary>
        public int currMyRank;
        public uint CurrMyHomeValue;
        private int m_RankCount;

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        /// <summary>How many rows the ranking shown has.</summary>
        public int GetRankLimit
        {
            get { return m_RankCount; }
        }

        public string CurrMyRank
        {
            get { return currMyRank > 0 ? currMyRank.ToString() : Localization.Get("未上榜"); }
        }

        public void RegisterMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetRankHallResult>(GameMsgType.MSG_S2C_GetRankHallResult, GameMsg_S2C_GetRankHallResult.CreateMsg, OnGetRankHallResult);
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetRankDataRes>(GameMsgType.MSG_S2C_GetRankDataRes, GameMsg_S2C_GetRankDataRes.CreateMsg, OnGetRankDataRes);
        }

        public void RemoveMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetRankHallResult>(GameMsgType.MSG_S2C_GetRankHallResult, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetRankDataRes>(GameMsgType.MSG_S2C_GetRankDataRes, null);
        }

        public void ClearData()
        {
            CurrRankData = new RankHallData();
            CurrRowItemDataList.Clear();
            currBabyItemDataList.Clear();
            ResetPageData();
        }

        public void Update()
        {
        }

        /// <summary>A new ranking starts on its first page.</summary>
        public void ResetPageData()
        {
            currPage = 0;
            totlaPages = 0;
            currMyRank = 0;
            CurrMyHomeValue = 0;
            m_RankCount = 0;
        }

        public void SendMsgGetRankHallInfo(GameMsg_C2S_GetRankHall msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnGetRankHallResult(GameMsg_S2C_GetRankHallResult msg)
        {
            CurrRankData.generalItemDataDic.Clear();
            foreach (KeyValuePair<byte, List<CRankHallPlayerInfo>> rank in msg.m_mapRankHall)
            {
                List<GeneralItemData> list = new List<GeneralItemData>();
                foreach (CRankHallPlayerInfo player in rank.Value)
                {
                    list.Add(new GeneralItemData { otherRoleInfo = player });
                }
                CurrRankData.generalItemDataDic[(ERankType)rank.Key] = list;
            }
            Messenger<GameMsg_S2C_GetRankHallResult>.Broadcast("GetRankHallDataRes", msg);
        }

        /// <summary>Asks for the current page of a ranking; "GetRankDataRes" tells when it is here.</summary>
        public void SendMsgGetRankDate(ERankDetailType detailType, ERankType rankType)
        {
            GameMsg_C2S_GetRankData msg = new GameMsg_C2S_GetRankData();
            msg.m_nDetailType = (byte)detailType;
            msg.m_nRankType = (byte)rankType;
            msg.m_nPage = (ushort)currPage;
            msg.m_nCount = PageSize;
            ClientHandle.SendMsg(msg);
        }

        private void OnGetRankDataRes(GameMsg_S2C_GetRankDataRes msg)
        {
            CurrRowItemDataList = new List<RankItemData>();
            foreach (CRankRowInfo row in msg.m_listRows)
            {
                CurrRowItemDataList.Add(new RankItemData { rowInfo = row });
            }
            SetPages(msg.m_nTotal, msg.m_nMyRank);
            CurrMyHomeValue = msg.m_nMyHomeValue;
            Messenger.Broadcast("GetRankDataRes");
        }

        /// <summary>Asks for the current page of the baby ranking of an ability; "GetBabyRankDataRes" tells when it is here.</summary>
        public void SendMsgGetBabyRankDate(EBabyAbilityType type)
        {
            ClientHandle.SendMsg_GetBabyRank(type, (byte)currPage, PageSize, (GameMsg_S2C_GetBabyRankRes msg) =>
            {
                currBabyItemDataList = new List<RankBabyItemData>();
                foreach (CBabyRankClientInfo row in msg.m_listRank)
                {
                    currBabyItemDataList.Add(new RankBabyItemData { rowInfo = row });
                }
                SetPages(msg.m_nTotal, msg.m_nMyRank);
                Messenger.Broadcast("GetBabyRankDataRes");
            });
        }

        private void SetPages(int total, uint myRank)
        {
            m_RankCount = total;
            totlaPages = (total + PageSize - 1) / PageSize;
            currMyRank = (int)myRank;
        }
    }
}
