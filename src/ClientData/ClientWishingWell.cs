using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The wishing wells: each well's free wishes, the wishes each pool has had, the coins the
    /// player holds for them, the wish request, and the star shop whose exchanges the wishes'
    /// stones buy.
    /// </summary>
    public class ClientWishingWell : CSingleton<ClientWishingWell>, IClentDataProcesser
    {
        /// <summary>
        /// Called with whether a free wish waits, when that may have changed.
        /// </summary>
        public Action<bool> WishingWellEvent;

        private Dictionary<eWishingWellType, WishingWellRecord> m_Records = new Dictionary<eWishingWellType, WishingWellRecord>();
        private Dictionary<uint, uint> m_OpenPoolNum = new Dictionary<uint, uint>();
        private eWishingWellCallType m_CallType;

        public bool IsGetInfo { get; private set; }

        // The star shop: its exchanges now (id, times taken) and its refreshes.
        private Dictionary<uint, uint> m_Exchange = new Dictionary<uint, uint>();
        public uint RefreshCount { get; private set; }
        public uint MaxRefreshNum { get; private set; }
        public List<uint> ListRefreshPrice { get; private set; } = new List<uint>();
        public MallCurrencyType RefreshCurrency { get; private set; }

        /// <summary>
        /// Whether a wish that lacks coins may buy them with currency.
        /// </summary>
        public bool IsUseCurrencyCall { get; private set; }

        public Dictionary<uint, uint> GetOpenPoolNumDic
        {
            get { return m_OpenPoolNum; }
        }

        public uint myAngelCoinCount
        {
            get { return CSingleton<ClientItem>.Singleton.GetItemNum(Config_t_consume.eConsumeItemType.AngelCoin); }
        }

        public uint mySpriteCoinCount
        {
            get { return CSingleton<ClientItem>.Singleton.GetItemNum(Config_t_consume.eConsumeItemType.SpriteCoin); }
        }

        public void RegisterMessage()
        {
            CClientCore client = Common.AppInterface.ClientHandle;
            client.SetMsgHandler<GameMsg_S2C_GetWishingWellInfoRes>(GameMsgType.MSG_S2C_GetWishingWellInfoRes, GameMsg_S2C_GetWishingWellInfoRes.CreateMsg, OnGetInfoRes);
            client.SetMsgHandler<GameMsg_S2C_WishingWellCallRes>(GameMsgType.MSG_S2C_WishingWellCallRes, GameMsg_S2C_WishingWellCallRes.CreateMsg, OnWishingWellCallRes);
            client.SetMsgHandler<GameMsg_S2C_WishingWellExchangeRes>(GameMsgType.MSG_S2C_WishingWellExchangeRes, GameMsg_S2C_WishingWellExchangeRes.CreateMsg, OnExchangeRes);
            client.SetMsgHandler<GameMsg_S2C_WishingWellExchangeRefreshRes>(GameMsgType.MSG_S2C_WishingWellExchangeRefreshRes, GameMsg_S2C_WishingWellExchangeRefreshRes.CreateMsg, OnExchangeRefreshRes);
        }

        public void RemoveMessage()
        {
            CClientCore client = Common.AppInterface.ClientHandle;
            client.SetMsgHandler<GameMsg_S2C_GetWishingWellInfoRes>(GameMsgType.MSG_S2C_GetWishingWellInfoRes, null);
            client.SetMsgHandler<GameMsg_S2C_WishingWellCallRes>(GameMsgType.MSG_S2C_WishingWellCallRes, null);
            client.SetMsgHandler<GameMsg_S2C_WishingWellExchangeRes>(GameMsgType.MSG_S2C_WishingWellExchangeRes, null);
            client.SetMsgHandler<GameMsg_S2C_WishingWellExchangeRefreshRes>(GameMsgType.MSG_S2C_WishingWellExchangeRefreshRes, null);
        }

        public void ClearData()
        {
            IsGetInfo = false;
            IsUseCurrencyCall = false;
            m_Records.Clear();
            m_OpenPoolNum.Clear();
            m_Exchange.Clear();
            RefreshCount = 0;
        }

        public void Update()
        {
        }

        public void SendMsgGetInfo()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_GetWishingWellInfo());
        }

        public void WishingWellCall(uint poolID, eWishingWellCallType type)
        {
            m_CallType = type;
            GameMsg_C2S_WishingWellCall msg = new GameMsg_C2S_WishingWellCall();
            msg.m_nPoolID = poolID;
            msg.m_nCallType = (byte)type;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        private void OnGetInfoRes(GameMsg_S2C_GetWishingWellInfoRes msg)
        {
            IsGetInfo = true;
            IsUseCurrencyCall = msg.m_bUseCurrencyCall;
            m_Records.Clear();
            foreach (WishingWellRecord record in msg.m_listRecord)
            {
                m_Records[(eWishingWellType)record.m_nType] = record;
            }
            m_OpenPoolNum.Clear();
            foreach (WishPoolCount pool in msg.m_listPoolCount)
            {
                m_OpenPoolNum[pool.m_nPoolID] = pool.m_nCount;
            }
            SetExchange(msg.m_listExchange, msg.m_nRefreshCount);
            MaxRefreshNum = msg.m_nMaxRefreshNum;
            ListRefreshPrice = new List<uint>(msg.m_listRefreshPrice);
            RefreshCurrency = (MallCurrencyType)msg.m_nRefreshCurrency;
            Messenger.Broadcast("WishingWellRefreshInfo");
            NotifyFree();
        }

        /// <summary>
        /// A wish made updates its well's free wishes and its pool's count by the wishes made.
        /// </summary>
        private void OnWishingWellCallRes(GameMsg_S2C_WishingWellCallRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                m_Records[(eWishingWellType)msg.m_Record.m_nType] = msg.m_Record;
                uint count;
                m_OpenPoolNum.TryGetValue(msg.m_nPoolID, out count);
                m_OpenPoolNum[msg.m_nPoolID] = count + (uint)m_CallType;
                NotifyFree();
            }
            Messenger<uint, List<RewardItemElem>>.Broadcast("OnWishingWellCall", msg.m_nMsgCode, msg.m_listItems);
        }

        /// <summary>
        /// The star shop's exchanges now: id and the times taken.
        /// </summary>
        public Dictionary<uint, uint> GetWishingWellExchangeData()
        {
            return m_Exchange;
        }

        public void ExchangeItem(uint exchangeID)
        {
            GameMsg_C2S_WishingWellExchange msg = new GameMsg_C2S_WishingWellExchange();
            msg.m_nExchangeID = exchangeID;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void RefreshExchangeItem()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_WishingWellExchangeRefresh());
        }

        private void SetExchange(List<WishExchangeData> list, uint refreshCount)
        {
            m_Exchange.Clear();
            foreach (WishExchangeData data in list)
            {
                m_Exchange[data.m_nExchangeID] = data.m_nCount;
            }
            RefreshCount = refreshCount;
        }

        private void OnExchangeRes(GameMsg_S2C_WishingWellExchangeRes msg)
        {
            uint count;
            if (msg.m_nMsgCode == 0 && m_Exchange.TryGetValue(msg.m_nExchangeID, out count))
            {
                m_Exchange[msg.m_nExchangeID] = count + 1;
            }
            Messenger<uint>.Broadcast("OnExchangeItem", msg.m_nMsgCode);
        }

        private void OnExchangeRefreshRes(GameMsg_S2C_WishingWellExchangeRefreshRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                SetExchange(msg.m_listExchange, msg.m_nRefreshCount);
            }
            Messenger<uint>.Broadcast("OnRefreshExchangeItem", msg.m_nMsgCode);
        }

        private void NotifyFree()
        {
            if (WishingWellEvent != null)
            {
                WishingWellEvent(IsSpriteFree() || IsAngelFree());
            }
        }

        /// <summary>
        /// A well's free wishes; none are left before the server has told them.
        /// </summary>
        public WishingWellRecord GetWishingWellRecord(eWishingWellType type)
        {
            WishingWellRecord record;
            if (!m_Records.TryGetValue(type, out record))
            {
                record = new WishingWellRecord { m_nType = (byte)type };
                m_Records[type] = record;
            }
            return record;
        }

        /// <summary>
        /// A free wish is left and its time has come.
        /// </summary>
        private static bool IsFree(eWishingWellType type)
        {
            WishingWellRecord record = Singleton.GetWishingWellRecord(type);
            return record.m_LeftFreeCount > 0 && (int)record.m_LastFreeTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime <= 0;
        }

        public static bool IsSpriteFree()
        {
            return IsFree(eWishingWellType.Sprite);
        }

        public static bool IsAngelFree()
        {
            return IsFree(eWishingWellType.Angel);
        }
    }
}
