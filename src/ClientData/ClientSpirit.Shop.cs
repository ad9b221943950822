using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The spirit shops: which are open (t_spirit_shop_constant's dates and opening hour, by the
    /// server's clock), the entries exchanged so far as the server last listed them, and the
    /// exchange request.
    /// </summary>
    public partial class ClientSpirit
    {
        /// <summary>The entries exchanged so far by exchange id; null until the server lists them.</summary>
        public Dictionary<uint, SpriteShopExchangeData> m_listSpiritExchange;

        /// <summary>The first shop in the table that is open now, or 0 when none is.</summary>
        public uint GetFirstOpenShopID()
        {
            foreach (Item_t_spirit_shop_constant shop in Config_t_spirit_shop_constant.Singleton.Array)
            {
                if (CurShopIsOpen(shop.f_ShopID))
                {
                    return shop.f_ShopID;
                }
            }
            return 0;
        }

        /// <summary>
        /// Open from f_StartTime o'clock on f_BeginDate to the end of f_EndDate (both "MM-dd", a
        /// range that passes the new year wraps); a shop with no dates is always open.
        /// </summary>
        public bool CurShopIsOpen(uint shopID)
        {
            Item_t_spirit_shop_constant shop = null;
            foreach (Item_t_spirit_shop_constant config in Config_t_spirit_shop_constant.Singleton.Array)
            {
                if (config.f_ShopID == shopID)
                {
                    shop = config;
                    break;
                }
            }
            if (shop == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(shop.f_BeginDate) || string.IsNullOrEmpty(shop.f_EndDate))
            {
                return true;
            }
            DateTime now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            DateTime begin = DateTime.ParseExact(shop.f_BeginDate, "MM-dd", CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact(shop.f_EndDate, "MM-dd", CultureInfo.InvariantCulture);
            int today = now.Month * 100 + now.Day;
            int first = begin.Month * 100 + begin.Day;
            int last = end.Month * 100 + end.Day;
            bool inDates = first <= last ? today >= first && today <= last : today >= first || today <= last;
            if (!inDates)
            {
                return false;
            }
            int startHour;
            if (today == first && int.TryParse(shop.f_StartTime, out startHour) && now.Hour < startHour)
            {
                return false;
            }
            return true;
        }

        public void SendSpriteShopExchangeItem(uint exchangeID, uint count)
        {
            GameMsg_C2S_SpriteShopExchangeItem msg = new GameMsg_C2S_SpriteShopExchangeItem();
            msg.m_nExchangeID = exchangeID;
            msg.m_nCount = count;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        partial void RegisterShopMessage(UnityGMClient.Network.SpriteMsgProgresser processer)
        {
            processer.onGetSpriteShopExchangeInfoRes = OnGetShopExchangeInfoRes;
            processer.onSpriteShopExchangeItemRes = msg => Messenger<GameMsg_S2C_SpriteShopExchangeItemRes>.Broadcast("Str_SpiritNewShopExchangeItemRes", msg);
        }

        partial void ClearShopData()
        {
            m_listSpiritExchange = null;
        }

        private void OnGetShopExchangeInfoRes(GameMsg_S2C_GetSpriteShopExchangeInfoRes msg)
        {
            m_listSpiritExchange = new Dictionary<uint, SpriteShopExchangeData>();
            foreach (SpriteShopExchangeData data in msg.m_listExchange)
            {
                m_listSpiritExchange[data.m_nExchangeID] = data;
            }
        }
    }
}
