/*
 * Routes server replies about fishing and aquariums to callbacks whose delegate types are declared
 * in CClientCore. RegMsgConstruct registers seventeen factories with the shared client's message
 * map, so each incoming type is built as its own class. ContainsMsgProcesser claims ids by their
 * high byte, and DispatchMsg matches msg.Type, downcasts with as and invokes the assigned field.
 * Field names often differ from message names; for example, MSG_S2C_SendFamilyRes goes to
 * getSendFishRes and MSG_S2C_Daily goes to getAquariumData. The mapping is defined only by the
 * branches in DispatchMsg.
 */
using System;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
    public class FishProcesser : IMsgProcesser
    {
        /// <summary>
        /// Each field is one subscriber slot and stays null until assigned, and DispatchMsg skips a
        /// message whose slot is null. The field order here differs from the dispatch order, so
        /// look up a field's message in DispatchMsg.
        /// </summary>
        public CClientCore.MsgCallBackGetMyAquariumInfoRes getMyAquariumInfoRes;
        /// <summary>
        /// Invoked for MSG_S2C_ExtendAquariumRes.
        /// </summary>
        public CClientCore.MsgCallBackExtendAquariumCupRes getExtendAquariumRes;
        public CClientCore.MsgCallBackFishHandBookRes getHandBookRes;
        public CClientCore.MsgCallBackStartFishRes getStartFishRes;
        public CClientCore.MsgCallBackEndFishRes getEndFishRes;
        /// <summary>
        /// Invoked for MSG_S2C_IntoAquariumRes.
        /// </summary>
        public CClientCore.MsgCallBackEnWaterRes getEnWaterRes;
        /// <summary>
        /// Invoked for MSG_S2C_DeleteAquariumRes.
        /// </summary>
        public CClientCore.MsgCallBackDelFishRes getDelFishRes;
        /// <summary>
        /// Invoked for MSG_S2C_SendFamilyRes.
        /// </summary>
        public CClientCore.MsgCallBackSendFishRes getSendFishRes;
        public CClientCore.MsgCallBackRecycleFishRes getRecycleRes;
        public CClientCore.MsgCallBackExchangeFishRes getExchangeFishRes;
        public CClientCore.MsgCallBackFeedFishRes getFeedFishRes;
        public CClientCore.MsgCallBackFishEatRes getFishEatRes;
        public CClientCore.MsgCallBackGetFishRewardRes getRewardRes;
        public CClientCore.MsgCallBackVisitRes getVisitRes;
        public CClientCore.MsgCallBackFishCollectRes getFishCollectRes;
        /// <summary>
        /// Invoked for MSG_S2C_Daily.
        /// </summary>
        public CClientCore.MsgCallBackGetMyAquariumDataRes getAquariumData;
        public CClientCore.MsgCallBackRewardAllRes getRewardAllRes;
        /// <summary>
        /// Registers one factory for each of the seventeen types that DispatchMsg handles. The
        /// factories must be in place before messages arrive, because each branch downcasts to the
        /// class its factory builds. Adding a message needs three changes: an entry here, a field
        /// and a branch.
        /// </summary>
        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetFishRes, GameMsg_S2C_GetFishRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_FishHandbookRes, GameMsg_S2C_FishHandbookRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_StartFishingRes, GameMsg_S2C_StartFishingRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_EndFishingRes, GameMsg_S2C_EndFishingRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_ExtendAquariumRes, GameMsg_S2C_ExtendAquariumRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_IntoAquariumRes, GameMsg_S2C_IntoAquariumRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SendFamilyRes, GameMsg_S2C_SendFamilyRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RecycleRes, GameMsg_S2C_RecycleRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_ExchangeRes, GameMsg_S2C_ExchangeRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DeleteAquariumRes, GameMsg_S2C_DeleteAquariumRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_FeedRes, GameMsg_S2C_FeedRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_EatRes, GameMsg_S2C_EatRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RewardRes, GameMsg_S2C_RewardRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_VisitRes, GameMsg_S2C_VisitRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_CollectRes, GameMsg_S2C_CollectRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Daily, GameMsg_S2C_Daily.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RewardAllRes, GameMsg_S2C_RewardAllRes.CreateMsg);
        }
        /// <summary>
        /// Claims ids 0x3500 through 0x35FF by comparing only the high byte. For example, 0x3507
        /// &amp; 0xFF00 = 0x3500 returns true, while 0x3407 masks to 0x3400 and returns false.
        /// FamilyMsgProcesser claims that 0x34 range, so the two ranges do not overlap.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId) { return (msgId & 0xFF00) == 0x3500 ? true : false; }
        /// <summary>
        /// Checks msg.Type branch by branch. Inside a branch the delegate is tested before the
        /// cast, so types with no subscriber are never cast. Unlike FamilyMsgProcesser, this method
        /// casts with as, which yields null instead of throwing when the object is of another
        /// class. In that case the callback would receive null.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_GetFishRes)
            {
                // Skipping an unassigned delegate avoids the NullReferenceException that invoking
                // it would throw. Every branch below follows the same pattern.
                if (getMyAquariumInfoRes != null)
                {
                    GameMsg_S2C_GetFishRes callMsg = msg as GameMsg_S2C_GetFishRes;
                    getMyAquariumInfoRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_FishHandbookRes)
            {
                if (getHandBookRes != null)
                {
                    GameMsg_S2C_FishHandbookRes callMsg = msg as GameMsg_S2C_FishHandbookRes;
                    getHandBookRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_StartFishingRes)
            {
                if (getStartFishRes != null)
                {
                    GameMsg_S2C_StartFishingRes callMsg = msg as GameMsg_S2C_StartFishingRes;
                    getStartFishRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_EndFishingRes)
            {
                if (getEndFishRes != null)
                {
                    GameMsg_S2C_EndFishingRes callMsg = msg as GameMsg_S2C_EndFishingRes;
                    getEndFishRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_ExtendAquariumRes)
            {
                if (getExtendAquariumRes != null)
                {
                    GameMsg_S2C_ExtendAquariumRes callMsg = msg as GameMsg_S2C_ExtendAquariumRes;
                    getExtendAquariumRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_IntoAquariumRes)
            {
                if (getEnWaterRes != null)
                {
                    // IntoAquariumRes is delivered through getEnWaterRes, and this pairing exists
                    // only here.
                    GameMsg_S2C_IntoAquariumRes callMsg = msg as GameMsg_S2C_IntoAquariumRes;
                    getEnWaterRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SendFamilyRes)
            {
                // SendFamilyRes goes to getSendFishRes. Keep this pair and its registration
                // together when renaming either one.
                if (getSendFishRes != null)
                {
                    GameMsg_S2C_SendFamilyRes callMsg = msg as GameMsg_S2C_SendFamilyRes;
                    getSendFishRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RecycleRes)
            {
                if (getRecycleRes != null)
                {
                    GameMsg_S2C_RecycleRes callMsg = msg as GameMsg_S2C_RecycleRes;
                    getRecycleRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_ExchangeRes)
            {
                if (getExchangeFishRes != null)
                {
                    GameMsg_S2C_ExchangeRes callMsg = msg as GameMsg_S2C_ExchangeRes;
                    getExchangeFishRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_DeleteAquariumRes)
            {
                if (getDelFishRes != null)
                {
                    // DeleteAquariumRes is delivered through getDelFishRes.
                    GameMsg_S2C_DeleteAquariumRes callMsg = msg as GameMsg_S2C_DeleteAquariumRes;
                    getDelFishRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_FeedRes)
            {
                if (getFeedFishRes != null)
                {
                    GameMsg_S2C_FeedRes callMsg = msg as GameMsg_S2C_FeedRes;
                    getFeedFishRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_EatRes)
            {
                if (getFishEatRes != null)
                {
                    GameMsg_S2C_EatRes callMsg = msg as GameMsg_S2C_EatRes;
                    getFishEatRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RewardRes)
            {
                if (getRewardRes != null)
                {
                    GameMsg_S2C_RewardRes callMsg = msg as GameMsg_S2C_RewardRes;
                    getRewardRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_VisitRes)
            {
                if (getVisitRes != null)
                {
                    GameMsg_S2C_VisitRes callMsg = msg as GameMsg_S2C_VisitRes;
                    getVisitRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_CollectRes)
            {
                if (getFishCollectRes != null)
                {
                    GameMsg_S2C_CollectRes callMsg = msg as GameMsg_S2C_CollectRes;
                    getFishCollectRes(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Daily)
            {
                // MSG_S2C_Daily is delivered through getAquariumData, whose type is the
                // GetMyAquariumData callback rather than one named after Daily.
                if (getAquariumData != null)
                {
                    GameMsg_S2C_Daily callMsg = msg as GameMsg_S2C_Daily;
                    getAquariumData(callMsg);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RewardAllRes)
            {
                if (getRewardAllRes != null)
                {
                    GameMsg_S2C_RewardAllRes callMsg = msg as GameMsg_S2C_RewardAllRes;
                    getRewardAllRes(callMsg);
                }
            }
            else
            {
                // Any id from 0x3500 to 0x35FF whose type matches no branch is logged as a warning
                // and then dropped, and no callback is invoked.
                CSingleton<CTrace>.Singleton.warn("FishMsgProcesser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
    }
}
