/*
 * Turns decoded server-to-client messages for dance groups, the God feature and group voting into
 * calls on handler fields that other code assigns. RegMsgConstruct puts one factory per message
 * type into the shared CGameClient.Singleton.msgMap. ContainsMsgProcesser claims a message id when
 * its high byte is 0x1B. DispatchMsg walks an if/else chain on msg.Type, casts the message with as
 * to its concrete class, and invokes the matching field if it is not null. The class holds no
 * state besides those public fields, so a message whose field is unset is dropped without a trace,
 * and the factory registered for a type must build the class DispatchMsg casts that type to.
 */
using System;
using UnityGMClient;
using static UnityGMClient.CClientCore;
using UnityGMClient.Network.Utility;

namespace UnityGMClient.Network
{
    /// <summary>
    /// As an IMsgProcesser it offers an id test and a dispatch call as two separate steps;
    /// DispatchMsg does not repeat the id test, so it also routes types that never went through
    /// ContainsMsgProcesser.
    /// </summary>
    public class DanceGroupMsgProcesser : IMsgProcesser
    {
        #region Msg DanceGroup
        /// <summary>
        /// Handler fields start out null and are read in this class only by DispatchMsg, at the
        /// moment their message arrives. Assigning or replacing one therefore takes effect from the
        /// next matching message on. Fields of the named types are invoked directly with the cast
        /// message, so each must take that message class as its one argument.
        /// </summary>
        public PushDanceGroup_SyncInfo pushDanceGroup_SyncInfo;
        public PushMsgDanceGroup_SyncFacility pushMsgDanceGroup_SyncFacility;
        public DanceGroup_GetListRes danceGroup_GetListRes;
        public DanceGroup_GetSelfApplyListRes getSelfApplyListRes;
        public DanceGroup_SearchGroupRes searchGroupRes;
        public DanceGroup_ApplyRes applyRes;
        public DanceGroup_AutoApplyRes autoApplyRes;
        public DanceGroup_CancelApplyRes cancelApplyRes;
        /// <summary>
        /// Field names do not always follow the message class: createResRes receives
        /// GameMsg_S2C_DanceGroup_CreateRes and removeTitle receives
        /// GameMsg_S2C_DanceGroup_RemoveTitleRes, so find the branch in DispatchMsg before renaming
        /// or rewiring a field.
        /// </summary>
        public DanceGroup_CreateResRes createResRes;
        public DanceGroup_RenameRes renameRes;
        /// <summary>
        /// Fields with a push prefix are wired to Sync and Notify messages, plus UpdateMemberInfo;
        /// the Res fields are wired to replies. Both kinds go through the same dispatch path and
        /// the same null check.
        /// </summary>
        public PushMsgDanceGroupRename pushMsgDanceGroupRename;
        public DanceGroup_UpdateAnnouncementRes updateAnnouncementRes;
        public PushMsgDanceGroupUpdateAnnouncement pushMsgDanceGroupUpdateAnnouncement;

        /// <summary>
        /// The title operations each have a reply field and, except for AddTitleRes, a separate
        /// notify field; a client that wants both the reply and the notify must assign both.
        /// </summary>
        public DanceGroup_AddTitleRes addTitleRes;
        public DanceGroup_UpdateTitleRes updateTitleRes;
        public PushMsgDanceGroupUpdateTitle pushMsgDanceGroupUpdateTitle;
        /// <summary>
        /// removeTitle handles RemoveTitleRes, while pushMsgDanceGroupRemoveTitle handles
        /// NotifyRemoveTitle in its own branch.
        /// </summary>
        public DanceGroup_RemoveTitleRes removeTitle;
        public PushMsgDanceGroupRemoveTitle pushMsgDanceGroupRemoveTitle;

        public DanceGroup_ChangeLeaderRes changeLeaderRes;
        public PushMsgDanceGroupChangeLeader pushMsgDanceGroupChangeLeader;
        public DanceGroup_DismissRes dismissRes;
        public PushMsgDanceGroupDismiss pushMsgDanceGroupDismiss;
        public DanceGroup_SendMailRes sendMailRes;
        public DanceGroup_AssignTitleRes assignTitleRes;
        public PushMsgDanceGroupAssignTitle pushMsgDanceGroupAssignTitle;
        public DanceGroup_KickMemberRes kickMemberRes;
        /// <summary>
        /// pushMsgDanceGroupemberOut is the field that receives NotifyMemberOut messages; it is
        /// referenced under this exact spelling.
        /// </summary>
        public PushMsgDanceGroupemberOut pushMsgDanceGroupemberOut;
        public PushMsgDanceGroupResetContribute pushMsgDanceGroupResetContribute;
        /// <summary>
        /// getApplyList receives GetApplyListRes, while getSelfApplyListRes receives the separate
        /// GetSelfApplyListRes type; they are different messages with different handlers.
        /// </summary>
        public DanceGroup_GetApplyListRes getApplyList;
        public DanceGroup_ReplyApplyRes replyApplyRes;
        public DanceGroup_BatchReplyApplyRes batchReplyApplyRes;
        public PushMsgDanceGroupeApplyApplyInvalid pushMsgDanceGroupeApplyApplyInvalid;
        /// <summary>
        /// pushMsgDanceGroupeUpdateMemberInfo is wired to MSG_S2C_DanceGroup_UpdateMemberInfo, the
        /// one push field whose message type has neither a Notify nor a Sync prefix.
        /// </summary>
        public PushMsgDanceGroupeUpdateMemberInfo pushMsgDanceGroupeUpdateMemberInfo;
        public PushMsgDanceGroupeMemberIn pushMsgDanceGroupeMemberIn;
        public DanceGroup_GetApplySettingRes getApplySettingRes;
        public DanceGroup_UpdateApplySettingRes updateApplySettingRes;
        public DanceGroup_GetRecordListRes getRecordListRes;
        /// <summary>
        /// signRes, drawLotsRes and updateFacilityRes take message classes named without the
        /// underscore after DanceGroup, for example GameMsg_S2C_DanceGroup_SignRes.
        /// </summary>
        public DanceGroupSignRes signRes;
        public DanceGroupDrawLotsRes drawLotsRes;
        public DanceGroupUpdateFacilityRes updateFacilityRes;
        public PushMsgDanceGroupUpdateFacility pushMsgDanceGroupUpdateFacility;
        /// <summary>
        /// danceGroupQuitHandle receives QuitRes; unlike most reply fields its name does not end in
        /// Res.
        /// </summary>
        public DanceGroupQuitHandle danceGroupQuitHandle;
        /// <summary>
        /// From here the fields are plain Action&lt;T&gt; delegates typed by the message class, so
        /// a handler can be a lambda or a method group, and += attaches several handlers that all
        /// run, in attach order, on one dispatch.
        /// </summary>
        public Action<GameMsg_S2C_DanceGroup_NotifyApply> notifyApply;
        public Action<GameMsg_S2C_DanceGroup_NotifyCancelApply> notifyCancelApply;

        /// <summary>
        /// God feature fields share this processor and its dispatch chain with the dance group
        /// fields; each one is called with its own message class.
        /// </summary>
        public Action<GameMsg_S2C_God_AddExpRes> addGodExpRes;
        public Action<GameMsg_S2C_God_SyncLevel> syncGodExpAndLevel;
        public Action<GameMsg_S2C_God_UpgradeRes> godUpgradeRes;
        public Action<GameMsg_S2C_God_SyncID> syncNewGodId;
        public Action<GameMsg_S2C_God_GetSacrificeInfoRes> getSacrificeInfoRes;
        public Action<GameMsg_S2C_God_SyncSacrificeInfo> syncSacrificeInfoRes;
        public Action<GameMsg_S2C_God_GetSacrificeRankRes> getSacrificeRankRes;
        public Action<GameMsg_S2C_God_BuySacrificeCountRes> buySacrificeCountRes;
        public Action<GameMsg_S2C_God_GetStageInfoRes> getStageInfoRes;
        public Action<GameMsg_S2C_God_SacrificeRes> sacrificeRes;
        public Action<GameMsg_S2C_God_SendStageReward> sendStageRewardRes;
        public Action<GameMsg_S2C_God_GetPrayInfoRes> getPrayInfoRes;
        public Action<GameMsg_S2C_God_PrayRes> godPrayRes;
        public Action<GameMsg_S2C_God_SyncBlessRewardID> godSyncBlessReward;
        public Action<GameMsg_S2C_God_SyncBlessPoint> godSyncBlessPoint;
        /// <summary>
        /// ThrowSoapRes and PickUpSoapRes are dance group types but use Action&lt;T&gt; fields like
        /// the God ones.
        /// </summary>
        public Action<GameMsg_S2C_DanceGroup_ThrowSoapRes> throwSoapRes;
        public Action<GameMsg_S2C_DanceGroup_PickUpSoapRes> pickUpSoapRes;
        /// <summary>
        /// danceGroupGetVoteRes is wired to MSG_S2C_DanceGroup_VotingRes, whose registered and cast
        /// class is GameMsg_S2C_DanceGroup_VoteRes.
        /// </summary>
        public Action<GameMsg_S2C_DanceGroup_VoteRes> danceGroupGetVoteRes;
        public Action<GameMsg_S2C_DanceGroup_RequestVotesRes> danceGroupRequestVotesRes;
        public Action<GameMsg_S2C_DanceGroup_AutoApplyRes> danceGroup_AutoApplyRes;
        #endregion

        #region 注册处理消息
        /// <summary>
        /// Each call pairs a GameMsgType with the static CreateMsg of one message class in the
        /// shared CGameClient.Singleton.msgMap, so the map can produce the concrete classes that
        /// DispatchMsg later casts to. The order of registration here has no bearing on the order
        /// of tests in DispatchMsg.
        /// </summary>
        public void RegMsgConstruct()
        {
            // The class given here must match the class DispatchMsg casts this type to. For
            // example, SyncInfo is built by GameMsg_S2C_DanceGroup_SyncInfo.CreateMsg and cast
            // back with as GameMsg_S2C_DanceGroup_SyncInfo. If the two differed, the cast would
            // give null and the handler would be called with null.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_SyncInfo, GameMsg_S2C_DanceGroup_SyncInfo.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_SyncFacility, GameMsg_S2C_DanceGroup_SyncFacility.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_GetListRes, GameMsg_S2C_DanceGroup_GetListRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_GetSelfApplyListRes, GameMsg_S2C_DanceGroup_GetSelfApplyListRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_SearchGroupRes, GameMsg_S2C_DanceGroup_SearchGroupRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_ApplyRes, GameMsg_S2C_DanceGroup_ApplyRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_CancelApplyRes, GameMsg_S2C_DanceGroup_CancelApplyRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_CreateRes, GameMsg_S2C_DanceGroup_CreateRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_RenameRes, GameMsg_S2C_DanceGroup_RenameRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyRename, GameMsg_S2C_DanceGroup_NotifyRename.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_UpdateAnnouncementRes, GameMsg_S2C_DanceGroup_UpdateAnnouncementRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateAnnouncement, GameMsg_S2C_DanceGroup_NotifyUpdateAnnouncement.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_AddTitleRes, GameMsg_S2C_DanceGroup_AddTitleRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_UpdateTitleRes, GameMsg_S2C_DanceGroup_UpdateTitleRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateTitle, GameMsg_S2C_DanceGroup_NotifyUpdateTitle.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_RemoveTitleRes, GameMsg_S2C_DanceGroup_RemoveTitleRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyRemoveTitle, GameMsg_S2C_DanceGroup_NotifyRemoveTitle.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_ChangeLeaderRes, GameMsg_S2C_DanceGroup_ChangeLeaderRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyChangeLeader, GameMsg_S2C_DanceGroup_NotifyChangeLeader.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_DismissRes, GameMsg_S2C_DanceGroup_DismissRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyDismiss, GameMsg_S2C_DanceGroup_NotifyDismiss.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_SendMailRes, GameMsg_S2C_DanceGroup_SendMailRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_AssignTitleRes, GameMsg_S2C_DanceGroup_AssignTitleRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyAssignTitle, GameMsg_S2C_DanceGroup_NotifyAssignTitle.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_KickMemberRes, GameMsg_S2C_DanceGroup_KickMemberRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyMemberOut, GameMsg_S2C_DanceGroup_NotifyMemberOut.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyResetContribute, GameMsg_S2C_DanceGroup_NotifyResetContribute.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_GetApplyListRes, GameMsg_S2C_DanceGroup_GetApplyListRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_ReplyApplyRes, GameMsg_S2C_DanceGroup_ReplyApplyRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_BatchReplyApplyRes, GameMsg_S2C_DanceGroup_BatchReplyApplyRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyApplyInvalid, GameMsg_S2C_DanceGroup_NotifyApplyInvalid.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_UpdateMemberInfo, GameMsg_S2C_DanceGroup_UpdateMemberInfo.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyMemberIn, GameMsg_S2C_DanceGroup_NotifyMemberIn.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_GetApplySettingRes, GameMsg_S2C_DanceGroup_GetApplySettingRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_UpdateApplySettingRes, GameMsg_S2C_DanceGroup_UpdateApplySettingRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_GetRecordListRes, GameMsg_S2C_DanceGroup_GetRecordListRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_SignRes, GameMsg_S2C_DanceGroup_SignRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_DrawLotsRes, GameMsg_S2C_DanceGroup_DrawLotsRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_UpdateFacilityRes, GameMsg_S2C_DanceGroup_UpdateFacilityRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateFacility, GameMsg_S2C_DanceGroup_NotifyUpdateFacility.CreateMsg);
            // QuitRes is registered here next to the other dance group types; its handler field is
            // danceGroupQuitHandle.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_QuitRes, GameMsg_S2C_DanceGroup_QuitRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_ThrowSoapRes, GameMsg_S2C_DanceGroup_ThrowSoapRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_PickUpSoapRes, GameMsg_S2C_DanceGroup_PickUpSoapRes.CreateMsg);
            // These two ids are spelled with a Msg_ prefix rather than MSG_, exactly as
            // GameMsgType declares them, and DispatchMsg tests them under the same spelling.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_DanceGroup_NotifyApply, GameMsg_S2C_DanceGroup_NotifyApply.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.Msg_S2C_DanceGroup_NotifyCancelApply, GameMsg_S2C_DanceGroup_NotifyCancelApply.CreateMsg);

            // God feature types are registered in the same map, one factory per id, and are
            // dispatched by the same chain.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_AddExpRes, GameMsg_S2C_God_AddExpRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncLevel, GameMsg_S2C_God_SyncLevel.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_UpgradeRes, GameMsg_S2C_God_UpgradeRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncID, GameMsg_S2C_God_SyncID.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_GetSacrificeInfoRes, GameMsg_S2C_God_GetSacrificeInfoRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncSacrificeInfo, GameMsg_S2C_God_SyncSacrificeInfo.CreateMsg);
            // Id and class names differ here: MSG_S2C_GodSacrificeRankRes is built by
            // GameMsg_S2C_God_GetSacrificeRankRes, and DispatchMsg casts that id to the same
            // class.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GodSacrificeRankRes, GameMsg_S2C_God_GetSacrificeRankRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_BuySacrificeCountRes, GameMsg_S2C_God_BuySacrificeCountRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_GetStageInfoRes, GameMsg_S2C_God_GetStageInfoRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SacrificeRes, GameMsg_S2C_God_SacrificeRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SendStageReward, GameMsg_S2C_God_SendStageReward.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_GetPrayInfoRes, GameMsg_S2C_God_GetPrayInfoRes.CreateMsg);
            // Likewise MSG_S2C_GodPrayRes is built by GameMsg_S2C_God_PrayRes, the class
            // DispatchMsg passes to godPrayRes.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_GodPrayRes, GameMsg_S2C_God_PrayRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncBlessRewardID, GameMsg_S2C_God_SyncBlessRewardID.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncBlessPoint, GameMsg_S2C_God_SyncBlessPoint.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncBlessRewardID, GameMsg_S2C_God_SyncBlessRewardID.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_God_SyncBlessPoint, GameMsg_S2C_God_SyncBlessPoint.CreateMsg);
            // MSG_S2C_DanceGroup_VotingRes is built by GameMsg_S2C_DanceGroup_VoteRes, the same
            // class that DispatchMsg casts to before calling danceGroupGetVoteRes.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_VotingRes, GameMsg_S2C_DanceGroup_VoteRes.CreateMsg);
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_RequestVotesRes, GameMsg_S2C_DanceGroup_RequestVotesRes.CreateMsg);
            // AutoApplyRes is registered last but is tested early in DispatchMsg, where it reaches
            // the autoApplyRes field.
            CGameClient.Singleton.msgMap.AddMsgConstructer(GameMsgType.MSG_S2C_DanceGroup_AutoApplyRes, GameMsg_S2C_DanceGroup_AutoApplyRes.CreateMsg);
        }
        #endregion

        #region
        /// <summary>
        /// Decides from the id alone whether this processor claims a message. The mask 0xFF00 keeps
        /// the high byte and drops the low one, so all 256 ids from 0x1B00 through 0x1BFF return
        /// true. For example, 0x1B2A &amp; 0xFF00 = 0x1B00 gives true, while 0x1C2A &amp; 0xFF00 =
        /// 0x1C00 gives false. It does not check whether DispatchMsg has a branch for the id, so an
        /// id in range without a branch returns true here and then reaches the warning in
        /// DispatchMsg.
        /// </summary>
        public bool ContainsMsgProcesser(ushort msgId)
        {
            // The parentheses are required: in C#, == binds tighter than &, so without them the
            // expression would be msgId & (0xFF00 == 0x1B00), which does not compile for a ushort
            // and a bool.
            if ((msgId & 0xFF00) == 0x1B00)
            {
                return true;
            }

            // Any id outside the 0x1B00 block, including 0 and 0xFFFF, falls through to false.
            return false;
        }
        #endregion

        #region
        /// <summary>
        /// Compares msg.Type against each case in turn; the first equal case runs and the rest are
        /// skipped, and since every branch tests a different type, branch order does not change
        /// which handler runs. A null msg throws at the first msg.Type read. Types with no branch
        /// reach the final else and are logged, while types with a branch but an unset field are
        /// dropped silently.
        /// </summary>
        public void DispatchMsg(GameMsgBase msg)
        {
            if (GameMsgType.MSG_S2C_DanceGroup_SyncInfo == msg.Type)//同步舞团信息
            {
                // The as operator gives null instead of throwing when msg is not really this
                // class, for example if the factory registered for this type builds another class;
                // the handler is still called in that case, with null.
                var msg_down = msg as GameMsg_S2C_DanceGroup_SyncInfo;
                
                // This check makes an unset field mean "ignore this message"; invoking a null
                // delegate would throw NullReferenceException.
                if (pushDanceGroup_SyncInfo != null)
                {
                    pushDanceGroup_SyncInfo(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_SyncFacility == msg.Type)//同步设施信息
            {
                // Every dance group branch has the same shape: cast with as, test the field for
                // null, then invoke. A new type needs both a branch like this and a factory in
                // RegMsgConstruct.
                var msg_down = msg as GameMsg_S2C_DanceGroup_SyncFacility;

                if (pushMsgDanceGroup_SyncFacility != null)
                {
                    pushMsgDanceGroup_SyncFacility(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_GetListRes == msg.Type)
            {
                // GetListRes goes to danceGroup_GetListRes, a reply field whose name keeps the
                // underscore form of its message class.
                var msg_down = msg as GameMsg_S2C_DanceGroup_GetListRes;

                if (danceGroup_GetListRes != null)
                {
                    danceGroup_GetListRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_GetSelfApplyListRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_GetSelfApplyListRes;

                if (getSelfApplyListRes != null)
                {
                    getSelfApplyListRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_SearchGroupRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_SearchGroupRes;

                if (searchGroupRes != null)
                {
                    searchGroupRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_ApplyRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_ApplyRes;

                if (applyRes != null)
                {
                    applyRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_AutoApplyRes == msg.Type)
            {
                // AutoApplyRes is routed to the autoApplyRes field and cast to
                // GameMsg_S2C_DanceGroup_AutoApplyRes, the class registered for it.
                var msg_down = msg as GameMsg_S2C_DanceGroup_AutoApplyRes;

                if (autoApplyRes != null)
                {
                    autoApplyRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_CancelApplyRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_CancelApplyRes;

                if (cancelApplyRes != null)
                {
                    cancelApplyRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_CreateRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_CreateRes;

                // The CreateRes type reaches the field createResRes.
                if (createResRes != null)
                {
                    createResRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_RenameRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_RenameRes;

                if (renameRes != null)
                {
                    renameRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyRename == msg.Type)
            {
                // NotifyRename is the notify counterpart of RenameRes in the branch above; the two
                // reach different fields, so assigning one does not deliver the other.
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyRename;

                if (pushMsgDanceGroupRename != null)
                {
                    pushMsgDanceGroupRename(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_UpdateAnnouncementRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_UpdateAnnouncementRes;

                if (updateAnnouncementRes != null)
                {
                    updateAnnouncementRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateAnnouncement == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyUpdateAnnouncement;

                if (pushMsgDanceGroupUpdateAnnouncement != null)
                {
                    pushMsgDanceGroupUpdateAnnouncement(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_AddTitleRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_AddTitleRes;

                if (addTitleRes != null)
                {
                    addTitleRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_UpdateTitleRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_UpdateTitleRes;

                if (updateTitleRes != null)
                {
                    updateTitleRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateTitle == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyUpdateTitle;

                if (pushMsgDanceGroupUpdateTitle != null)
                {
                    pushMsgDanceGroupUpdateTitle(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_RemoveTitleRes == msg.Type)
            {
                // The reply to a title removal goes to removeTitle, not to a field ending in Res.
                var msg_down = msg as GameMsg_S2C_DanceGroup_RemoveTitleRes;

                if (removeTitle != null)
                {
                    removeTitle(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyRemoveTitle == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyRemoveTitle;

                if (pushMsgDanceGroupRemoveTitle != null)
                {
                    pushMsgDanceGroupRemoveTitle(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_ChangeLeaderRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_ChangeLeaderRes;

                if (changeLeaderRes != null)
                {
                    changeLeaderRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyChangeLeader == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyChangeLeader;

                if (pushMsgDanceGroupChangeLeader != null)
                {
                    pushMsgDanceGroupChangeLeader(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_DismissRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_DismissRes;

                if (dismissRes != null)
                {
                    dismissRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyDismiss == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyDismiss;

                if (pushMsgDanceGroupDismiss != null)
                {
                    pushMsgDanceGroupDismiss(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_SendMailRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_SendMailRes;

                if (sendMailRes != null)
                {
                    sendMailRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_AssignTitleRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_AssignTitleRes;

                if (assignTitleRes != null)
                {
                    assignTitleRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyAssignTitle == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyAssignTitle;

                if (pushMsgDanceGroupAssignTitle != null)
                {
                    pushMsgDanceGroupAssignTitle(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_KickMemberRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_KickMemberRes;

                if (kickMemberRes != null)
                {
                    kickMemberRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyMemberOut == msg.Type)
            {
                // NotifyMemberOut reaches pushMsgDanceGroupemberOut, the field as declared.
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyMemberOut;

                if (pushMsgDanceGroupemberOut != null)
                {
                    pushMsgDanceGroupemberOut(msg_down);
                }
            } 
            else if(GameMsgType.MSG_S2C_DanceGroup_NotifyResetContribute == msg.Type)
            {
                // NotifyResetContribute has only this notify branch and no reply type in this
                // processor.
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyResetContribute;

                if (pushMsgDanceGroupResetContribute != null)
                {
                    pushMsgDanceGroupResetContribute(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_GetApplyListRes == msg.Type)
            {
                // The apply list for the group reaches getApplyList; the player's own apply list
                // was routed earlier to getSelfApplyListRes.
                var msg_down = msg as GameMsg_S2C_DanceGroup_GetApplyListRes;

                if (getApplyList != null)
                {
                    getApplyList(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_ReplyApplyRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_ReplyApplyRes;

                if (replyApplyRes != null)
                {
                    replyApplyRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_BatchReplyApplyRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_BatchReplyApplyRes;

                if (batchReplyApplyRes != null)
                {
                    batchReplyApplyRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyApplyInvalid == msg.Type)
            {
                // NotifyApplyInvalid reaches pushMsgDanceGroupeApplyApplyInvalid under that exact
                // field name.
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyApplyInvalid;

                if (pushMsgDanceGroupeApplyApplyInvalid != null)
                {
                    pushMsgDanceGroupeApplyApplyInvalid(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_UpdateMemberInfo == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_UpdateMemberInfo;

                if (pushMsgDanceGroupeUpdateMemberInfo != null)
                {
                    pushMsgDanceGroupeUpdateMemberInfo(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyMemberIn == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyMemberIn;

                if (pushMsgDanceGroupeMemberIn != null)
                {
                    pushMsgDanceGroupeMemberIn(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_GetApplySettingRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_GetApplySettingRes;

                if (getApplySettingRes != null)
                {
                    getApplySettingRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_UpdateApplySettingRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_UpdateApplySettingRes;

                if (updateApplySettingRes != null)
                {
                    updateApplySettingRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_GetRecordListRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_GetRecordListRes;

                if (getRecordListRes != null)
                {
                    getRecordListRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_DrawLotsRes == msg.Type)
            {
                // DrawLotsRes is tested before SignRes, unlike the field order; because the types
                // differ, swapping the two branches changes nothing.
                var msg_down = msg as GameMsg_S2C_DanceGroup_DrawLotsRes;

                if (drawLotsRes != null)
                {
                    drawLotsRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_SignRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_SignRes;

                if (signRes != null)
                {
                    signRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_UpdateFacilityRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_UpdateFacilityRes;

                if (updateFacilityRes != null)
                {
                    updateFacilityRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_NotifyUpdateFacility == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_NotifyUpdateFacility;

                if (pushMsgDanceGroupUpdateFacility != null)
                {
                    pushMsgDanceGroupUpdateFacility(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_QuitRes == msg.Type)
            {
                // QuitRes reaches danceGroupQuitHandle.
                var msg_down = msg as GameMsg_S2C_DanceGroup_QuitRes;

                if (danceGroupQuitHandle != null)
                {
                    danceGroupQuitHandle(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_ThrowSoapRes == msg.Type)
            {
                // The soap branches use Action<T> fields, so several handlers attached with += all
                // receive the same cast message.
                var msg_down = msg as GameMsg_S2C_DanceGroup_ThrowSoapRes;

                if (throwSoapRes != null)
                {
                    throwSoapRes(msg_down);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_PickUpSoapRes == msg.Type)
            {
                var msg_down = msg as GameMsg_S2C_DanceGroup_PickUpSoapRes;

                if (pickUpSoapRes != null)
                {
                    pickUpSoapRes(msg_down);
                }
            }
            else if (GameMsgType.Msg_S2C_DanceGroup_NotifyApply == msg.Type)
            {
                // From here the cast result is passed straight into the call instead of through
                // msg_down; the behavior is the same, including a null argument when the runtime
                // class differs.
                if (notifyApply != null)
                {
                    notifyApply(msg as GameMsg_S2C_DanceGroup_NotifyApply);
                }
            }
            else if (GameMsgType.Msg_S2C_DanceGroup_NotifyCancelApply == msg.Type)
            {
                if (notifyCancelApply != null)
                {
                    notifyCancelApply(msg as GameMsg_S2C_DanceGroup_NotifyCancelApply);
                }
            }
            else if (GameMsgType.MSG_S2C_God_AddExpRes == msg.Type)
            {
                // No branch catches exceptions, so an exception thrown by any handler propagates
                // out of DispatchMsg to its caller, and any further handlers in the same multicast
                // delegate do not run.
                if (addGodExpRes != null)
                {
                    addGodExpRes(msg as GameMsg_S2C_God_AddExpRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SyncLevel == msg.Type)
            {
                if (syncGodExpAndLevel != null)
                {
                    syncGodExpAndLevel(msg as GameMsg_S2C_God_SyncLevel);
                }
            }
            else if (GameMsgType.MSG_S2C_God_UpgradeRes == msg.Type)
            {
                if (godUpgradeRes != null)
                {
                    godUpgradeRes(msg as GameMsg_S2C_God_UpgradeRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SyncID == msg.Type)
            {
                // SyncID reaches syncNewGodId, cast to GameMsg_S2C_God_SyncID.
                if (syncNewGodId != null)
                {
                    syncNewGodId(msg as GameMsg_S2C_God_SyncID);
                }
            }
            else if (GameMsgType.MSG_S2C_God_GetSacrificeInfoRes == msg.Type)
            {
                if (getSacrificeInfoRes != null)
                {
                    getSacrificeInfoRes(msg as GameMsg_S2C_God_GetSacrificeInfoRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SyncSacrificeInfo == msg.Type)
            {
                // SyncSacrificeInfo is a sync message but is delivered to a field named
                // syncSacrificeInfoRes.
                if (syncSacrificeInfoRes != null)
                {
                    syncSacrificeInfoRes(msg as GameMsg_S2C_God_SyncSacrificeInfo);
                }
            }
            else if (GameMsgType.MSG_S2C_GodSacrificeRankRes == msg.Type)
            {
                // The id without an underscore after God is cast to
                // GameMsg_S2C_God_GetSacrificeRankRes, which matches its factory in
                // RegMsgConstruct.
                if (getSacrificeRankRes != null)
                {
                    getSacrificeRankRes(msg as GameMsg_S2C_God_GetSacrificeRankRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_BuySacrificeCountRes == msg.Type)
            {
                if (buySacrificeCountRes != null)
                {
                    buySacrificeCountRes(msg as GameMsg_S2C_God_BuySacrificeCountRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_GetStageInfoRes == msg.Type)
            {
                if (getStageInfoRes != null)
                {
                    getStageInfoRes(msg as GameMsg_S2C_God_GetStageInfoRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SacrificeRes == msg.Type)
            {
                if (sacrificeRes != null)
                {
                    sacrificeRes(msg as GameMsg_S2C_God_SacrificeRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SendStageReward == msg.Type)
            {
                if (sendStageRewardRes != null)
                {
                    sendStageRewardRes(msg as GameMsg_S2C_God_SendStageReward);
                }
            }
            else if (GameMsgType.MSG_S2C_God_GetPrayInfoRes == msg.Type)
            {
                if (getPrayInfoRes != null)
                {
                    getPrayInfoRes(msg as GameMsg_S2C_God_GetPrayInfoRes);
                }
            }
            else if (GameMsgType.MSG_S2C_GodPrayRes == msg.Type)
            {
                // MSG_S2C_GodPrayRes is cast to GameMsg_S2C_God_PrayRes and delivered to
                // godPrayRes.
                if (godPrayRes != null)
                {
                    godPrayRes(msg as GameMsg_S2C_God_PrayRes);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SyncBlessRewardID == msg.Type)
            {
                // SyncBlessRewardID reaches godSyncBlessReward, and SyncBlessPoint in the next
                // branch reaches godSyncBlessPoint.
                if (godSyncBlessReward != null)
                {
                    godSyncBlessReward(msg as GameMsg_S2C_God_SyncBlessRewardID);
                }
            }
            else if (GameMsgType.MSG_S2C_God_SyncBlessPoint == msg.Type)
            {
                if (godSyncBlessPoint != null)
                {
                    godSyncBlessPoint(msg as GameMsg_S2C_God_SyncBlessPoint);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_VotingRes == msg.Type)
            {
                // The VotingRes id is cast to GameMsg_S2C_DanceGroup_VoteRes for
                // danceGroupGetVoteRes, matching its registered factory.
                if (danceGroupGetVoteRes != null)
                {
                    danceGroupGetVoteRes(msg as GameMsg_S2C_DanceGroup_VoteRes);
                }
            }
            else if (GameMsgType.MSG_S2C_DanceGroup_RequestVotesRes == msg.Type)
            {
                // RequestVotesRes is the last explicit branch; a type added to RegMsgConstruct
                // without a branch here ends up in the warning below.
                if (danceGroupRequestVotesRes != null)
                {
                    danceGroupRequestVotesRes(msg as GameMsg_S2C_DanceGroup_RequestVotesRes);
                }
            }
            else
            {
                // Logs a message whose type matched no branch, with both msg.Type and msg.MsgId so
                // the two can be compared; nothing else is done with the message.
                CTrace.Singleton.warn("DanceGroupMsgProcesser ingore msg, msg type = {0}, msg id = {1}", msg.Type, msg.MsgId);
            }
        }
        #endregion
    }
}
