/*
 * Tracks whether a timed shop activity is open, driven by server pushes, and fetches its table
 * mapping entry ids to end times on demand. Open and close changes, table arrivals and purchase
 * results are announced to listeners through Messenger broadcasts keyed by the string constants at
 * the end. Update polls against the largest end time and closes the activity once the computed
 * time left is zero or less. Each request shows a waiting indicator, and the matching response
 * handler hides it.
 */
using Common;
using Common.Messenger;
using Modules;
using Modules.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient;

namespace ClientData
{
    public class ClientMysticShop : UnityGMClient.Network.Utility.CSingleton<ClientMysticShop>,IClentDataProcesser
    {
        private bool m_isOpen = false;
        private bool m_isShowRedPoint = false;
        private uint m_maxEndTime = 0;  // all的最大结束时间
        /// <summary>
        /// Maps each entry id to its end time. It is null until a non-empty response arrives and
        /// again after an empty one.
        /// </summary>
        private Dictionary<byte, uint> m_mysticDic = null;

        public bool isOpen
        {
            get { return m_isOpen; }
        }

        public Dictionary<byte, uint> mysticDic
        {
            get { return m_mysticDic; }
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegMsg_SynActivityMystic(OnPushMsgSynActivityMystic);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RemoveMysticRegisterMsg();
        }

        /// <summary>
        /// Frame counter that makes the expiry check run on every 31st Update call instead of every
        /// call.
        /// </summary>
        private uint m_calCount = 0;
        public void Update()
        {
            // Checks only while the activity is open and after an end time has been received.
            if (m_isOpen)
            {
                if (m_maxEndTime != 0)
                {
                    m_calCount++;
                    if (m_calCount > 30)
                    {
                        m_calCount = 0;
                        // Time left against the saved server time. Zero or less closes the
                        // activity and broadcasts a hide.
                        long leftTime = m_maxEndTime - ClientPlayer.Singleton.SavedServerTime;
                        if (leftTime <= 0)
                        {
                            Messenger<bool>.Broadcast(clientMysticIsShow, false);
                            m_isOpen = false;
                            m_isShowRedPoint = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is reset here, so the open state, the table and m_maxEndTime persist until the
        /// next push or response.
        /// </summary>
        public void ClearData()
        {
            
        }

        /// <summary>
        /// Push handler registered in RegisterMessage.
        /// </summary>
        void OnPushMsgSynActivityMystic(object msg)
        {
            var param = (GameMsg_S2C_SynActivityMystic)msg;
            m_isOpen = param.isOpen;
            // A push with isOpen false clears the flag, resets the red point and broadcasts a hide
            // message.
            if (!m_isOpen)
            {
                Messenger<bool>.Broadcast(clientMysticIsShow, false);
                m_isShowRedPoint = false;
            }
            // Opening shows the entry point, requests the table and raises the red-point flag,
            // which decides how the response handler orders the table.
            if (m_isOpen)
            {
                Messenger<bool>.Broadcast(clientMysticIsShow, true);
                SendGetActivityMystic();
                m_isShowRedPoint = true;
            }           
        }

        // 向服务器发送获取特殊商店数据请求
        public void SendGetActivityMystic()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            Common.AppInterface.ClientHandle.SendMsg_GetActivityMystic(SendGetActivityMysticRes);
        }

        /// <summary>
        /// A null or empty table closes the activity. Otherwise the table is ordered and
        /// m_maxEndTime is raised, never lowered. The list broadcast goes out in both cases.
        /// </summary>
        void SendGetActivityMysticRes(object ret)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            var param = (GameMsg_S2C_GetActivityMysticRes)ret;
            Dictionary<byte, uint> tempDic = param.mysticDic;
            if (tempDic == null || tempDic.Count == 0)
            {
                m_isOpen = false;
                Messenger<bool>.Broadcast(clientMysticIsShow, false);
                m_isShowRedPoint = false;
                m_mysticDic = null;
            }
            else
            {
                // With the red point on, entries are inserted by descending id; otherwise by
                // ascending end time. Example: {1: 300, 2: 500} gives ids 2, 1 with the red point
                // and 1, 2 without.
                if (m_isShowRedPoint)
                {
                    m_mysticDic = tempDic.OrderByDescending(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                }
                else
                {
                    m_mysticDic = tempDic.OrderBy(o => o.Value).ToDictionary(p => p.Key, o => o.Value);
                }
                foreach (var item in m_mysticDic)
                {
                    if (item.Value > m_maxEndTime)
                        m_maxEndTime = item.Value;
                }
            }
            Messenger.Broadcast(clientMysticShopGetMysticList);
        }

        public void HideRedPoint()
        {
            m_isShowRedPoint = false;
        }


        public void SendBuyMystic(byte id)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            Common.AppInterface.ClientHandle.SendMsg_ActivityMysticBuy(id, SendBuyMysticRes);
        }

        /// <summary>
        /// Forwards the server's result code and item id to listeners unchanged.
        /// </summary>
        void SendBuyMysticRes(object ret)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            var param = (GameMsg_S2C_ActivityMysticBuyRes)ret;
            Messenger<uint, byte>.Broadcast(clientMysticShopBuyMystic, param.code, param.id);
        }


        /// <summary>
        /// Returns false without reading m_isShowRedPoint.
        /// </summary>
        public bool isNeedShowRedPoint()
        {
            return false;
        }

        /// <summary>
        /// Broadcast with no payload after each table response.
        /// </summary>
        public const string clientMysticShopGetMysticList = "clientMysticShopGetMysticList";

        /// <summary>
        /// Broadcast carrying the result code and item id.
        /// </summary>
        public const string clientMysticShopBuyMystic = "clientMysticShopBuyMystic";

        /// <summary>
        /// Broadcast carrying true to show the activity and false to hide it.
        /// </summary>
        public const string clientMysticIsShow = "clientMysticIsShow";

    }
}
