/*
 * Routes server replies about families to callbacks supplied by the caller. RegMsgConstruct
 * registers one factory per message type with the shared client's message map, so each incoming
 * message of those types is built as its own class. ContainsMsgProcesser claims a message id by
 * its high byte. DispatchMsg then casts the built message back to that class and invokes the
 * matching public delegate field, if one is assigned. Callers subscribe by assigning the fields,
 * and the class keeps no other state.
 */
using System;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
    public class FamilyMsgProcesser : IMsgProcesser
    {
        /// <summary>
        /// Each field is one subscriber slot. Assigning it replaces the previous handler, and +=
        /// chains handlers. While a field stays null, its message is received but dropped without
        /// notice.
        /// </summary>
        public Action<GameMsg_S2C_GetFamilyInfoRes> onGetFamilyInfoRes;
        public Action<GameMsg_S2C_UpdateFamilyMemberRemarkRes> onUpdateFamilyMemberRemarkRes;
        public Action<GameMsg_S2C_UpdateFamilyMemberPositionRes> onUpdateFamilyMemberPositionRes;
		public Action<GameMsg_S2C_SendFamilyMemberKinshipGiftRes> onSendFamilyMemberrKinshipGiftRes;
		public Action<GameMsg_S2C_SendFamilyMemberExchangeGiftRes> onSendFamilyMemberrExchangeGiftRes;
		public Action<GameMsg_S2C_FamilyApplicationRes> onFamilyApplicationRes;
        public Action<GameMsg_S2C_RecvFamilyApplication> notifyRecvFamilyApplication;
		public Action<GameMsg_S2C_ProcessFamilyApplicationRes> onProcessFamilyApplicationRes;
        public Action<GameMsg_S2C_DeleteFamilyMemberRes> onDeleteFamilyMemberRes;
        public Action<GameMsg_S2C_GetFamilyMemberSuggestionListRes> onGetFamilyMemberSuggestionListRes;
        public Action<GameMsg_S2C_GetFamilyHeadFrameRes> onGetFamilyHeadFrameRes;

        /// <summary>
        /// This must run before any of these messages is decoded, because DispatchMsg casts each
        /// message to the class that these CreateMsg factories build. Each entry pairs a
        /// GameMsgType key with one factory.
        /// </summary>
        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetFamilyInfoRes, GameMsg_S2C_GetFamilyInfoRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateFamilyMemberRemarkRes, GameMsg_S2C_UpdateFamilyMemberRemarkRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateFamilyMemberPositionRes, GameMsg_S2C_UpdateFamilyMemberPositionRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SendFamilyMemberKinshipGiftRes, GameMsg_S2C_SendFamilyMemberKinshipGiftRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SendFamilyMemberExchangeGiftRes, GameMsg_S2C_SendFamilyMemberExchangeGiftRes.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_FamilyApplicationRes, GameMsg_S2C_FamilyApplicationRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RecvFamilyApplication, GameMsg_S2C_RecvFamilyApplication.CreateMsg);
			CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_ProcessFamilyApplicationRes, GameMsg_S2C_ProcessFamilyApplicationRes.CreateMsg);
            // The key MSG_S2C_DeleteFamilyRes is paired with the DeleteFamilyMemberRes factory,
            // and DispatchMsg tests this same key. Change both together, or
            // onDeleteFamilyMemberRes will never fire.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DeleteFamilyRes, GameMsg_S2C_DeleteFamilyMemberRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetFamilyMemberSuggestionListRes, GameMsg_S2C_GetFamilyMemberSuggestionListRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetFamilyHeadFrameRes, GameMsg_S2C_GetFamilyHeadFrameRes.CreateMsg);
        }

        /// <summary>
        /// Masks off the low byte and compares the high byte, so every id from 0x3400 to 0x34FF is
        /// claimed. For example, 0x3412 &amp; 0xFF00 = 0x3400 gives true, while 0x3501 masks to
        /// 0x3500 and gives false.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId) { return (msgId & 0xFF00) == 0x3400 ? true : false; }

        /// <summary>
        /// Compares msg.Type with each registered type in turn, and the first match casts the
        /// message and invokes its delegate. These direct casts throw InvalidCastException if the
        /// object is of another class, so they depend on RegMsgConstruct having built it.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_GetFamilyInfoRes)
            {
                // The null check skips messages with no subscriber, because invoking an unassigned
                // delegate would throw NullReferenceException.
                if(onGetFamilyInfoRes != null) onGetFamilyInfoRes((GameMsg_S2C_GetFamilyInfoRes)msg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateFamilyMemberRemarkRes)
            {
                if(onUpdateFamilyMemberRemarkRes != null) onUpdateFamilyMemberRemarkRes((GameMsg_S2C_UpdateFamilyMemberRemarkRes)msg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateFamilyMemberPositionRes)
            {
                if(onUpdateFamilyMemberPositionRes != null) onUpdateFamilyMemberPositionRes((GameMsg_S2C_UpdateFamilyMemberPositionRes)msg);
            }
			else if (msg.Type == GameMsgType.MSG_S2C_SendFamilyMemberKinshipGiftRes)
			{
				if(onSendFamilyMemberrKinshipGiftRes != null) onSendFamilyMemberrKinshipGiftRes((GameMsg_S2C_SendFamilyMemberKinshipGiftRes)msg);
			}
			else if (msg.Type == GameMsgType.MSG_S2C_SendFamilyMemberExchangeGiftRes)
			{
				if(onSendFamilyMemberrExchangeGiftRes != null) onSendFamilyMemberrExchangeGiftRes((GameMsg_S2C_SendFamilyMemberExchangeGiftRes)msg);
			}
			else if (msg.Type == GameMsgType.MSG_S2C_FamilyApplicationRes)
			{
				if(onFamilyApplicationRes != null) onFamilyApplicationRes((GameMsg_S2C_FamilyApplicationRes)msg);
			}
            else if (msg.Type == GameMsgType.MSG_S2C_RecvFamilyApplication)
            {
                if (notifyRecvFamilyApplication != null) notifyRecvFamilyApplication((GameMsg_S2C_RecvFamilyApplication)msg);
			}
			else if (msg.Type == GameMsgType.MSG_S2C_ProcessFamilyApplicationRes)
			{
                if (onProcessFamilyApplicationRes != null) onProcessFamilyApplicationRes((GameMsg_S2C_ProcessFamilyApplicationRes)msg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_DeleteFamilyRes)
            {
                if(onDeleteFamilyMemberRes!=null)onDeleteFamilyMemberRes((GameMsg_S2C_DeleteFamilyMemberRes)msg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetFamilyMemberSuggestionListRes)
            {
                if(onGetFamilyMemberSuggestionListRes!=null)onGetFamilyMemberSuggestionListRes((GameMsg_S2C_GetFamilyMemberSuggestionListRes)msg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetFamilyHeadFrameRes)
			{
				if(onGetFamilyHeadFrameRes!=null)onGetFamilyHeadFrameRes((GameMsg_S2C_GetFamilyHeadFrameRes)msg);
			}
            else
            {
                // Reached for any claimed id whose type matches none of the branches above. The
                // message is logged as a warning and dropped, and no callback runs.
                CSingleton<CTrace>.Singleton.warn("FamilyMsgProcesser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
    }
}
