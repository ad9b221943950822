/*
 * Routes quest-related server responses to callbacks that callers supply. RegMsgConstruct
 * registers a constructor for each handled response type in the msgMap of the CGameClient
 * singleton. ContainsMsgProcesser claims any message id whose high byte is 0x06, and DispatchMsg
 * matches the built message's Type and invokes the public delegate field for it. Callers subscribe
 * by assigning those fields, and a field left null means that response is dropped without notice.
 * Every type registered here has a branch in DispatchMsg, so adding a response takes an entry in
 * both methods and a delegate field.
 */
using System;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
    /// <summary>
    /// Implements IMsgProcesser and holds no state besides the callback fields, which are read only
    /// at dispatch time, so they can be set or swapped at any point before a response arrives.
    /// </summary>
    public class QuestMsgProgresser : IMsgProcesser
    {
        /// <summary>
        /// Push handlers for the quest list and quest updates; each is called with the typed
        /// message, and assigning with = replaces any earlier handler.
        /// </summary>
        public CClientCore.PushMsgQuestList pushMsgQuestList = null;
        public CClientCore.PushMsgUpdateQuestDay pushMsgUpdateQuestDay = null;
        public CClientCore.PushMsgUpdateQuestRes pushMsgUpdateQuestRes = null;

        /// <summary>
        /// Reply callbacks for submit, random quest and delete random quest; for a submit response,
        /// submitQuest runs before SubmitActQuestRes.
        /// </summary>
        public CClientCore.MsgCallbackSubmitQuest submitQuest = null;
        public CClientCore.MsgCallbackRandQuest randQuest = null;
        public CClientCore.MsgCallbackDeleteRandQuestRes deleteRandQuest = null;

        public CClientCore.MsgCallbackGetQuestRewardRes getQuestRewardRes = null;

        /// <summary>
        /// These handlers are plain Action delegates rather than CClientCore delegate types, but
        /// DispatchMsg null-checks and invokes them the same way.
        /// </summary>
        public Action<GameMsg_S2C_RandCoupleQuestRes> randCoupleQuestRes = null;
        public Action<GameMsg_S2C_RefreshCoupleQuestRes> refreshCoupleQuest = null;


        public Action<GameMsg_S2C_SubmitQuestSuitRes> submitQuestSuit = null;
        /// <summary>
        /// getHasRewardID is the handler invoked for MSG_S2C_GetQuestSuitInfoRes responses.
        /// </summary>
        public Action<GameMsg_S2C_GetQuestSuitInfoRes> getHasRewardID = null;

		/// <summary>
		/// Typed as Action&lt;object&gt;, so it receives the same submit response as submitQuest,
		/// uncast.
		/// </summary>
		public Action<object> SubmitActQuestRes = null;  //挂机任务提交

        
        //月度任务
        public Action<GameMsg_S2C_GetMonthQuestInfoRes> getMonthQuestInfoRes;
        /// <summary>
        /// The handlers in this group have no initializer, so like the fields above they start null
        /// until a caller assigns them.
        /// </summary>
        public Action<GameMsg_S2C_GetMonthQuestRewardRes> getMonthQuestRewardRes;
        public Action<GameMsg_S2C_OneClickRewardRes> oneClickRewardRes;  //一键领取回调
        public Action<GameMsg_S2C_BuyActivenessRes> buyActivenessRes; //购买活跃度回调
        public Action<GameMsg_S2C_GetRandRewardRes> getRandRewardRes;  //摇骰子回调
        /// <summary>
        /// Invoked for MSG_S2C_UpdateQuestMonthRes pushes.
        /// </summary>
        public CClientCore.PushMsgUpdateQuestMonth pushMsgMonthlyQuest;

        //抢占式线上有礼(限时登陆)任务
        public Action<GameMsg_S2C_GetOnlineQuestInfoRes> getOnlineQuestInfoRes;

        /// <summary>
        /// Each line maps a GameMsgType to the CreateMsg factory of its message class. DispatchMsg
        /// later branches on the same Type values, so a type added here without a branch there ends
        /// in the warning path.
        /// </summary>
        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetQuestListRes, GameMsg_S2C_GetQuestListRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateQuestDayRes, GameMsg_S2C_UpdateQuestDayRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateQuestRes, GameMsg_S2C_UpdateQuestRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SubmitQuestRes, GameMsg_S2C_SubmitQuestRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RandQuestRes, GameMsg_S2C_RandQuestRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DeleteRandQuestRes, GameMsg_S2C_DeleteRandQuestRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetQuestRewardRes, GameMsg_S2C_GetQuestRewardRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RandCoupleQuestRes, GameMsg_S2C_RandCoupleQuestRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RefreshCoupleQuestRes, GameMsg_S2C_RefreshCoupleQuestRes.CreateMsg);

            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SubmitQuestSuitRes, GameMsg_S2C_SubmitQuestSuitRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetQuestSuitInfoRes, GameMsg_S2C_GetQuestSuitInfoRes.CreateMsg);

            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetMonthQuestInfoRes, GameMsg_S2C_GetMonthQuestInfoRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetMonthQuestRewardRes, GameMsg_S2C_GetMonthQuestRewardRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_OneClickRewardRes, GameMsg_S2C_OneClickRewardRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_BuyActivenessRes, GameMsg_S2C_BuyActivenessRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetRandRewardRes, GameMsg_S2C_GetRandRewardRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateQuestMonthRes, GameMsg_S2C_UpdateQuestMonthRes.CreateMsg);

            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetOnlineQuestInfoRes, GameMsg_S2C_GetOnlineQuestInfoRes.CreateMsg);
        }

        /// <summary>
        /// Claims an id by its high byte alone: 0x0612 &amp; 0xff00 = 0x0600 returns true, while
        /// 0x0712 gives 0x0700 and returns false. The low byte is ignored, so an id in this range
        /// with no branch in DispatchMsg is still routed here and gets logged as ignored.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId)
        {
            //只有这个msgid列表可以用
            uint msg = (uint)(msgId & 0xff00);

            if (msg == 0x0600)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests msg.Type against each handled type in order and stops at the first match, then
        /// casts with as to the concrete class before calling the delegate. A null delegate skips
        /// the call without any log, while a type with no branch falls through to the warning.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_GetQuestListRes)
            {
                GameMsg_S2C_GetQuestListRes getQuestListRes = msg as GameMsg_S2C_GetQuestListRes;
                if (pushMsgQuestList != null)
                    pushMsgQuestList(getQuestListRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateQuestDayRes)
            {
                GameMsg_S2C_UpdateQuestDayRes updateQuestDayRes = msg as GameMsg_S2C_UpdateQuestDayRes;
                if (pushMsgUpdateQuestDay != null)
                    pushMsgUpdateQuestDay(updateQuestDayRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateQuestRes)
            {
                GameMsg_S2C_UpdateQuestRes updateQuestRes = msg as GameMsg_S2C_UpdateQuestRes;
                if (pushMsgUpdateQuestRes != null)
                    pushMsgUpdateQuestRes(updateQuestRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SubmitQuestRes)
            {
                GameMsg_S2C_SubmitQuestRes submitQuestRes = msg as GameMsg_S2C_SubmitQuestRes;
                if (submitQuest != null)
                    submitQuest(submitQuestRes);
                // The submit response goes to both callbacks in turn; if submitQuest throws,
                // SubmitActQuestRes is not reached.
                if (SubmitActQuestRes != null)
                    SubmitActQuestRes(msg);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RandQuestRes)
            {
                GameMsg_S2C_RandQuestRes randQuestRes = msg as GameMsg_S2C_RandQuestRes;
                if (randQuest != null)
                    randQuest(randQuestRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_DeleteRandQuestRes)
            {
                GameMsg_S2C_DeleteRandQuestRes deleteRandQuestRes = msg as GameMsg_S2C_DeleteRandQuestRes;
                if (deleteRandQuest != null)
                    deleteRandQuest(deleteRandQuestRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetQuestRewardRes)
            {
                GameMsg_S2C_GetQuestRewardRes getQuestReward = msg as GameMsg_S2C_GetQuestRewardRes;
                if (getQuestRewardRes != null)
                    getQuestRewardRes(getQuestReward);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RandCoupleQuestRes)
            {
                // Here the cast happens inside the call, so nothing is cast when no handler is
                // set.
                if (randCoupleQuestRes != null)
                    randCoupleQuestRes(msg as GameMsg_S2C_RandCoupleQuestRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RefreshCoupleQuestRes)
            {
                if (refreshCoupleQuest != null)
                    refreshCoupleQuest(msg as GameMsg_S2C_RefreshCoupleQuestRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SubmitQuestSuitRes)
            {
                if (submitQuestSuit != null)
                    submitQuestSuit(msg as GameMsg_S2C_SubmitQuestSuitRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetMonthQuestInfoRes)
            {
                var res = msg as GameMsg_S2C_GetMonthQuestInfoRes;
                if (getMonthQuestInfoRes != null)
                    getMonthQuestInfoRes(res);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetMonthQuestRewardRes)
            {
                var res = msg as GameMsg_S2C_GetMonthQuestRewardRes;
                if (getMonthQuestRewardRes != null)
                    getMonthQuestRewardRes(res);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_OneClickRewardRes)
            {
                var res = msg as GameMsg_S2C_OneClickRewardRes;
                if (oneClickRewardRes != null)
                    oneClickRewardRes(res);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_BuyActivenessRes)
            {
                var res = msg as GameMsg_S2C_BuyActivenessRes;
                if (buyActivenessRes != null)
                    buyActivenessRes(res);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetRandRewardRes)
            {
                var res = msg as GameMsg_S2C_GetRandRewardRes;
                if (getRandRewardRes != null)
                    getRandRewardRes(res);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateQuestMonthRes)
            {
                var res = msg as GameMsg_S2C_UpdateQuestMonthRes;
                if (pushMsgMonthlyQuest != null)
                    pushMsgMonthlyQuest(res);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetQuestSuitInfoRes)
            {
                if (getHasRewardID != null)
                    getHasRewardID(msg as GameMsg_S2C_GetQuestSuitInfoRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetOnlineQuestInfoRes)
            {
                var res = msg as GameMsg_S2C_GetOnlineQuestInfoRes;
                if (getOnlineQuestInfoRes != null)
                    getOnlineQuestInfoRes(res);
            }
            else
            {
                // Unmatched types are logged with both Type and MsgId and otherwise ignored; no
                // exception is raised.
                CSingleton<CTrace>.Singleton.warn("QuestMsgProgresser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
    }
}
