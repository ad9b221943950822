/*
 * Routes the couple group of server messages to client callbacks. RegMsgConstruct registers a
 * factory for each message type with the shared CGameClient message map, so received data can
 * become typed message objects. ContainsMsgProcesser reports whether an id belongs to this group
 * by its high byte. DispatchMsg matches the message's Type and calls the public delegate field for
 * it, logging a warning when no branch matches. Client code subscribes by assigning the delegate
 * fields, and ClearAllRegMsg drops every subscription at once. A handler only fires if it is set
 * before its message is dispatched.
 */
using System;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace UnityGMClient.Network
{
	/// <summary>
	/// Implements IMsgProcesser. Its only state is the handler fields below; the message map is
	/// reached through CSingleton&lt;CGameClient&gt; on each call rather than kept in a field.
	/// </summary>
	public class CoupleMsgProcesser : IMsgProcesser
	{
        /// <summary>
        /// Each public field is the callback for one server message type, and DispatchMsg invokes
        /// it with the message cast to that type. They are multicast delegates, so += adds a
        /// listener and = replaces every listener already attached. A field left null means the
        /// message is received but nothing happens.
        /// </summary>
        public Action<GameMSG_S2C_RequestSingleListResult> OnRequestSingleListReturn;
        public Action<GameMSG_S2C_SendCoupleRequestSuc> OnSendCoupleRequestSuccess;
        public Action<GameMsg_S2C_SendCoupleRequestFail> OnSendCoupleRequestFail;
        public Action<GameMsg_S2C_ReceiveCoupleRequest> OnReceiveCoupleRequest;
        /// <summary>
        /// OnLoveLetterReply and OnProcessLoveLetterResult take the same message type; DispatchMsg
        /// calls both for one LoveLetterReply message, this one first.
        /// </summary>
        public Action<GameMSG_S2C_LoveLetterReply> OnLoveLetterReply;
        /// <summary>
        /// Second callback for LoveLetterReply, run after OnLoveLetterReply when both are set;
        /// either can be used alone.
        /// </summary>
        public Action<GameMSG_S2C_LoveLetterReply> OnProcessLoveLetterResult;
        public Action<GameMsg_S2C_CoupleSeparateRequestSuc> OnCoupleSeparateRequestSuccess;
        public Action<GameMsg_S2C_CoupleSeparateRequestFail> OnCoupleSeparateRequestFail;
        public Action<GameMsg_S2C_NotifydHasBeenSeparated> OnNotifySeparated;
        public Action<GameMSG_S2C_GetCoupleInfoResult> OnCoupleInfoReturn;
        public Action<GameMSG_S2C_UpdateCoupleIntimacy> OnUpdateIntimacy;
        public Action<GameMSG_S2C_UpdateCoupleName> OnUpdateCoupleName;
        public Action<GameMSG_S2C_NotifyChangeLoveDeclaration> OnNotifyChangeLoveDeclaration;
        public Action<GameMSG_S2C_PushCoupleInfo> OnPushCoupleInfo;
        /// <summary>
        /// Receives MSG_S2C_SyncUsedRing messages, typed as GameMsg_S2C_SyncUsedRing.
        /// </summary>
        public Action<GameMsg_S2C_SyncUsedRing> OnPushUsedRing;
        public Action<GameMsg_S2C_NotifyCreateWeddingRoom> OnNotifyCreateWeddingRoom;
        public Action<GameMsg_S2C_ApplyForDivorceRes> OnApplyForDivorcesRes;
        public Action<GameMsg_S2C_NotifyDivorced> OnNotifyDivorced;
        public Action<GameMsg_S2C_CoupleAction_Sync> OnSyncCoupleAction;
        public Action<GameMsg_S2C_CoupleAction_Remove> OnRemoveCoupleAction;
        public Action<GameMsg_S2C_CoupleAction_ChangeStateRes> OnChangeCoupleActionState;
        public Action<GameMsg_S2C_CoupleDiary_CheckInRes> OnCoupleDiaryCheckInRes;
        public Action<GameMsg_S2C_CoupleDiary_PublishRes> OnCoupleDiaryPublishRes;
        public Action<GameMsg_S2C_CoupleDiary_SynInfo> OnCoupleDiarySynInfo;
        public Action<GameMsg_S2C_Meet_Sync> OnMeetInfoSync;
        public Action<GameMsg_S2C_Meet_ChangeSexRes> OnMeetChangeSexRes;
        /// <summary>
        /// Receives MSG_S2C_Meet_ChangeAutoRes messages, typed as GameMsg_S2C_Meet_ChangeAutoRes.
        /// </summary>
        public Action<GameMsg_S2C_Meet_ChangeAutoRes> OnMeetChangeStateRes;
        public Action<GameMsg_S2C_Meet_MatchRes> OnMeetMatchRes;
        public Action<GameMsg_S2C_Meet_CancelRes> OnCancelMatchRes;
        public Action<GameMsg_S2C_Meet_GiveUpRes> OnMeetGiveUpRes;
        public Action<GameMsg_S2C_Meet_NotifyEndMatch> OnMeetNotifyEndMatch;
        public Action<GameMsg_S2C_Meet_NotifyQuestFinished> OnMeetNotifyQuestFinished;
        public Action<GameMsg_S2C_Meet_NotifyNewQuest> OnMeetNotifyNewQuest;
        public Action<GameMsg_S2C_Meet_LikeRes> OnMeetLikeRes;
        public Action<GameMsg_S2C_Meet_NotifyBeLiked> OnMeetNotifyBeLiked;
        /// <summary>
        /// Receives Msg_S2C_Meet_NotifyMeetRes messages, typed as GameMsg_S2C_Meet_NotifyMeetRes.
        /// </summary>
        public Action<GameMsg_S2C_Meet_NotifyMeetRes> OnMeetMotifyMeetRes;
        public Action<GameMsg_S2C_WaterMarryTreeRes> OnWaterMarryTreeRes;
        public Action<GameMsg_S2C_Ring_EquipRes> OnRingEquipRes;
        /// <summary>
        /// Receives MSG_S2C_Ring_SyncInfo messages, typed as GameMsg_S2C_Ring_SyncInfo.
        /// </summary>
        public Action<GameMsg_S2C_Ring_SyncInfo> OnRegistRingSyncInfo;
        public Action<GameMsg_S2C_Ring_LevelUpRes> OnRingLevelUpRes;
        public Action<GameMsg_S2C_Ring_NotifyStarChange> OnRingNotifyStarChange;
        public Action<GameMsg_S2C_Ring_EquipEffectRes> OnRingEquipEffectRes;
        public Action<GameMsg_S2C_Ring_NotifyEquipEffect> OnRingNotifyEquipEffect;
        public Action<GameMsg_S2C_Ring_KeepLevelRes> OnRingKeepLevelRes;
        /// <summary>
        /// Last handler field; a new message type needs a field here, a null assignment in
        /// ClearAllRegMsg, a factory in RegMsgConstruct and a branch in DispatchMsg.
        /// </summary>
        public Action<GameMsg_S2C_CoupleHideRes> OnCoupleHideRes;

        /// <summary>
        /// Sets every handler field to null, removing all listeners in one step, for example before
        /// a screen that subscribed is torn down. It does not touch the factories added by
        /// RegMsgConstruct, so messages are still built and dispatched afterwards. They reach their
        /// branch, find a null field and are skipped without the warning, because the warning is
        /// reserved for types with no branch at all.
        /// </summary>
        public void ClearAllRegMsg()
        {
            OnRequestSingleListReturn = null;
            OnSendCoupleRequestSuccess = null;
            OnSendCoupleRequestFail = null;
            OnReceiveCoupleRequest = null;
            OnLoveLetterReply = null;
            OnProcessLoveLetterResult = null;
            OnCoupleSeparateRequestSuccess = null;
            OnCoupleSeparateRequestFail = null;
            OnNotifySeparated = null;
            OnCoupleInfoReturn = null;
            OnUpdateIntimacy = null;
            OnUpdateCoupleName = null;
            OnUpdateCoupleName = null;
            OnNotifyChangeLoveDeclaration = null;
            OnPushCoupleInfo = null;
            OnPushUsedRing = null;
            OnNotifyCreateWeddingRoom = null;
            OnApplyForDivorcesRes = null;
            OnNotifyDivorced = null;
            OnSyncCoupleAction = null;
            OnRemoveCoupleAction = null;
            OnChangeCoupleActionState = null;
            OnCoupleDiaryCheckInRes = null;
            OnCoupleDiaryPublishRes = null;
            OnCoupleDiarySynInfo = null;
            OnMeetInfoSync = null;
            OnMeetChangeSexRes = null;
            OnMeetChangeStateRes = null;
            OnMeetMatchRes = null;
            OnCancelMatchRes = null;
            OnMeetGiveUpRes = null;
            OnMeetNotifyEndMatch = null;
            OnMeetNotifyQuestFinished = null;
            OnMeetNotifyNewQuest = null;
            OnMeetLikeRes = null;
            OnMeetNotifyBeLiked = null;
            OnMeetMotifyMeetRes = null;
            OnWaterMarryTreeRes = null;
            OnRingEquipRes = null;
            OnRegistRingSyncInfo = null;
            OnRingLevelUpRes = null;
            OnRingNotifyStarChange = null;
            OnRingEquipEffectRes = null;
            OnRingNotifyEquipEffect = null;
            OnRingKeepLevelRes = null;
            OnCoupleHideRes = null;
        }

        /// <summary>
        /// Registers, for each message type, the static CreateMsg of its class with the shared
        /// CGameClient msgMap. This lets the client build the right typed object from a received
        /// id, which DispatchMsg later downcasts with as. It must run before messages of these
        /// types arrive, or the map has no constructor for them.
        /// </summary>
        public void RegMsgConstruct()
        {
            // Each call pairs a GameMsgType value with the CreateMsg of the class that DispatchMsg
            // casts that value to; a mismatched pair would make the as cast yield null for the
            // handler.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RequestSingleListResult, GameMSG_S2C_RequestSingleListResult.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SendCoupleRequestSuc, GameMSG_S2C_SendCoupleRequestSuc.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SendCoupleRequestFail, GameMsg_S2C_SendCoupleRequestFail.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_ReceiveCoupleRequest, GameMsg_S2C_ReceiveCoupleRequest.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_LoveLetterReply, GameMSG_S2C_LoveLetterReply.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_CoupleSeparateRequestSuc, GameMsg_S2C_CoupleSeparateRequestSuc.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_CoupleSeparateRequestFail, GameMsg_S2C_CoupleSeparateRequestFail.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyHasBeenSeparated, GameMsg_S2C_NotifydHasBeenSeparated.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GetCoupleInfoResult, GameMSG_S2C_GetCoupleInfoResult.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateCoupleIntimacy, GameMSG_S2C_UpdateCoupleIntimacy.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateCoupleName, GameMSG_S2C_UpdateCoupleName.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration, GameMSG_S2C_NotifyChangeLoveDeclaration.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_PushCoupleInfo, GameMSG_S2C_PushCoupleInfo.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncUsedRing, GameMsg_S2C_SyncUsedRing.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyCreateWeddingRoom, GameMsg_S2C_NotifyCreateWeddingRoom.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_ApplyForDivorceRes, GameMsg_S2C_ApplyForDivorceRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyDivorced, GameMsg_S2C_NotifyDivorced.CreateMsg);
            // These three enum members carry the GameMsg_ prefix, and some Meet members below
            // carry Msg_; the names must be used exactly as they stand here and in DispatchMsg.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.GameMsg_S2C_CoupleAction_Sync, GameMsg_S2C_CoupleAction_Sync.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.GameMsg_S2C_CoupleAction_Remove, GameMsg_S2C_CoupleAction_Remove.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.GameMsg_S2C_CoupleAction_ChangeStateRes, GameMsg_S2C_CoupleAction_ChangeStateRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_CoupleDiary_CheckInRes, GameMsg_S2C_CoupleDiary_CheckInRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_CoupleDiary_PublishRes, GameMsg_S2C_CoupleDiary_PublishRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_CoupleDiary_SynInfo, GameMsg_S2C_CoupleDiary_SynInfo.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_Sync, GameMsg_S2C_Meet_Sync.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_ChangeSexRes, GameMsg_S2C_Meet_ChangeSexRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_ChangeAutoRes, GameMsg_S2C_Meet_ChangeAutoRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_MatchRes, GameMsg_S2C_Meet_MatchRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_CancelRes, GameMsg_S2C_Meet_CancelRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_GiveUpRes, GameMsg_S2C_Meet_GiveUpRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_NotifyEndMatch, GameMsg_S2C_Meet_NotifyEndMatch.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_Meet_NotifyQuestFinished, GameMsg_S2C_Meet_NotifyQuestFinished.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_Meet_NotifyNewQuest, GameMsg_S2C_Meet_NotifyNewQuest.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Meet_LikeRes, GameMsg_S2C_Meet_LikeRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_Meet_NotifyBeLiked, GameMsg_S2C_Meet_NotifyBeLiked.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_Meet_NotifyMeetRes, GameMsg_S2C_Meet_NotifyMeetRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_WaterMarryTreeRes, GameMsg_S2C_WaterMarryTreeRes.CreateMsg);
            // Ring registrations are listed in a different order from the ring fields and dispatch
            // branches; each call is independent, so only the type-to-factory pairs matter.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_EquipRes, GameMsg_S2C_Ring_EquipRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_EquipEffectRes, GameMsg_S2C_Ring_EquipEffectRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_KeepLevelRes, GameMsg_S2C_Ring_KeepLevelRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_LevelUpRes, GameMsg_S2C_Ring_LevelUpRes.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_NotifyStarChange, GameMsg_S2C_Ring_NotifyStarChange.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_SyncInfo, GameMsg_S2C_Ring_SyncInfo.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Ring_NotifyEquipEffect, GameMsg_S2C_Ring_NotifyEquipEffect.CreateMsg);
            // UpdateEquipedRing and UpdateEquipedRingEffect get factories but have no handler
            // field or branch in DispatchMsg, so when dispatched they fall through to the warning
            // branch.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateEquipedRing, GameMsg_S2C_UpdateEquipedRing.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateEquipedRingEffect, GameMsg_S2C_UpdateEquipedRingEffect.CreateMsg);
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_CoupleHideRes, GameMsg_S2C_CoupleHideRes.CreateMsg);
        }

        /// <summary>
        /// Tells the caller whether this processor owns a message id, judged only by the id's high
        /// byte. It does not consult the types registered in RegMsgConstruct, so any id in the
        /// range 0x1500 to 0x15FF returns true, registered or not.
        /// </summary>
        public bool ContainsMsgProcesser(UInt16 msgId)
        {
            // Masking keeps the high byte and clears the low one. For example 0x1507 & 0xff00
            // gives 0x1500, so the result is true, while 0x1607 gives 0x1600 and the result is
            // false.
            return (msgId & 0xff00) == 0x1500;
        }

        /// <summary>
        /// Routes one built message to its handler by comparing msg.Type against each known type in
        /// turn; the first equal branch runs and the rest are skipped. msg must not be null, since
        /// msg.Type is read before any check. Each branch tests its field for null and passes msg
        /// through an as cast, which yields null instead of throwing if the object is not of the
        /// expected class.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            // The branch order only sets the order of comparisons; each branch tests a different
            // type name, so moving branches does not change which handler runs for a given type.
            if (msg.Type == GameMsgType.MSG_S2C_RequestSingleListResult)
            {
                // The null test keeps a message with no subscriber from throwing; such a message
                // is dropped quietly, with no warning.
                if (OnRequestSingleListReturn != null)
                    OnRequestSingleListReturn.Invoke(msg as GameMSG_S2C_RequestSingleListResult);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SendCoupleRequestSuc)
            {
                if (OnSendCoupleRequestSuccess != null)
                    OnSendCoupleRequestSuccess.Invoke(msg as GameMSG_S2C_SendCoupleRequestSuc);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SendCoupleRequestFail)
            {
                if (OnSendCoupleRequestFail != null)
                    OnSendCoupleRequestFail.Invoke(msg as GameMsg_S2C_SendCoupleRequestFail);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_ReceiveCoupleRequest)
            {
                if (OnReceiveCoupleRequest != null)
                    OnReceiveCoupleRequest.Invoke(msg as GameMsg_S2C_ReceiveCoupleRequest);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_LoveLetterReply)
            {
                // LoveLetterReply is the only branch that invokes two fields. OnLoveLetterReply
                // runs first, then OnProcessLoveLetterResult, each only if it is non-null.
                if (OnLoveLetterReply != null)
                    OnLoveLetterReply.Invoke(msg as GameMSG_S2C_LoveLetterReply);
                // Checked on its own rather than in an else, so both handlers fire for the same
                // message when both are set.
                if (OnProcessLoveLetterResult != null)
                    OnProcessLoveLetterResult.Invoke(msg as GameMSG_S2C_LoveLetterReply);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_CoupleSeparateRequestSuc)
            {
                if (OnCoupleSeparateRequestSuccess != null)
                    OnCoupleSeparateRequestSuccess.Invoke(msg as GameMsg_S2C_CoupleSeparateRequestSuc);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_CoupleSeparateRequestFail)
            {
                if (OnCoupleSeparateRequestFail != null)
                    OnCoupleSeparateRequestFail.Invoke(msg as GameMsg_S2C_CoupleSeparateRequestFail);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_NotifyHasBeenSeparated)
            {
                if (OnNotifySeparated != null)
                    OnNotifySeparated.Invoke(msg as GameMsg_S2C_NotifydHasBeenSeparated);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GetCoupleInfoResult)
            {
                // OnCoupleInfoReturn handles the GetCoupleInfoResult message; OnPushCoupleInfo
                // below handles the separate PushCoupleInfo type.
                if (OnCoupleInfoReturn != null)
                    OnCoupleInfoReturn.Invoke(msg as GameMSG_S2C_GetCoupleInfoResult);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_UpdateCoupleIntimacy)
            {
                if (OnUpdateIntimacy != null)
                    OnUpdateIntimacy.Invoke(msg as GameMSG_S2C_UpdateCoupleIntimacy);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_UpdateCoupleName)
            {
                if (OnUpdateCoupleName != null)
                    OnUpdateCoupleName.Invoke(msg as GameMSG_S2C_UpdateCoupleName);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration)
            {
                if (OnNotifyChangeLoveDeclaration != null)
                    OnNotifyChangeLoveDeclaration.Invoke(msg as GameMSG_S2C_NotifyChangeLoveDeclaration);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_PushCoupleInfo)
            {
                if (OnPushCoupleInfo != null)
                    OnPushCoupleInfo.Invoke(msg as GameMSG_S2C_PushCoupleInfo);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_SyncUsedRing)
            {
                // From here on the delegates are called directly rather than through Invoke; in C#
                // the two forms do the same thing.
                if (OnPushUsedRing != null)
                    OnPushUsedRing(msg as GameMsg_S2C_SyncUsedRing);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_NotifyCreateWeddingRoom)
            {
                if (OnNotifyCreateWeddingRoom != null)
                    OnNotifyCreateWeddingRoom(msg as GameMsg_S2C_NotifyCreateWeddingRoom);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_ApplyForDivorceRes)
            {
                if (OnApplyForDivorcesRes != null)
                    OnApplyForDivorcesRes(msg as GameMsg_S2C_ApplyForDivorceRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_NotifyDivorced)
            {
                if (OnNotifyDivorced != null)
                    OnNotifyDivorced(msg as GameMsg_S2C_NotifyDivorced);
            }
            else if(msg.Type == GameMsgType.GameMsg_S2C_CoupleAction_Sync)
            {
                // The three CoupleAction enum members carry the GameMsg_ prefix, matching their
                // registration in RegMsgConstruct.
                if (OnSyncCoupleAction != null)
                    OnSyncCoupleAction(msg as GameMsg_S2C_CoupleAction_Sync);
            }
            else if(msg.Type == GameMsgType.GameMsg_S2C_CoupleAction_Remove)
            {
                if (OnRemoveCoupleAction != null)
                    OnRemoveCoupleAction(msg as GameMsg_S2C_CoupleAction_Remove);
            }
            else if(msg.Type == GameMsgType.GameMsg_S2C_CoupleAction_ChangeStateRes)
            {
                if (OnChangeCoupleActionState != null)
                    OnChangeCoupleActionState(msg as GameMsg_S2C_CoupleAction_ChangeStateRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_CoupleDiary_CheckInRes)
            {
                if (OnCoupleDiaryCheckInRes != null)
                    OnCoupleDiaryCheckInRes(msg as GameMsg_S2C_CoupleDiary_CheckInRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_CoupleDiary_PublishRes)
            {
                if (OnCoupleDiaryPublishRes != null)
                    OnCoupleDiaryPublishRes(msg as GameMsg_S2C_CoupleDiary_PublishRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_WaterMarryTreeRes)
            {
                if (OnWaterMarryTreeRes != null)
                    OnWaterMarryTreeRes(msg as GameMsg_S2C_WaterMarryTreeRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_EquipRes)
            {
                if (OnRingEquipRes != null)
                    OnRingEquipRes(msg as GameMsg_S2C_Ring_EquipRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_SyncInfo)
            {
                // OnRegistRingSyncInfo is the field for the Ring_SyncInfo type.
                if (OnRegistRingSyncInfo != null)
                    OnRegistRingSyncInfo(msg as GameMsg_S2C_Ring_SyncInfo);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_LevelUpRes)
            {
                if (OnRingLevelUpRes != null)
                    OnRingLevelUpRes(msg as GameMsg_S2C_Ring_LevelUpRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_EquipEffectRes)
            {
                if (OnRingEquipEffectRes != null)
                    OnRingEquipEffectRes(msg as GameMsg_S2C_Ring_EquipEffectRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_KeepLevelRes)
            {
                if (OnRingKeepLevelRes != null)
                    OnRingKeepLevelRes(msg as GameMsg_S2C_Ring_KeepLevelRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_NotifyEquipEffect)
            {
                if (OnRingNotifyEquipEffect != null)
                    OnRingNotifyEquipEffect(msg as GameMsg_S2C_Ring_NotifyEquipEffect);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Ring_NotifyStarChange)
            {
                if (OnRingNotifyStarChange != null)
                    OnRingNotifyStarChange(msg as GameMsg_S2C_Ring_NotifyStarChange);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_CoupleDiary_SynInfo)
            {
                // The CoupleDiary_SynInfo branch sits after the ring branches, apart from the
                // other diary branches; position does not affect which handler runs.
                if (OnCoupleDiarySynInfo != null)
                    OnCoupleDiarySynInfo(msg as GameMsg_S2C_CoupleDiary_SynInfo);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_Sync)
            {
                if (OnMeetInfoSync != null)
                    OnMeetInfoSync(msg as GameMsg_S2C_Meet_Sync);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_ChangeSexRes)
            {
                if (OnMeetChangeSexRes != null)
                    OnMeetChangeSexRes(msg as GameMsg_S2C_Meet_ChangeSexRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_ChangeAutoRes)
            {
                // The ChangeAutoRes message goes to OnMeetChangeStateRes, the field declared with
                // that parameter type.
                if (OnMeetChangeStateRes != null)
                    OnMeetChangeStateRes(msg as GameMsg_S2C_Meet_ChangeAutoRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_MatchRes)
            {
                if (OnMeetMatchRes != null)
                    OnMeetMatchRes(msg as GameMsg_S2C_Meet_MatchRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_CancelRes)
            {
                if (OnCancelMatchRes != null)
                    OnCancelMatchRes(msg as GameMsg_S2C_Meet_CancelRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_GiveUpRes)
            {
                if (OnMeetGiveUpRes != null)
                    OnMeetGiveUpRes(msg as GameMsg_S2C_Meet_GiveUpRes);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_NotifyEndMatch)
            {
                if (OnMeetNotifyEndMatch != null)
                    OnMeetNotifyEndMatch(msg as GameMsg_S2C_Meet_NotifyEndMatch);
            }
            else if(msg.Type == GameMsgType.Msg_S2C_Meet_NotifyQuestFinished)
            {
                if (OnMeetNotifyQuestFinished != null)
                    OnMeetNotifyQuestFinished(msg as GameMsg_S2C_Meet_NotifyQuestFinished);
            }
            else if(msg.Type == GameMsgType.Msg_S2C_Meet_NotifyNewQuest)
            {
                if (OnMeetNotifyNewQuest != null)
                    OnMeetNotifyNewQuest(msg as GameMsg_S2C_Meet_NotifyNewQuest);
            }
            else if(msg.Type == GameMsgType.MSG_S2C_Meet_LikeRes)
            {
                if (OnMeetLikeRes != null)
                    OnMeetLikeRes(msg as GameMsg_S2C_Meet_LikeRes);
            }
            else if(msg.Type == GameMsgType.Msg_S2C_Meet_NotifyBeLiked)
            {
                if (OnMeetNotifyBeLiked != null)
                    OnMeetNotifyBeLiked(msg as GameMsg_S2C_Meet_NotifyBeLiked);
            }
            else if(msg.Type == GameMsgType.Msg_S2C_Meet_NotifyMeetRes)
            {
                // OnMeetMotifyMeetRes is the field name as declared, and it receives the
                // NotifyMeetRes message.
                if (OnMeetMotifyMeetRes != null)
                    OnMeetMotifyMeetRes(msg as GameMsg_S2C_Meet_NotifyMeetRes);
            }
            else if(msg.Type == GameMsgType.Msg_S2C_CoupleHideRes)
            {
                // Last matching branch; every type that does not match a branch above reaches the
                // else below.
                if (OnCoupleHideRes != null)
                    OnCoupleHideRes(msg as GameMsg_S2C_CoupleHideRes);
            }

            else
            {
                // Reached for any message whose Type has no branch above, including types
                // registered in RegMsgConstruct without a handler. The message is logged with its
                // Type and MsgId and not passed on, so a new type must get a branch here to reach
                // listeners.
                CSingleton<CTrace>.Singleton.warn("CoupleMsgProcesser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
    }
}
