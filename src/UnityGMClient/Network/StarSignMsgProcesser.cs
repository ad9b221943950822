/*
 * Routes star sign responses to four caller-set delegates. RegMsgConstruct registers a factory for
 * each response type in the shared msgMap, and ContainsMsgProcesser accepts ids whose high byte is
 * 0x2D. DispatchMsg forwards each matched message to its delegate, or logs a warning for any other
 * type.
 */
using System;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
    // 星座
    public class StarSignMsgProcesser : IMsgProcesser
    {
        /// <summary>
        /// DispatchMsg invokes these delegates. A null one means that response is dropped without a
        /// log entry.
        /// </summary>
        public CClientCore.PushMsgGetStarSignInfoHandle onPushMsgGetStarSignInfo;
        public CClientCore.MsgCallbackChangeStarSignHandle onChangeStarSignCallback;
        public CClientCore.MsgCallbackInjectStarSandHandle onInjectStarSandCallback;
        public CClientCore.MsgCallbackChartCallHandle onChartCallCallback;

        /// <summary>
        /// Every type registered here has a matching branch in DispatchMsg; a type added to only
        /// one of the two ends in the warning.
        /// </summary>
        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_StarSign_SyncInfo, GameMsg_S2C_StarSign_SyncInfo.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_StarSign_SwitchRes, GameMsg_S2C_StarSign_SwitchRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_StarSign_InjectSandRes, GameMsg_S2C_StarSign_InjectSandRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_StarSign_OpenChartRes, GameMsg_S2C_StarSign_OpenChartRes.CreateMsg);
        }

        /// <summary>
        /// Masks off the low byte: 0x2D03 &amp; 0xff00 = 0x2D00 returns true, while 0x2E03 gives
        /// 0x2E00 and returns false.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId)
        {
            //只有这个msgid列表可以用
            uint msg = (uint) (msgId & 0xff00);

            if (msg == 0x2D00)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each branch casts with as to the concrete class matching Type. The local name
        /// getStarSignInfo is reused in every branch, each one scoped to its own block.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_StarSign_SyncInfo)
            {
                GameMsg_S2C_StarSign_SyncInfo getStarSignInfo = msg as GameMsg_S2C_StarSign_SyncInfo;
                if (onPushMsgGetStarSignInfo != null)
                    onPushMsgGetStarSignInfo(getStarSignInfo);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_StarSign_SwitchRes)
            {
                GameMsg_S2C_StarSign_SwitchRes getStarSignInfo = msg as GameMsg_S2C_StarSign_SwitchRes;
                if (onChangeStarSignCallback != null)
                    onChangeStarSignCallback(getStarSignInfo);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_StarSign_InjectSandRes)
            {
                GameMsg_S2C_StarSign_InjectSandRes getStarSignInfo = msg as GameMsg_S2C_StarSign_InjectSandRes;
                if (onInjectStarSandCallback != null)
                    onInjectStarSandCallback(getStarSignInfo);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_StarSign_OpenChartRes)
            {
                GameMsg_S2C_StarSign_OpenChartRes getStarSignInfo = msg as GameMsg_S2C_StarSign_OpenChartRes;
                if (onChartCallCallback != null)
                    onChartCallCallback(getStarSignInfo);
            }
            else
            {
                // Other types are only logged with their Type and MsgId; nothing is thrown.
                CSingleton<CTrace>.Singleton.warn("StarSignMsgProcesser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
    }
}
