/*
 * Routes server-pushed sync notifications to handler delegates that the game code sets.
 * RegMsgConstruct registers a CreateMsg factory for each notification type in the msgMap of the
 * CGameClient singleton. ContainsMsgProcesser claims every id whose high byte is 0x2b. DispatchMsg
 * selects a branch by msg.Type, casts with `as` to the registered class and invokes the matching
 * field. The earlier fields use CClientCore delegate types with explicit null checks, and the
 * later ones use Action<T> with ?.Invoke; both skip the call when no handler is set. Adding a
 * notification takes three matching edits: a field, a registration and a branch.
 */
namespace UnityGMClient.Network
{
    using System;
    using UnityGMClient;
    using UnityGMClient.Network.Utility;

    public class SyncMsgProgresser : IMsgProcesser
    {
        /// <summary>
        /// In DispatchMsg, updateRoomRoleName receives MSG_S2C_UpdateRoleName, updateRoomRoleLevel
        /// receives MSG_S2C_UpdateRoleLevel, refreshItemForOther receives
        /// MSG_S2C_RefreshItemForOtherNew and roleVIPInfoChangedNew receives
        /// MSG_S2C_NotifyRoleVIPInfoChangedNew.
        /// </summary>
        public CClientCore.NotifyUpdateRoomRoleName updateRoomRoleName;
        public CClientCore.NotifyUpdateRoomRoleLevel updateRoomRoleLevel;
        public CClientCore.PushMsgRefreshItemForOther refreshItemForOther;
        public CClientCore.PushMsgRoleVIPInfoChangedNew roleVIPInfoChangedNew;
        /// <summary>
        /// The three sprite fields receive, in order, the refresh-point, refresh-point-state and
        /// sprite-info messages. spriteUsingStarSkill, a few lines down, receives
        /// MSG_S2C_SyncSpriteStarSkill.
        /// </summary>
        public CClientCore.NotifySpriteRefreshPoint spriteRefreshPoint;
        public CClientCore.NotifySpriteRefreshPointState spriteRefreshPointState;
        public CClientCore.NotifySpriteInfo spriteInfo;
        /// <summary>
        /// This field has the same name as its delegate type. Because the type is always written
        /// qualified as CClientCore.UpdateDanceGroupName, this.UpdateDanceGroupName in DispatchMsg
        /// resolves to the field.
        /// </summary>
        public CClientCore.UpdateDanceGroupName UpdateDanceGroupName;
        public CClientCore.NotifySpriteUsingStarSkill spriteUsingStarSkill;
        /// <summary>
        /// From here on, handlers are Action&lt;T&gt; fields, and each T is the class that
        /// DispatchMsg casts its message to. equipedTitle, for example, receives
        /// MSG_S2C_NotifyRoleTitleChanged as a GameMsg_S2C_NotifyEquipedTitle.
        /// </summary>
        public Action<GameMsg_S2C_NotifyEquipedTitle> equipedTitle;
        public Action<GameMsg_S2C_GodBless_SyncInfo> godBlessSyncInfo;
        public Action<GameMsg_S2C_GodBless_SyncClosed> godBlessSyncClose;
        public Action<GameMsg_S2C_GodBless_SyncJoin> godBlessSyncJoin;
        public Action<GameMsg_S2C_GodBless_SyncCancel> godBlessSyncCancel;
        public Action<GameMsg_S2C_UpdateEquipedRing> OnUpdateEquipedRing;
        public Action<GameMsg_S2C_UpdateEquipedRingEffect> OnUpdateEquipedRingEffect;
        public Action<GameMsg_S2C_UpdateCarriedBaby> updateCarriedBaby;
        /// <summary>
        /// System.Action here is the same type as the plain Action above, since System is imported;
        /// the two spellings are interchangeable.
        /// </summary>
        public System.Action<GameMsg_S2C_NotifyThrowSoap> notifyThrowSoap;
        public System.Action<GameMsg_S2C_SyncFireworkRefreshPoint> syncFireworkRefreshPoint;
        public System.Action<GameMsg_S2C_NotifyLightFirework> notifyLightFirework;
        public System.Action<GameMsg_S2C_SyncTaikoInfo> syncTaikoInfo;
        public System.Action<GameMsg_S2C_UpdateNameColor> notifyNameEffectChange;
        public System.Action<GameMsg_S2C_SyncSpriteDestroy> notifyDestroySpirit;
        public System.Action<GameMsg_S2C_SyncRefreshGather> notifySpiritCityRefreshGather;
        public System.Action<GameMsg_S2C_SyncRefreshGatherPointState> notifySpiritCityRefreshGatherPointState;

        /// <summary>
        /// The registration order does not matter, because each call keys a factory by its message
        /// type. What must hold is that each factory's class matches the cast in the corresponding
        /// DispatchMsg branch.
        /// </summary>
        public void RegMsgConstruct()
        {
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateRoleName, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateRoleName.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateRoleLevel, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateRoleLevel.CreateMsg));
            // The enum name and the class name differ here, and also for the VIP message on the
            // next line. DispatchMsg casts these to GameMsg_S2C_RefreshItemForOther and
            // GameMsg_S2C_NotifyRoleVIPInfoChanged, which match these factories.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_RefreshItemForOtherNew, new MsgMap.MsgConstruct(GameMsg_S2C_RefreshItemForOther.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew, new MsgMap.MsgConstruct(GameMsg_S2C_NotifyRoleVIPInfoChanged.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncSpriteRefreshPoint, new MsgMap.MsgConstruct(GameMsg_S2C_SyncSpriteRefreshPoint.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncSpriteRefreshPointState, new MsgMap.MsgConstruct(GameMsg_S2C_SyncSpriteRefreshPointState.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncSpriteInfo, new MsgMap.MsgConstruct(GameMsg_S2C_SyncSpriteInfo.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncSpriteStarSkill, new MsgMap.MsgConstruct(GameMsg_S2C_SyncSpriteStarSkill.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateDanceGroupName, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateDanceGroupName.CreateMsg));


            // The MSG_S2C_NotifyRoleTitleChanged id is built as GameMsg_S2C_NotifyEquipedTitle,
            // and the branch in DispatchMsg casts to that same class, so equipedTitle receives a
            // non-null message.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyRoleTitleChanged, new MsgMap.MsgConstruct(GameMsg_S2C_NotifyEquipedTitle.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GodBless_SyncInfo, new MsgMap.MsgConstruct(GameMsg_S2C_GodBless_SyncInfo.CreateMsg));
            // The enum says SyncClose and the class says SyncClosed. godBlessSyncClose is typed to
            // the SyncClosed class, which matches this factory.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GodBless_SyncClose, new MsgMap.MsgConstruct(GameMsg_S2C_GodBless_SyncClosed.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GodBless_SyncJoin, new MsgMap.MsgConstruct(GameMsg_S2C_GodBless_SyncJoin.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GodBless_SyncCancel, new MsgMap.MsgConstruct(GameMsg_S2C_GodBless_SyncCancel.CreateMsg));

            // The ring and ring-effect messages go to the two fields with the On prefix,
            // OnUpdateEquipedRing and OnUpdateEquipedRingEffect.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateEquipedRing, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateEquipedRing.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateEquipedRingEffect, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateEquipedRingEffect.CreateMsg));

            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateCarriedBaby, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateCarriedBaby.CreateMsg));

            // The remaining registrations cover soap, fireworks, taiko, name color, sprite destroy
            // and gather refresh. Each one has its own Action field and its own branch at the end
            // of DispatchMsg.
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyThrowSoap, new MsgMap.MsgConstruct(GameMsg_S2C_NotifyThrowSoap.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncFireworkRefreshPoint, new MsgMap.MsgConstruct(GameMsg_S2C_SyncFireworkRefreshPoint.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_NotifyLightFirework, new MsgMap.MsgConstruct(GameMsg_S2C_NotifyLightFirework.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncTaikoInfo, new MsgMap.MsgConstruct(GameMsg_S2C_SyncTaikoInfo.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_UpdateNameColor, new MsgMap.MsgConstruct(GameMsg_S2C_UpdateNameColor.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncSpriteDestroy, new MsgMap.MsgConstruct(GameMsg_S2C_SyncSpriteDestroy.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncRefreshGather, new MsgMap.MsgConstruct(GameMsg_S2C_SyncRefreshGather.CreateMsg));
            CSingleton<CGameClient>.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_SyncRefreshGatherPointState, new MsgMap.MsgConstruct(GameMsg_S2C_SyncRefreshGatherPointState.CreateMsg));
        }

        /// <summary>
        /// Keeps only the high byte of the id: 0x2b10 &amp; 0xff00 gives 0x2b00, so it is accepted,
        /// while a party id such as 0x1f10 gives 0x1f00 and is rejected. These ranges do not
        /// overlap with the 0x1f00 test that PartyProcesser uses.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId) => ((msgId & 0xff00) == 0x2b00);

        /// <summary>
        /// Exactly one branch can match, because each test compares msg.Type for equality. msg
        /// itself must be non-null, since Type is read before anything else.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (msg.Type == GameMsgType.MSG_S2C_UpdateRoleName)
            {
                // If msg is not actually a GameMsg_S2C_UpdateRoleName, the `as` cast gives null,
                // and that null is still passed on when a handler is set. The same holds in every
                // branch below.
                GameMsg_S2C_UpdateRoleName name = msg as GameMsg_S2C_UpdateRoleName;
                if (this.updateRoomRoleName != null)
                {
                    this.updateRoomRoleName(name);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateRoleLevel)
            {
                GameMsg_S2C_UpdateRoleLevel level = msg as GameMsg_S2C_UpdateRoleLevel;
                if (this.updateRoomRoleLevel != null)
                {
                    this.updateRoomRoleLevel(level);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_RefreshItemForOtherNew)
            {
                GameMsg_S2C_RefreshItemForOther other = msg as GameMsg_S2C_RefreshItemForOther;
                if (this.refreshItemForOther != null)
                {
                    this.refreshItemForOther(other);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_NotifyRoleVIPInfoChangedNew)
            {
                GameMsg_S2C_NotifyRoleVIPInfoChanged changed = msg as GameMsg_S2C_NotifyRoleVIPInfoChanged;
                if (this.roleVIPInfoChangedNew != null)
                {
                    this.roleVIPInfoChangedNew(changed);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncSpriteRefreshPoint)
            {
                GameMsg_S2C_SyncSpriteRefreshPoint point = msg as GameMsg_S2C_SyncSpriteRefreshPoint;
                if (this.spriteRefreshPoint != null)
                {
                    this.spriteRefreshPoint(point);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncSpriteRefreshPointState)
            {
                GameMsg_S2C_SyncSpriteRefreshPointState state = msg as GameMsg_S2C_SyncSpriteRefreshPointState;
                if (this.spriteRefreshPointState != null)
                {
                    this.spriteRefreshPointState(state);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncSpriteInfo)
            {
                GameMsg_S2C_SyncSpriteInfo info = msg as GameMsg_S2C_SyncSpriteInfo;
                if (this.spriteInfo != null)
                {
                    this.spriteInfo(info);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateDanceGroupName)
            {
                GameMsg_S2C_UpdateDanceGroupName name2 = msg as GameMsg_S2C_UpdateDanceGroupName;
                // this.UpdateDanceGroupName names the field here, not the delegate type of the
                // same name.
                if (this.UpdateDanceGroupName != null)
                {
                    this.UpdateDanceGroupName(name2);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncSpriteStarSkill)
            {
                // This test comes after the dance-group one, although star skill is registered
                // before it. The order is harmless, because the tests are mutually exclusive.
                GameMsg_S2C_SyncSpriteStarSkill skill = msg as GameMsg_S2C_SyncSpriteStarSkill;
                if (this.spriteUsingStarSkill != null)
                {
                    this.spriteUsingStarSkill(skill);
                }
            }
            else if (msg.Type == GameMsgType.MSG_S2C_NotifyRoleTitleChanged)
            {
                // ?.Invoke evaluates the field once and skips the call when it is null, so it
                // behaves like the explicit checks above.
                this.equipedTitle?.Invoke(msg as GameMsg_S2C_NotifyEquipedTitle);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GodBless_SyncInfo)
            {
                this.godBlessSyncInfo?.Invoke(msg as GameMsg_S2C_GodBless_SyncInfo);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GodBless_SyncClose)
            {
                this.godBlessSyncClose?.Invoke(msg as GameMsg_S2C_GodBless_SyncClosed);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GodBless_SyncJoin)
            {
                this.godBlessSyncJoin?.Invoke(msg as GameMsg_S2C_GodBless_SyncJoin);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_GodBless_SyncCancel)
            {
                this.godBlessSyncCancel?.Invoke(msg as GameMsg_S2C_GodBless_SyncCancel);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateEquipedRing)
            {
                // The ring handlers are public fields with capitalized names, but they behave
                // exactly like the other Action fields.
                this.OnUpdateEquipedRing?.Invoke(msg as GameMsg_S2C_UpdateEquipedRing);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateEquipedRingEffect)
            {
                this.OnUpdateEquipedRingEffect?.Invoke(msg as GameMsg_S2C_UpdateEquipedRingEffect);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateCarriedBaby)
            {
                this.updateCarriedBaby?.Invoke(msg as GameMsg_S2C_UpdateCarriedBaby);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_NotifyThrowSoap)
            {
                this.notifyThrowSoap?.Invoke(msg as GameMsg_S2C_NotifyThrowSoap);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncFireworkRefreshPoint)
            {
                this.syncFireworkRefreshPoint?.Invoke(msg as GameMsg_S2C_SyncFireworkRefreshPoint);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_NotifyLightFirework)
            {
                this.notifyLightFirework?.Invoke(msg as GameMsg_S2C_NotifyLightFirework);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncTaikoInfo)
            {
                this.syncTaikoInfo?.Invoke(msg as GameMsg_S2C_SyncTaikoInfo);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_UpdateNameColor)
            {
                this.notifyNameEffectChange?.Invoke(msg as GameMsg_S2C_UpdateNameColor);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncSpriteDestroy)
            {
                // notifyDestroySpirit and the two gather fields that follow receive the
                // sprite-destroy and gather messages registered last in RegMsgConstruct.
                this.notifyDestroySpirit?.Invoke(msg as GameMsg_S2C_SyncSpriteDestroy);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncRefreshGather)
            {
                this.notifySpiritCityRefreshGather?.Invoke(msg as GameMsg_S2C_SyncRefreshGather);
            }
            else if (msg.Type == GameMsgType.MSG_S2C_SyncRefreshGatherPointState)
            {
                this.notifySpiritCityRefreshGatherPointState?.Invoke(msg as GameMsg_S2C_SyncRefreshGatherPointState);
            }
            else
            {
                // Only types that have no branch are logged here, along with their Type and MsgId.
                // A listed type whose handler is null was already dropped above without any
                // warning.
                CSingleton<CTrace>.Singleton.warn("SyncMsgProgresser ingore msg, msg type = {0}, msg id = {1}", new object[] { msg.Type, msg.MsgId });
            }
        }
    }
}
