namespace UnityGMClient
{
    // The callbacks that DanceGroupMsgProcesser holds, one for each reply or notice it dispatches.
    public delegate void DanceGroupDrawLotsRes(GameMsg_S2C_DanceGroup_DrawLotsRes msg);
    public delegate void DanceGroupQuitHandle(GameMsg_S2C_DanceGroup_QuitRes msg);
    public delegate void DanceGroupSignRes(GameMsg_S2C_DanceGroup_SignRes msg);
    public delegate void DanceGroupUpdateFacilityRes(GameMsg_S2C_DanceGroup_UpdateFacilityRes msg);
    public delegate void DanceGroup_AddTitleRes(GameMsg_S2C_DanceGroup_AddTitleRes msg);
    public delegate void DanceGroup_ApplyRes(GameMsg_S2C_DanceGroup_ApplyRes msg);
    public delegate void DanceGroup_AssignTitleRes(GameMsg_S2C_DanceGroup_AssignTitleRes msg);
    public delegate void DanceGroup_AutoApplyRes(GameMsg_S2C_DanceGroup_AutoApplyRes msg);
    public delegate void DanceGroup_BatchReplyApplyRes(GameMsg_S2C_DanceGroup_BatchReplyApplyRes msg);
    public delegate void DanceGroup_CancelApplyRes(GameMsg_S2C_DanceGroup_CancelApplyRes msg);
    public delegate void DanceGroup_ChangeLeaderRes(GameMsg_S2C_DanceGroup_ChangeLeaderRes msg);
    public delegate void DanceGroup_CreateResRes(GameMsg_S2C_DanceGroup_CreateRes msg);
    public delegate void DanceGroup_DismissRes(GameMsg_S2C_DanceGroup_DismissRes msg);
    public delegate void DanceGroup_GetApplyListRes(GameMsg_S2C_DanceGroup_GetApplyListRes msg);
    public delegate void DanceGroup_GetApplySettingRes(GameMsg_S2C_DanceGroup_GetApplySettingRes msg);
    public delegate void DanceGroup_GetListRes(GameMsg_S2C_DanceGroup_GetListRes msg);
    public delegate void DanceGroup_GetRecordListRes(GameMsg_S2C_DanceGroup_GetRecordListRes msg);
    public delegate void DanceGroup_GetSelfApplyListRes(GameMsg_S2C_DanceGroup_GetSelfApplyListRes msg);
    public delegate void DanceGroup_KickMemberRes(GameMsg_S2C_DanceGroup_KickMemberRes msg);
    public delegate void DanceGroup_RemoveTitleRes(GameMsg_S2C_DanceGroup_RemoveTitleRes msg);
    public delegate void DanceGroup_RenameRes(GameMsg_S2C_DanceGroup_RenameRes msg);
    public delegate void DanceGroup_ReplyApplyRes(GameMsg_S2C_DanceGroup_ReplyApplyRes msg);
    public delegate void DanceGroup_SearchGroupRes(GameMsg_S2C_DanceGroup_SearchGroupRes msg);
    public delegate void DanceGroup_SendMailRes(GameMsg_S2C_DanceGroup_SendMailRes msg);
    public delegate void DanceGroup_UpdateAnnouncementRes(GameMsg_S2C_DanceGroup_UpdateAnnouncementRes msg);
    public delegate void DanceGroup_UpdateApplySettingRes(GameMsg_S2C_DanceGroup_UpdateApplySettingRes msg);
    public delegate void DanceGroup_UpdateTitleRes(GameMsg_S2C_DanceGroup_UpdateTitleRes msg);
    public delegate void PushDanceGroup_SyncInfo(GameMsg_S2C_DanceGroup_SyncInfo msg);
    public delegate void PushMsgDanceGroupAssignTitle(GameMsg_S2C_DanceGroup_NotifyAssignTitle msg);
    public delegate void PushMsgDanceGroupChangeLeader(GameMsg_S2C_DanceGroup_NotifyChangeLeader msg);
    public delegate void PushMsgDanceGroupDismiss(GameMsg_S2C_DanceGroup_NotifyDismiss msg);
    public delegate void PushMsgDanceGroupRemoveTitle(GameMsg_S2C_DanceGroup_NotifyRemoveTitle msg);
    public delegate void PushMsgDanceGroupRename(GameMsg_S2C_DanceGroup_NotifyRename msg);
    public delegate void PushMsgDanceGroupResetContribute(GameMsg_S2C_DanceGroup_NotifyResetContribute msg);
    public delegate void PushMsgDanceGroupUpdateAnnouncement(GameMsg_S2C_DanceGroup_NotifyUpdateAnnouncement msg);
    public delegate void PushMsgDanceGroupUpdateFacility(GameMsg_S2C_DanceGroup_NotifyUpdateFacility msg);
    public delegate void PushMsgDanceGroupUpdateTitle(GameMsg_S2C_DanceGroup_NotifyUpdateTitle msg);
    public delegate void PushMsgDanceGroup_SyncFacility(GameMsg_S2C_DanceGroup_SyncFacility msg);
    public delegate void PushMsgDanceGroupeApplyApplyInvalid(GameMsg_S2C_DanceGroup_NotifyApplyInvalid msg);
    public delegate void PushMsgDanceGroupeMemberIn(GameMsg_S2C_DanceGroup_NotifyMemberIn msg);
    public delegate void PushMsgDanceGroupeUpdateMemberInfo(GameMsg_S2C_DanceGroup_UpdateMemberInfo msg);
    public delegate void PushMsgDanceGroupemberOut(GameMsg_S2C_DanceGroup_NotifyMemberOut msg);
}
