using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The spirit exchange: its list as the server last sent it (asked for again after a paid
    /// refresh), the refreshes' prices and currency, and the unlock and exchange of an entry,
    /// whose replies mark the entry before the window hears of them.
    /// </summary>
    public partial class ClientSpirit
    {
        public ClientSpiritExchangeInfo ExchangeInfo = new ClientSpiritExchangeInfo();

        /// <summary>The paid refreshes' prices in turn; past the end the last one stands.</summary>
        public List<uint> RefreshExchangePrices = new List<uint>();

        public MallCurrencyType RefreshCurrency;

        /// <summary>Whether the list must be asked for: not yet received, or refreshed since.</summary>
        public bool IsNeedGetInfo { get; private set; } = true;

        public void SendMsgGetExchangeList()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_GetExchangeList());
        }

        public void SendMsgGetSpriteShopExchangeInfo()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_GetSpriteShopExchangeInfo());
        }

        public void SendMsgExchangeRefresh()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Sprite_ExchangeRefresh());
        }

        public void SendMsgExchangeUnlock(ushort exchangeID)
        {
            GameMsg_C2S_Sprite_ExchangeUnlock msg = new GameMsg_C2S_Sprite_ExchangeUnlock();
            msg.m_nExchangeID = exchangeID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgExchange(ushort exchangeID)
        {
            GameMsg_C2S_Sprite_Exchange msg = new GameMsg_C2S_Sprite_Exchange();
            msg.m_nExchangeID = exchangeID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        private void RegisterExchangeMessage(UnityGMClient.Network.SpriteMsgProgresser processer)
        {
            processer.onSpriteGetExchangeListResCallback = OnGetExchangeListRes;
            processer.onSpriteExchangeRefreshResCallback = OnExchangeRefreshRes;
            processer.onSpriteExchangeUnlockResCallback = OnExchangeUnlockRes;
            processer.onSpriteExchangeResCallback = OnExchangeRes;
        }

        private void OnGetExchangeListRes(GameMsg_S2C_Sprite_GetExchangeListRes msg)
        {
            ClientSpiritExchangeInfo info = new ClientSpiritExchangeInfo();
            info.alreadyRefreshCount = msg.m_nAlreadyRefreshCount;
            info.freeRefreshCount = msg.m_nFreeRefreshCount;
            foreach (SpriteExchangeItemInfo entry in msg.m_listItems)
            {
                ClientSpiritExchangeItem item = new ClientSpiritExchangeItem();
                item.exchangeID = entry.m_nExchangeID;
                item.itemData = ClientItemData.CreateItem(entry.m_item.m_nItemID, 1, entry.m_item.m_nMatune);
                item.exchangeCount = entry.m_item.m_nCount;
                item.exchangePrice = entry.m_nPrice;
                item.bUnlock = entry.m_bUnlock;
                item.unlockPrice = entry.m_nUnlockPrice;
                item.bValid = entry.m_bValid;
                info.listItems.Add(item);
            }
            ExchangeInfo = info;
            RefreshExchangePrices = new List<uint>(msg.m_listRefreshPrices);
            RefreshCurrency = (MallCurrencyType)msg.m_nRefreshCurrency;
            IsNeedGetInfo = false;
            Messenger.Broadcast("OnSpiritGetExchangeRes");
        }

        private void OnExchangeRefreshRes(GameMsg_S2C_Sprite_ExchangeRefreshRes msg)
        {
            if (msg.m_nRes == 0)
            {
                IsNeedGetInfo = true;
                SendMsgGetExchangeList();
            }
            Messenger<uint>.Broadcast("OnSpiritExchangeRefreshRes", msg.m_nRes);
        }

        private void OnExchangeUnlockRes(GameMsg_S2C_Sprite_ExchangeUnlockRes msg)
        {
            ClientSpiritExchangeItem item = FindExchangeItem(msg.m_nExchangeID);
            if (msg.m_nRes == 0 && item != null)
            {
                item.bUnlock = true;
            }
            Messenger<uint, ushort>.Broadcast("OnSpiritExchangeUnlockRes", msg.m_nRes, msg.m_nExchangeID);
        }

        private void OnExchangeRes(GameMsg_S2C_Sprite_ExchangeRes msg)
        {
            ClientSpiritExchangeItem item = FindExchangeItem(msg.m_nExchangeID);
            if (msg.m_nRes == 0 && item != null)
            {
                item.bValid = false;
            }
            Messenger<uint, ushort, RewardItemElem>.Broadcast("OnSpiritExchangeRes", msg.m_nRes, msg.m_nExchangeID, msg.m_reward);
        }

        private ClientSpiritExchangeItem FindExchangeItem(ushort exchangeID)
        {
            return ExchangeInfo.listItems.Find(x => x.exchangeID == exchangeID);
        }
    }
}
