using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 服装染色: the colours of the items the player dyed, by item, and the request that dyes one.
    /// </summary>
    public class ClientDiscolor : CSingleton<ClientDiscolor>, IClentDataProcesser
    {
        public Dictionary<long, ItemDiscolor> myDiscolorInfo = new Dictionary<long, ItemDiscolor>();

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        public void RegisterMessage()
        {
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            myDiscolorInfo.Clear();
        }

        public void Update()
        {
        }

        /// <summary>
        /// Dyes an item, its colours by channel; once the server takes them they are kept and
        /// onSuccess runs.
        /// </summary>
        public void UpdateDiscolorData(long singleID, Dictionary<byte, Color> colors, Action onSuccess)
        {
            GameMsg_C2S_UpdateItemDiscolor msg = new GameMsg_C2S_UpdateItemDiscolor();
            msg.m_nSingleID = singleID;
            foreach (KeyValuePair<byte, Color> channel in colors)
            {
                msg.m_Discolor.m_mapColor[channel.Key] = Pack(channel.Value);
            }
            ClientHandle.SetMsgHandler<GameMsg_S2C_UpdateItemDiscolorRes>(GameMsgType.MSG_S2C_UpdateItemDiscolorRes, GameMsg_S2C_UpdateItemDiscolorRes.CreateMsg, (GameMsg_S2C_UpdateItemDiscolorRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                myDiscolorInfo[singleID] = msg.m_Discolor;
                if (onSuccess != null)
                {
                    onSuccess();
                }
            });
            ClientHandle.SendMsg(msg);
        }

        private static uint Pack(Color color)
        {
            return ((uint)Mathf.RoundToInt(color.r * 255) << 24) | ((uint)Mathf.RoundToInt(color.g * 255) << 16)
                | ((uint)Mathf.RoundToInt(color.b * 255) << 8) | (uint)Mathf.RoundToInt(color.a * 255);
        }
    }
}
