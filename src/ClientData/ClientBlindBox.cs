using System.Collections.Generic;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Blind boxes: the series on sale (t_blindbox_series, open by date and sex), the boxes the
    /// player holds, opened (the show case) or not (the cabinet), the badges they gave, the styles
    /// a series' shop shows now; and the requests that refresh that shop, buy, use luck, open, give
    /// away and destroy boxes.
    /// </summary>
    public class ClientBlindBox : CSingleton<ClientBlindBox>, IClentDataProcesser
    {
        public const string BlindBox_RefreshBlindBox = "BlindBox_RefreshBlindBox";
        public const string BlindBox_UseLucky = "BlindBox_UseLucky";
        public const string BlindBox_BuyBlindbox = "BlindBox_BuyBlindbox";
        public const string BlindBox_OpenBlindBox = "BlindBox_OpenBlindBox";
        public const string BlindBox_SendBlindBox = "BlindBox_SendBlindBox";
        public const string BlindBox_DestroyBlindBox = "BlindBox_DestroyBlindBox";

        /// <summary>
        /// The part of the blind box screens the guide button explains (the premium guide's row).
        /// </summary>
        public enum CurrGuideModule
        {
            None = 0,
            Mall = 1,
            BlindBox = 2,
            Cabine = 3,
            Buy = 4,
        }

        /// <summary>
        /// The mall's tabs that filter the series.
        /// </summary>
        public enum CurrShowTag
        {
            Cloth = 1,
            Jewelry = 2,
            Discount = 3,
            LimitedTime = 4,
        }

        public CurrGuideModule GuideModule;

        private Dictionary<uint, BlindBoxInfo> m_Boxes = new Dictionary<uint, BlindBoxInfo>();

        /// <summary>
        /// The badges (items) the player's boxes gave.
        /// </summary>
        public List<uint> ListBadge = new List<uint>();

        /// <summary>
        /// The styles in the slots of the series' shop last refreshed, by slot.
        /// </summary>
        public List<ushort> ListCurrVecID = new List<ushort>();

        public bool IsHaveBadge
        {
            get { return ListBadge.Count > 0; }
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SyncBlindBox>(GameMsgType.MSG_S2C_SyncBlindBox, GameMsg_S2C_SyncBlindBox.CreateMsg, OnSyncBlindBox);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SyncBlindBox>(GameMsgType.MSG_S2C_SyncBlindBox, null);
        }

        public void ClearData()
        {
            m_Boxes.Clear();
            ListBadge.Clear();
            ListCurrVecID.Clear();
            GuideModule = CurrGuideModule.None;
        }

        public void Update()
        {
        }

        private void OnSyncBlindBox(GameMsg_S2C_SyncBlindBox msg)
        {
            m_Boxes.Clear();
            foreach (BlindBoxInfo box in msg.m_listBox)
            {
                m_Boxes[box.m_nID] = box;
            }
            ListBadge = new List<uint>(msg.m_listBadge);
        }

        #region 商城
        /// <summary>
        /// The series on sale now for the sex (or for both), test series left out.
        /// </summary>
        public List<Item_t_blindbox_series> GetAllGoods(Sex_Type sex)
        {
            List<Item_t_blindbox_series> list = new List<Item_t_blindbox_series>();
            System.DateTime now = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            foreach (Item_t_blindbox_series config in Config_t_blindbox_series.Singleton.Array)
            {
                if (config.f_Baby == 0 && (config.f_Gender == (ushort)Sex_Type.Both || config.f_Gender == (ushort)sex)
                    && Config_t_blindbox_series.Singleton.IsOpen(config, now))
                {
                    list.Add(config);
                }
            }
            return list;
        }

        public List<Item_t_blindbox_series> GetRecommendGoods(Sex_Type sex)
        {
            return GetAllGoods(sex).FindAll(config => config.f_Recommend == 1);
        }

        /// <summary>
        /// Cloth and jewelry are the series' kinds (f_Classification 1 and 2); the discounted
        /// ones sell under full price, the limited ones have an end date.
        /// </summary>
        public List<Item_t_blindbox_series> GetCurrTagGoods(Sex_Type sex, CurrShowTag tag)
        {
            switch (tag)
            {
                case CurrShowTag.Cloth:
                    return GetAllGoods(sex).FindAll(config => config.f_Classification == 1);
                case CurrShowTag.Jewelry:
                    return GetAllGoods(sex).FindAll(config => config.f_Classification == 2);
                case CurrShowTag.Discount:
                    return GetAllGoods(sex).FindAll(config => config.f_Discount < 100);
                case CurrShowTag.LimitedTime:
                    return GetAllGoods(sex).FindAll(config => Config_t_blindbox_series.Singleton.isLimitedTime(config));
            }
            return new List<Item_t_blindbox_series>();
        }

        /// <summary>
        /// The styles of the series the player has opened.
        /// </summary>
        public List<ushort> GetHaveStyeBySeriesID(ushort seriesID)
        {
            List<ushort> styles = new List<ushort>();
            foreach (BlindBoxInfo box in m_Boxes.Values)
            {
                Item_t_blindbox config = Config_t_blindbox.Singleton.GetConfig(box.m_nType);
                if (box.m_bOpen && config != null && config.f_SeriesID == seriesID && !styles.Contains((ushort)box.m_nType))
                {
                    styles.Add((ushort)box.m_nType);
                }
            }
            return styles;
        }
        #endregion

        #region 储物柜
        private Dictionary<uint, BlindboxData> GetBoxes(bool opened)
        {
            Dictionary<uint, BlindboxData> boxes = new Dictionary<uint, BlindboxData>();
            foreach (BlindBoxInfo box in m_Boxes.Values)
            {
                if (box.m_bOpen == opened)
                {
                    boxes[box.m_nID] = new BlindboxData { m_nType = box.m_nType };
                }
            }
            return boxes;
        }

        public Dictionary<uint, BlindboxData> GetNotOpenBlindBox()
        {
            return GetBoxes(false);
        }

        public Dictionary<uint, BlindboxData> GetOpenBlindBox()
        {
            return GetBoxes(true);
        }
        #endregion

        #region 引导
        /// <summary>
        /// Whether the one-time guide of this key was shown (saved on this device).
        /// </summary>
        public bool GetBlindBoxSystemState(string key)
        {
            return PlayerPrefs.GetInt(key, 0) != 0;
        }

        public void SetBlindBoxSystemState(string key, int state)
        {
            PlayerPrefs.SetInt(key, state);
            PlayerPrefs.Save();
        }
        #endregion

        #region 请求
        public void SendMsg_RefreshBlindBox(ushort seriesID)
        {
            GameMsg_C2S_RefreshBlindBox msg = new GameMsg_C2S_RefreshBlindBox();
            msg.m_nSeriesID = seriesID;
            Common.AppInterface.ClientHandle.SendMsg_RefreshBlindBox(msg, (GameMsg_S2C_RefreshBlindBoxRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                ListCurrVecID = new List<ushort>(r.m_listStyle);
                Messenger.Broadcast(BlindBox_RefreshBlindBox);
            });
        }

        /// <summary>
        /// Buys the boxes of the chosen slots of the series' shop, with a coupon (0 for none).
        /// </summary>
        public void SendMsg_BuyBlindBox(ushort seriesID, List<ushort> slots, uint couponID)
        {
            GameMsg_C2S_BuyBlindBox msg = new GameMsg_C2S_BuyBlindBox();
            msg.m_nSeriesID = seriesID;
            msg.m_listSlot.AddRange(slots);
            msg.m_nCouponID = couponID;
            Common.AppInterface.ClientHandle.SendMsg_BuyBlindBox(msg, (GameMsg_S2C_BuyBlindBoxRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    foreach (BlindBoxInfo box in r.m_listBox)
                    {
                        m_Boxes[box.m_nID] = box;
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
                Messenger<uint>.Broadcast(BlindBox_BuyBlindbox, r.m_nMsgCode);
            });
        }

        /// <summary>
        /// Spends luck on the series' shop: the server names a style it holds.
        /// </summary>
        public void SendMsg_UseLucky(ushort seriesID, int count)
        {
            GameMsg_C2S_BlindBoxUseLucky msg = new GameMsg_C2S_BlindBoxUseLucky();
            msg.m_nSeriesID = seriesID;
            msg.m_nCount = count;
            Common.AppInterface.ClientHandle.SendMsg_BlindBoxUseLucky(msg, (GameMsg_S2C_BlindBoxUseLuckyRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                Messenger<int, int>.Broadcast(BlindBox_UseLucky, r.m_nCount, r.m_nStyleID);
            });
        }

        public void SendMsg_OpenBlindBox(uint id)
        {
            GameMsg_C2S_OpenBlindBox msg = new GameMsg_C2S_OpenBlindBox();
            msg.m_nID = id;
            Common.AppInterface.ClientHandle.SendMsg_OpenBlindBox(msg, (GameMsg_S2C_OpenBlindBoxRes r) =>
            {
                BlindBoxInfo box;
                if (r.m_nMsgCode == 0 && m_Boxes.TryGetValue(r.m_nID, out box))
                {
                    box.m_bOpen = true;
                }
                Messenger<uint>.Broadcast(BlindBox_OpenBlindBox, r.m_nMsgCode);
            });
        }

        /// <summary>
        /// Gives a box to a friend.
        /// </summary>
        public void SendMsg_SendBlindBox(uint id, uint roleID)
        {
            GameMsg_C2S_SendBlindBox msg = new GameMsg_C2S_SendBlindBox();
            msg.m_nID = id;
            msg.m_nRoleID = roleID;
            Common.AppInterface.ClientHandle.SendMsg_SendBlindBox(msg, (GameMsg_S2C_SendBlindBoxRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    m_Boxes.Remove(r.m_nID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
                Messenger<uint>.Broadcast(BlindBox_SendBlindBox, r.m_nMsgCode);
            });
        }

        /// <summary>
        /// Recycles a box for currency, or (isRecycle false) puts its content in the bag.
        /// </summary>
        public void SendMsg_DestroyBlindBox(uint id, bool isRecycle)
        {
            GameMsg_C2S_DestroyBlindBox msg = new GameMsg_C2S_DestroyBlindBox();
            msg.m_nID = id;
            msg.m_bRecycle = isRecycle;
            Common.AppInterface.ClientHandle.SendMsg_DestroyBlindBox(msg, (GameMsg_S2C_DestroyBlindBoxRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    m_Boxes.Remove(r.m_nID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
                Messenger<uint, bool>.Broadcast(BlindBox_DestroyBlindBox, r.m_nMsgCode, r.m_bRecycle);
            });
        }
        #endregion
    }
}
