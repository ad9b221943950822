/*
 * Dispatches VIP responses to caller-assigned handlers. RegMsgConstruct registers a factory for
 * each handled type in the shared msgMap, ContainsMsgProcesser accepts ids with high byte 0x18,
 * and DispatchMsg calls the handler matching msg.Type. Null handlers are skipped without a log,
 * and unlisted types end in a warning.
 */
using System;
using UnityGMClient;
using UnityGMClient.Network.Utility;
namespace UnityGMClient.Network
{
    public class VIPMsgProgresser : IMsgProcesser
    {
        /// <summary>
        /// Each handler starts null and receives its message after an as cast to the concrete
        /// class; assigning with = replaces an earlier handler.
        /// </summary>
        public Action<GameMSG_S2C_UpdateVIPInfo> UpdateVIPInfoHandle = null;
        public Action<GameMsg_S2C_VIPLevelUpRewardResult> OnLevelUpRewardReturn = null;
        public Action<GameMsg_S2C_GetVIPDailyRewardResult> OnDailyRewardReturn = null;
        public Action<GameMsg_S2C_SetHideVIPRes> OnSetHideVipReturn = null;
		public Action<GameMsg_S2C_SendVIPGiftReward> SendVIPGiftRewardHandle = null;

        public void RegMsgConstruct()
        {
            // The update-info class is spelled GameMSG_S2C_UpdateVIPInfo, unlike the GameMsg_
            // classes, and DispatchMsg casts to that same spelling.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateVIPInfo, GameMSG_S2C_UpdateVIPInfo.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_VIPLevelUpRewardResult, GameMsg_S2C_VIPLevelUpRewardResult.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetVIPDailyRewardResult, GameMsg_S2C_GetVIPDailyRewardResult.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SetHideVIPRes, GameMsg_S2C_SetHideVIPRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SendVIPGiftReward, GameMsg_S2C_SendVIPGiftReward.CreateMsg);
        }

        /// <summary>
        /// The low byte is masked away: 0x1801 &amp; 0xff00 = 0x1800 gives true, while 0x1901 gives
        /// 0x1900 and false.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId)
        {
            uint msg = (uint)(msgId & 0xff00);

            if (msg == 0x1800)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Branches on msg.Type in order, first match wins; each branch casts and then calls its
        /// handler only when it is set.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_UpdateVIPInfo)
            {
                GameMSG_S2C_UpdateVIPInfo resMsg = msg as GameMSG_S2C_UpdateVIPInfo;
                if (UpdateVIPInfoHandle != null)
                    UpdateVIPInfoHandle(resMsg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_VIPLevelUpRewardResult)
            {
                GameMsg_S2C_VIPLevelUpRewardResult lvUpRewardMsg = msg as GameMsg_S2C_VIPLevelUpRewardResult;
                if (OnLevelUpRewardReturn != null)
                    OnLevelUpRewardReturn(lvUpRewardMsg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetVIPDailyRewardResult)
            {
                GameMsg_S2C_GetVIPDailyRewardResult getDalyRewardMsg = msg as GameMsg_S2C_GetVIPDailyRewardResult;
                if (OnDailyRewardReturn != null)
                    OnDailyRewardReturn(getDalyRewardMsg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SetHideVIPRes)
            {
                GameMsg_S2C_SetHideVIPRes setHideVIPMsg = msg as GameMsg_S2C_SetHideVIPRes;
                if (OnSetHideVipReturn != null)
                    OnSetHideVipReturn(setHideVIPMsg);
            }
			else if (msg.Type == GameMsgType.MSG_S2C_SendVIPGiftReward)
			{
				// The gift reward message is handled the same way as the result messages, through
				// SendVIPGiftRewardHandle.
				GameMsg_S2C_SendVIPGiftReward req = msg as GameMsg_S2C_SendVIPGiftReward;
				if (SendVIPGiftRewardHandle != null)
					SendVIPGiftRewardHandle(req);
			}
			else
            {
                // Any other type is logged with Type and MsgId and dropped.
                CSingleton<CTrace>.Singleton.warn("TaskMsgProcesser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
    }
}
