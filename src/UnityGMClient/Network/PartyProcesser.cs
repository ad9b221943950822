/*
 * Routes party-related server messages to whichever handler the game code has assigned.
 * RegMsgConstruct pairs each party message type with a CreateMsg factory in the msgMap of the
 * CGameClient singleton. ContainsMsgProcesser claims every message id whose high byte is 0x1f.
 * DispatchMsg matches the incoming message's Type, casts it to the class registered for that type
 * and passes it to one public delegate field. A field left null means its message is dropped with
 * no log at all.
 */
namespace UnityGMClient.Network
{
    using System;
    using UnityGMClient;
    using UnityGMClient.Network.Utility;

    public class PartyProcesser : IMsgProcesser
    {
        /// <summary>
        /// Each field receives exactly one message type, and the pairing comes from the branches in
        /// DispatchMsg rather than from the names: getReSetPartyCallBack receives
        /// MSG_S2C_Party_SetRes, getBuyYachtCallBack receives MSG_S2C_Party_BuyRes and
        /// getSearchMyInviteCallBack receives MSG_S2C_Party_InviteListRes.
        /// </summary>
        public CClientCore.MsgCallBackGetMyPartyInfoRes getMyPartyInfoCallBack;
        public CClientCore.MsgCallBackGetPartyRoomListRes getPartyRoomListResCallback;
        public CClientCore.MsgCallBackCeratePartyRes getCreatePartyResCallBack;
        public CClientCore.MsgCallBackJoinPartyRes getJoinPartyResCallBack;
        public CClientCore.MsgCallBackSearchPartyRes getSearchPartyResCallBack;
        public CClientCore.MsgCallBackPartyQuickEnterRes getQuickEnterPartyResCallBack;
        public CClientCore.MsgCallBackNotifyInviteRole regNotifyInviteRole;
        public CClientCore.MsgCallBackReSetPartyRes getReSetPartyCallBack;
        public CClientCore.MsgCallBackBuyYachtRes getBuyYachtCallBack;
        public CClientCore.MsgCallBackSearchMyInviteRes getSearchMyInviteCallBack;
        /// <summary>
        /// These two use Action&lt;T&gt; instead of CClientCore delegate types and are called
        /// through ?.Invoke, so a null field is skipped just like the explicit null checks used for
        /// the fields above.
        /// </summary>
        public Action<GameMsg_S2C_Party_InviteRoleRes> partyInviteRoleRes;
        public Action<GameMsg_S2C_Party_StorageRes> partyAddRewardRes;

        /// <summary>
        /// Every type registered here needs a DispatchMsg branch that casts to the same class the
        /// factory builds; if the two disagree, the `as` cast yields null and the handler is still
        /// called, with null as its argument.
        /// </summary>
        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_InfoRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_InfoRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_ListRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_ListRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_CreateRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_CreateRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_JoinRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_JoinRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_SearchRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_SearchRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_QuickEnterRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_QuickEnterRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_NotifyInviteRole, new MsgMap.MsgConstruct(GameMsg_S2C_Party_NotifyInviteRole.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_SetRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_SetRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_BuyRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_BuyRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_InviteListRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_InviteListRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_InviteRoleRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_InviteRoleRes.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_Party_StorageRes, new MsgMap.MsgConstruct(GameMsg_S2C_Party_StorageRes.CreateMsg));
        }

        /// <summary>
        /// Keeps only the high byte of the id and compares it: 0x1f2a &amp; 0xff00 gives 0x1f00, so
        /// it is accepted, while 0x2b2a gives 0x2b00 and is rejected. Passing this test does not
        /// mean DispatchMsg knows the type; unlisted types in this range fall through to the
        /// warning.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId) => ((msgId & 0xff00) == 0x1f00);

        /// <summary>
        /// Each branch compares msg.Type for equality, so at most one runs per message and the
        /// order of the tests has no effect on the result. msg must not be null, because Type is
        /// read before any check.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_Party_ListRes)
            {
                if (this.getPartyRoomListResCallback != null)
                {
                    // Only this branch casts inside the null check; the others cast first. The
                    // outcome is the same either way, since an `as` cast has no side effects.
                    GameMsg_S2C_Party_ListRes res = msg as GameMsg_S2C_Party_ListRes;
                    this.getPartyRoomListResCallback(res);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_CreateRes)
            {
                GameMsg_S2C_Party_CreateRes res2 = msg as GameMsg_S2C_Party_CreateRes;
                if (this.getCreatePartyResCallBack != null)
                {
                    this.getCreatePartyResCallBack(res2);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_JoinRes)
            {
                GameMsg_S2C_Party_JoinRes res3 = msg as GameMsg_S2C_Party_JoinRes;
                if (this.getJoinPartyResCallBack != null)
                {
                    this.getJoinPartyResCallBack(res3);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_SearchRes)
            {
                GameMsg_S2C_Party_SearchRes res4 = msg as GameMsg_S2C_Party_SearchRes;
                if (this.getSearchPartyResCallBack != null)
                {
                    this.getSearchPartyResCallBack(res4);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_QuickEnterRes)
            {
                GameMsg_S2C_Party_QuickEnterRes res5 = msg as GameMsg_S2C_Party_QuickEnterRes;
                if (this.getQuickEnterPartyResCallBack != null)
                {
                    this.getQuickEnterPartyResCallBack(res5);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_InfoRes)
            {
                GameMsg_S2C_Party_InfoRes info = msg as GameMsg_S2C_Party_InfoRes;
                if (this.getMyPartyInfoCallBack != null)
                {
                    this.getMyPartyInfoCallBack(info);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_NotifyInviteRole)
            {
                GameMsg_S2C_Party_NotifyInviteRole role = msg as GameMsg_S2C_Party_NotifyInviteRole;
                if (this.regNotifyInviteRole != null)
                {
                    this.regNotifyInviteRole(role);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_SetRes)
            {
                GameMsg_S2C_Party_SetRes res6 = msg as GameMsg_S2C_Party_SetRes;
                if (this.getReSetPartyCallBack != null)
                {
                    this.getReSetPartyCallBack(res6);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_BuyRes)
            {
                GameMsg_S2C_Party_BuyRes res7 = msg as GameMsg_S2C_Party_BuyRes;
                if (this.getBuyYachtCallBack != null)
                {
                    this.getBuyYachtCallBack(res7);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_InviteListRes)
            {
                GameMsg_S2C_Party_InviteListRes list = msg as GameMsg_S2C_Party_InviteListRes;
                if (this.getSearchMyInviteCallBack != null)
                {
                    this.getSearchMyInviteCallBack(list);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_InviteRoleRes)
            {
                // ?.Invoke reads the field once and skips the call when it is null.
                this.partyInviteRoleRes?.Invoke(msg as GameMsg_S2C_Party_InviteRoleRes);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_Party_StorageRes)
            {
                this.partyAddRewardRes?.Invoke(msg as GameMsg_S2C_Party_StorageRes);
            }
            else
            {
                // Only types with no branch reach this point. A known type whose handler is null
                // was already dropped above without logging, so an absent warning does not prove
                // the message was handled.
                CSingleton<CTrace>.Singleton.warn("PartyMsgProcesser ingore msg, msg type = {0}, msg id = {1}", new object[] { msg.Type, msg.MsgId });
            }
        }
    }
}
