/*
 * Declares the client's shared enumerations: result codes for room operations, state machines,
 * categories and upper bounds for the game's subsystems, with no behaviour of their own. Many are
 * byte-backed and pin an explicit value to each member, so other code compares and converts by
 * these numbers, not by the names. Members such as Max, All or NUMBER come after the real values
 * and serve as an upper bound. In C#, casting an integer that matches no member to any of these
 * enums does not throw, so callers must range-check a received number themselves.
 */
namespace UnityGMClient
{
	/// <summary>
	/// Each result is fixed at its explicit number. Success is 0, which is also
	/// default(EChangeRoomInfoRes), so an unset field of this type reads as success.
	/// </summary>
	public enum EChangeRoomInfoRes : byte
	{
		EChangeRoomInfoRes_Success = 0,
		EChangeRoomInfoRes_NotInRoom = 1,
		EChangeRoomInfoRes_NoPrivilege = 2,
		EChangeRoomInfoRes_EmptyName = 3,
		EChangeRoomInfoRes_NameTooLong = 4,
		EChangeRoomInfoRes_PasswordTooLong = 5,
		EChangeRoomInfoRes_InDancing = 6,
		EChangeRoomInfoRes_NotSupport = 7
	}
	/// <summary>
	/// No values are written out, so members number from 0 by position: Success 0 through InDancing
	/// 5. Inserting a member in the middle would shift every later code by one.
	/// </summary>
	public enum EChangeRoomPosStateRes : byte
	{
		EChangeRoomPosStateRes_Success,
		EChangeRoomPosStateRes_NotInRoom,
		EChangeRoomPosStateRes_NoPrivilege,
		EChangeRoomPosStateRes_HasPlayer,
		EChangeRoomPosStateRes_NotChanged,
		EChangeRoomPosStateRes_InDancing
	}
	/// <summary>
	/// NotChanged is 6 here but 4 in EChangeRoomRoleTypeRes. The same name carries different
	/// numbers across these result enums, so a code from one can't be compared with another.
	/// </summary>
	public enum EChangeRoomRoleStateRes : byte
	{
		EChangeRoomRoleStateRes_Success = 0,
		EChangeRoomRoleStateRes_NotInRoom = 1,
		EChangeRoomRoleStateRes_IsHost = 2,
		EChangeRoomRoleStateRes_InDancing = 3,
		EChangeRoomRoleStateRes_WrongState = 4,
		EChangeRoomRoleStateRes_NoPrivilege = 5,
		EChangeRoomRoleStateRes_NotChanged = 6
	}
	public enum EChangeRoomRoleTypeRes : byte
	{
		EChangeRoomRoleTypeRes_Success = 0,
		EChangeRoomRoleTypeRes_NotInRoom = 1,
		EChangeRoomRoleTypeRes_IsHost = 2,
		EChangeRoomRoleTypeRes_InDancing = 3,
		EChangeRoomRoleTypeRes_NotChanged = 4,
		EChangeRoomRoleTypeRes_IsReady = 5,
		EChangeRoomRoleTypeRes_NoPos = 6
	}
	/// <summary>
	/// Fifteen codes run from 0 to 14 with no gaps, well inside the byte range.
	/// </summary>
	public enum ECreateRoomRes : byte
	{
		ECreateRoomRes_Success = 0,
		ECreateRoomRes_NotInLobby = 1,
		ECreateRoomRes_InRoom = 2,
		ECreateRoomRes_EmptyRoomName = 3,
		ECreateRoomRes_NameTooLong = 4,
		ECreateRoomRes_PasswordTooLong = 5,
		ECreateRoomRes_WrongScene = 6,
		ECreateRoomRes_WrongBossID = 7,
		ECreateRoomRes_NoSupport = 8,
		ECreateRoomRes_IsSingle = 9,
		ECreateRoomRes_IsMarried = 10,
		ECreateRoomRes_NotEquipedRing = 11,
		ECreateRoomRes_CoupleNotOnline = 12,
		ECreateRoomRes_LowCoupleLevel = 13,
		ECreateRoomRes_LockedBossID = 14
	}
	/// <summary>
	/// This enum has no base type, so it is int-backed. Max equals 2, the number of real apply
	/// types declared before it.
	/// </summary>
	public enum EDanceGroupApplyType
	{
		EDanceGroupApplyType_Auto,
		EDanceGroupApplyType_Reply,
		EDanceGroupApplyType_Max
	}
	/// <summary>
	/// ENone takes 0, so Leader starts at 1 and Custom is 4. default(EDanceGroupDefaultTitleID) is
	/// ENone.
	/// </summary>
	public enum EDanceGroupDefaultTitleID
	{
		ENone,
		EDanceGroupDefaultTitleID_Leader,
		EDanceGroupDefaultTitleID_ViceLeader,
		EDanceGroupDefaultTitleID_Member,
		EDanceGroupDefaultTitleID_Custom
	}
	/// <summary>
	/// MainBase 0, Tree 1 and HotSpring 2, with Max at 3 as the facility count.
	/// </summary>
	public enum EDanceGroupFacilityType
	{
		EDanceGroupFacilityType_MainBase,
		EDanceGroupFacilityType_Tree,
		EDanceGroupFacilityType_HotSpring,
		EDanceGroupFacilityType_Max
	}
	/// <summary>
	/// Members are numbered by position, from None 0 through PickUpSoap 6.
	/// </summary>
	public enum EDanceGroupOperationType : byte
	{
		EDanceGroupOperationType_None,
		EDanceGroupOperationType_Sign,
		EDanceGroupOperationType_MainBase,
		EDanceGroupOperationType_Tree,
		EDanceGroupOperationType_Spring,
		EDanceGroupOperationType_ThrowSoap,
		EDanceGroupOperationType_PickUpSoap
	}
	/// <summary>
	/// The seven rights are numbered 0 to 6 by position, with Max at 7, so Max can bound a loop or
	/// size a table over every right.
	/// </summary>
	public enum EDanceGroupRight
	{
		EDanceGroupRight_ModifyTitle,
		EDanceGroupRight_AssignTitle,
		EDanceGroupRight_SendMail,
		EDanceGroupRight_KickMember,
		EDanceGroupRight_ReplyApply,
		EDanceGroupRight_Rename,
		EDanceGroupRight_UpdateAnnouncement,
		EDanceGroupRight_Max
	}
	/// <summary>
	/// All is 5, one past End at 4.
	/// </summary>
	public enum EDancePartyDanceTeamState
	{
		EDancePartyDanceTeamState_None,
		EDancePartyDanceTeamState_NoSelect,
		EDancePartyDanceTeamState_Selected,
		EDancePartyDanceTeamState_Dance,
		EDancePartyDanceTeamState_End,
		EDancePartyDanceTeamState_All
	}
	public enum EDancePartyTeamState
	{
		EDancePartyTeamState_None,
		EDancePartyTeamState_Ready,
		EDancePartyTeamState_Enter,
		EDancePartyTeamState_All
	}
	public enum EDancePartyType
	{
		EDancePartyType_Friend,
		EDancePartyType_Idle,
		EDancePartyType_All
	}
	public enum EDancingRewardType : byte
	{
		EDancingRewardType_Stars,
		EDancingRewardType_StarSign,
		EDancingRewardType_Sprite
	}
	/// <summary>
	/// Success is 0 and InDancing 6 is the highest code.
	/// </summary>
	public enum EEnterRoomRes : byte
	{
		EEnterRoomRes_Success = 0,
		EEnterRoomRes_NoRoom = 1,
		EEnterRoomRes_InRoom = 2,
		EEnterRoomRes_RequirePassword = 3,
		EEnterRoomRes_IncorrectPassword = 4,
		EEnterRoomRes_Full = 5,
		EEnterRoomRes_InDancing = 6
	}
	/// <summary>
	/// Seventeen codes, 0 to 16, are explicit and gap-free.
	/// </summary>
	public enum EExecuteActionRes : byte
	{
		EExecuteActionRes_Success = 0,
		EExecuteActionRes_NotInRoom = 1,
		EExecuteActionRes_WrongAction = 2,
		EExecuteActionRes_NotEnoughItem = 3,
		EExecuteActionRes_TargetNotExist = 4,
		EExecuteActionRes_DuplicateInvite = 5,
		EExecuteActionRes_TargetInAction = 6,
		EExecuteActionRes_InDancing = 7,
		EExecuteActionRes_InSpriteCatching = 8,
		EExecuteActionRes_InGodBlessing = 9,
		EExecuteActionRes_BabyNotCarry = 10,
		EExecuteActionRes_InAction = 11,
		EExecuteActionRes_NotSupport = 12,
		EExecuteActionRes_NotInHotSpring = 13,
		EExecuteActionRes_TargetNotInHotSpring = 14,
		EExecuteActionRes_InHotSpring = 15,
		EExecuteActionRes_TargetInHotSpring = 16
	}
	public enum EFamily_Relation
	{
		EFamily_Relation_Couple,
		EFamily_Relation_Member
	}
	public enum EFishDailyAction
	{
		EFishDailyAction_None,
		EFishDailyAction_Collect,
		EFishDailyAction_Feed,
		EFishDailyAction_Dead,
		EFishDailyAction_Max
	}
	public enum EGetInviteeListRes : byte
	{
		EGetInviteeListRes_Success = 0,
		EGetInviteeListRes_NotInRoom = 1,
		EGetInviteeListRes_NoPrivilege = 2,
		EGetInviteeListRes_TooFrequent = 3
	}
	/// <summary>
	/// The values climb 0, 1, 2 in declared order, so a numeric test such as state &gt;= Finished
	/// also matches Rewarded.
	/// </summary>
	public enum EHandlbookState : byte
	{
		EHandbookState_Init = 0,
		EHandbookState_Finished = 1,
		EHandbookState_Rewarded = 2
	}
	public enum EHomeItemType
	{
		EHomeItemType_All,
		EHomeItemType_Seed,
		EHomeItemType_Furn,
		EHomeItemType_Feri,
		EHomeItemType_Crop,
		EHomeItemType_FurnSuit,
		EHomeItemType_Material,
		EHomeItemType_Timber,
		/// <summary>
		/// UnKnown is declared equal to EHomeItemType_All, so both names share 0 and can't be told
		/// apart by value. ToString on 0 may return either name.
		/// </summary>
		UnKnown = EHomeItemType_All
	}
	public enum EHomePetState
	{
		EHomePetState_None,
		EHomePetState_Show
	}
	public enum EHomePlayerType
	{
		EHomePlayerType_Idle,
		EHomePlayerType_Friend,
		EHomePlayerType_Home,
		EHomePlayerType_All
	}
	public enum EHomeShowState
	{
		EHomeShowState_Idl,
		EHomeShowState_Move,
		EHomeShowState_Action
	}
	public enum EHomeShowType
	{
		EHomeShowType_Sprite,
		EHomeShowType_Pet
	}
	/// <summary>
	/// All is 0 and the default. None comes last at 3.
	/// </summary>
	public enum EHomeVisit
	{
		EHomeVisit_All,
		EHomeVisit_Acquaint,
		EHomeVisit_Friends,
		EHomeVisit_None
	}
	/// <summary>
	/// Stages are numbered by position, from Reset 0 to Champion 8, with Max at 9. Sixteen is 4,
	/// Eight 5, Four 6 and Two 7, so ordinal comparisons follow the declared order.
	/// </summary>
	public enum EIdolBattleStage
	{
		EIdolBattleStage_Reset,
		EIdolBattleStage_Settlement,
		EIdolBattleStage_Apply,
		EIdolBattleStage_WeedOut,
		EIdolBattleStage_Sixteen,
		EIdolBattleStage_Eight,
		EIdolBattleStage_Four,
		EIdolBattleStage_Two,
		EIdolBattleStage_Champion,
		EIdolBattleStage_Max
	}
	public enum EIdolGroupSearchType : byte
	{
		EIdolGroupSearchType_All,
		EIdolGroupSearchType_Idle,
		EIdolGroupSearchType_Full,
		EIdolGroupSearchType_Max
	}
	/// <summary>
	/// The numbers don't follow declared meaning as a sequence: Finished is 1 while InProcess is 2
	/// and Waiting 3. A greater-than test on these values therefore doesn't order them by progress.
	/// EIdolMax sits at 4.
	/// </summary>
	public enum EIdolNoticeState : byte
	{
		EIdolNoticeState_Init = 0,
		EIdolNoticeState_Finished = 1,
		EIdolNoticeState_InProcess = 2,
		EIdolNoticeState_Waiting = 3,
		EIdolMax = 4
	}
	public enum EInteractionType : byte
	{
		EInteractionType_Up,
		EInteractionType_Sitting,
		EInteractionType_UpOnce,
		EInteractionType_SittingOnce
	}
	public enum EInvitePlayerRes : byte
	{
		EInvitePlayerRes_Success = 0,
		EInvitePlayerRes_NotInRoom = 1,
		EInvitePlayerRes_NoPrivilege = 2,
		EInvitePlayerRes_WrongInviteType = 3,
		EInvitePlayerRes_TooManyInvitee = 4,
		EInvitePlayerRes_InDancing = 5,
		EInvitePlayerRes_NotSupport = 6
	}
	public enum EInviteeResponseRes : byte
	{
		EInviteeResponseRes_Success = 0,
		EInviteeResponseRes_InRoom = 1,
		EInviteeResponseRes_NoRoom = 2,
		EInviteeResponseRes_NotInvited = 3,
		EInviteeResponseRes_Full = 4,
		EInviteeResponseRes_InDancing = 5
	}
	public enum EKickPlayerRes : byte
	{
		EKickPlayerRes_Success = 0,
		EKickPlayerRes_NotInRoom = 1,
		EKickPlayerRes_NoPrivilege = 2,
		EKickPlayerRes_IsSelf = 3,
		EKickPlayerRes_NoPlayer = 4,
		EKickPlayerRes_InDancing = 5,
		EKickPlayerRes_NotSupport = 6,
		EKickPlayerRes_VIPProtection = 7
	}
	public enum EM_ENTITYL_ATTR
	{
		/// <summary>
		/// INVALID is pinned to -1, so ROLEID starts at 0 and later members count up by one: NAME
		/// 1, LEVEL 4, GOLD 8, WEALTH 18.
		/// </summary>
		EM_ENTITYL_ATTR_INVALID = -1,
		EM_ENTITYL_ATTR_ROLEID,
		EM_ENTITYL_ATTR_NAME,
		EM_ENTITYL_ATTR_HEADIMAGE,
		EM_ENTITYL_ATTR_GENDER,
		EM_ENTITYL_ATTR_LEVEL,
		EM_ENTITYL_ATTR_VIP_LEVEL,
		EM_ENTITYL_ATTR_EXP,
		EM_ENTITYL_ATTR_VIP_EXP,
		EM_ENTITYL_ATTR_GOLD,
		EM_ENTITYL_ATTR_PT,
		EM_ENTITYL_ATTR_GEM,
		EM_ENTITYL_ATTR_TOTALGEM,
		EM_ENTITYL_ATTR_ACTIONPOINT,
		EM_ENTITYL_ATTR_APTREMAINTIME,
		EM_ENTITYL_ATTR_LOCATION,
		EM_ENTITYL_ATTR_AGE,
		EM_ENTITYL_ATTR_CONSTELLATION,
		EM_ENTITYL_ATTR_POPULARITY,
		EM_ENTITYL_ATTR_WEALTH,
		/// <summary>
		/// COURTYARD jumps to 22, leaving 19, 20 and 21 without a name. PERMISSION follows at 23,
		/// ROLENAMECOLOR at 24 and ACTIVITYPOINT at 25.
		/// </summary>
		EM_ENTITYL_ATTR_COURTYARD = 22,
		EM_ENTITYL_ATTR_PERMISSION,
		EM_ENTITYL_ATTR_ROLENAMECOLOR,
		EM_ENTITYL_ATTR_ACTIVITYPOINT,
		/// <summary>
		/// NUMBER evaluates to 26, one past ACTIVITYPOINT. That is not the 23 attributes actually
		/// named, so a table indexed by attribute and sized by NUMBER has unnamed slots at 19 to
		/// 21.
		/// </summary>
		EM_ENTITYL_ATTR_NUMBER
	}
	/// <summary>
	/// None is 0 and All is 1, then the three time tags take 2 to 4, with Max at 5.
	/// </summary>
	public enum EMasterApplyTimeTag : byte
	{
		EMasterApplyTimeTag_None,
		EMasterApplyTimeTag_All,
		EMasterApplyTimeTag_Morning,
		EMasterApplyTimeTag_Afternoon,
		EMasterApplyTimeTag_Night,
		EMasterApplyTimeTag_Max
	}
	public enum EMasterChangeInfoType : byte
	{
		EMasterChangeInfoType_None,
		EMasterChangeInfoType_Name,
		EMasterChangeInfoType_Declaration,
		EMasterChangeInfoType_Max
	}
	public enum EMasterInviteType : byte
	{
		EMasterInviteType_None,
		EMasterInviteType_Friend,
		EMasterInviteType_Other,
		EMasterInviteType_Max
	}
	public enum EMasterMemberDuty : byte
	{
		EMasterMemberDuty_None,
		EMasterMemberDuty_Leader,
		EMasterMemberDuty_Member,
		EMasterMemberDuty_Max
	}
	public enum EMasterSearchType : byte
	{
		EMasterSearchType_None,
		EMasterSearchType_ID,
		EMasterSearchType_Name,
		EMasterSearchType_Max
	}
	public enum EMeetRes
	{
		EMeetRes_None,
		EMeetRes_BeCouple,
		EMeetRes_BeFriend
	}
	public enum EMeetState
	{
		EMeetState_Init,
		EMeetState_InCD,
		EMeetState_Meeting,
		EMeetState_Executing,
		EMeetState_Selecting
	}
	/// <summary>
	/// Explicit values run 0 to 6, with Max pinned to 7 as the state count.
	/// </summary>
	public enum EPVPState : byte
	{
		EPVPState_Init = 0,
		EPVPState_Invite = 1,
		EPVPState_Matching = 2,
		EPVPState_SelectMusic = 3,
		EPVPState_ToStart = 4,
		EPVPState_Gameing = 5,
		EPVPState_Reward = 6,
		EPVPState_Max = 7
	}
	/// <summary>
	/// None 0, Single 1 and Double 2, with Max at 3.
	/// </summary>
	public enum EPVPType : byte
	{
		EPVPType_None = 0,
		EPVPType_Single = 1,
		EPVPType_Double = 2,
		EPVPType_Max = 3
	}
	public enum EPartyAccessType : byte
	{
		EPartyAccessType_None,
		EPartyAccessType_Friend,
		EPartyAccessType_Group,
		EPartyAccessType_Max
	}
	/// <summary>
	/// Invalid takes 0, so the first real action, MakingFriend, is 1 and Max is 9.
	/// </summary>
	public enum EQuestAction
	{
		EQuestAction_Invalid,
		EQuestAction_MakingFriend,
		EQuestAction_ChangeHeadImage,
		EQuestAction_DanceVote,
		EQuestAction_UseLBS,
		EQuestAction_Share,
		EQuestAction_EnterSpring,
		EQuestAction_WorldChat,
		EQuestAction_StarLevel,
		EQuestAction_Max
	}
	/// <summary>
	/// Invalid is -1, so Dance sits at 0. Every other member has its number written out, ending at
	/// Master_SendGiftToMate 107.
	/// </summary>
	public enum EQuest_Complete_Type
	{
		EQuest_Complete_Invalid = -1,
		EQuest_Complete_Dance = 0,
		EQuest_Complete_LevelUp = 1,
		EQuest_Complete_SingleAction = 2,
		EQuest_Complete_InteractiveAction = 3,
		EQuest_Complete_AddFriend = 4,
		EQuest_Complete_MakingFriend = 5,
		EQuest_Complete_Online = 6,
		EQuest_Complete_Wish = 7,
		EQuest_Complete_Lovers = 8,
		EQuest_Complete_Couple = 9,
		EQuest_Complete_InDanceGroup = 10,
		EQuest_Complete_Contribute = 11,
		EQuest_Complete_BuildTime = 12,
		EQuest_Complete_StarSign = 13,
		EQuest_Complete_MallShoping = 14,
		EQuest_Complete_UseItem = 15,
		EQuest_Complete_GetItem = 16,
		EQuest_Complete_UseItemType = 17,
		EQuest_Complete_ChangeHeadImage = 18,
		EQuest_Complete_CatchSprite = 19,
		EQuest_Complete_SpriteLevelUp = 20,
		EQuest_Complete_SpriteFeeding = 21,
		EQuest_Complete_SpriteCarrySkill = 22,
		EQuest_Complete_DanceVote = 23,
		EQuest_Complete_InjectStar = 24,
		EQuest_Complete_DanceParty = 25,
		EQuest_Complete_DrawLots = 26,
		EQuest_Complete_HotSpring = 27,
		EQuest_Complete_BuyPower = 28,
		EQuest_Complete_VotePicture = 29,
		EQuest_Complete_DiscussPicture = 30,
		EQuest_Complete_UseLBS = 31,
		EQuest_Complete_Synthetise = 32,
		EQuest_Complete_CheckIn = 33,
		EQuest_Complete_Perform = 34,
		EQuest_Complete_DanceWithFriend = 35,
		EQuest_Complete_FinishBranchQuest = 36,
		EQuest_Complete_Equip = 37,
		EQuest_Complete_GetItemType = 38,
		EQuest_Complete_CoupleDance = 39,
		EQuest_Complete_GuideStarBoss = 40,
		EQuest_Complete_Share = 41,
		EQuest_Complete_Ambassador = 42,
		EQuest_Complete_IdolNotice = 43,
		EQuest_Complete_DanceGroupPray = 44,
		EQuest_Complete_LoverCheckin = 45,
		EQuest_Complete_BabyGame = 46,
		EQuest_Complete_SevenLogin = 47,
		EQuest_Complete_HomeLevel = 48,
		EQuest_Complete_SelfPlant_Grow = 49,
		EQuest_Complete_SelfPlant_fertilize = 50,
		EQuest_Complete_SelfPlant_Harvest = 51,
		EQuest_Complete_OtherPlant_fertilize = 52,
		EQuest_Complete_OtherPlant_Harvest = 53,
		EQuest_Complete_HomeVisit = 54,
		EQuest_Complete_PVP = 55,
		EQuest_Complete_HomeSellItems = 56,
		EQuest_Complete_HomeBuyFurniture = 57,
		EQuest_Complete_HomeDecorate = 58,
		EQuest_Complete_HomeSpriteShow = 59,
		EQuest_Complete_GemConsume = 60,
		EQuest_Complete_HomeShoping = 61,
		EQuest_Complete_HomeSelfOrder = 62,
		EQuest_Complete_HomeOtherOrder = 63,
		EQuest_Complete_HomeBuyPet = 64,
		EQuest_Complete_SynthetiseFurn = 65,
		EQuest_Complete_TreasureStar = 66,
		EQuest_Complete_WorldChat = 67,
		EQuest_Complete_SpriteWish = 68,
		EQuest_Complete_BuyGift = 69,
		EQuest_Complete_Fish = 70,
		EQuest_Complete_MonthCard = 71,
		EQuest_Complete_Charge = 72,
		EQuest_Complete_Furniture = 73,
		EQuest_Complete_Magnificence = 74,
		EQuest_Complete_GetEquipType = 75,
		EQuest_Complete_GetSprite = 76,
		EQuest_Complete_SpriteHatch = 77,
		EQuest_Complete_GetBaby = 78,
		EQuest_Complete_AcumCharge = 79,
		EQuest_Complete_VIPLevel = 80,
		EQuest_Complete_StarLevel = 81,
		EQuest_Complete_ConditionBuy = 82,
		EQuest_Complete_ConditionOpen = 83,
		EQuest_Complete_SpriteGather = 84,
		EQuest_Complete_SpriteWar = 85,
		EQuest_Complete_DanceParty_NewStar = 86,
		EQuest_Complete_DanceParty_Partner = 87,
		EQuest_Complete_DanceParty_Dancers = 88,
		EQuest_Complete_ChargeValue = 89,
		EQuest_Complete_EnterMaster = 90,
		EQuest_Complete_MasterCheckIn = 91,
		EQuest_Complete_ReceiveSendExp = 92,
		EQuest_Complete_SendGiftToMate = 93,
		EQuest_Complete_VisitMateHome = 94,
		EQuest_Complete_JoinDPWithMate = 95,
		EQuest_Complete_ActionInteractWithMate = 96,
		EQuest_Complete_PlayerJoin = 97,
		EQuest_Complete_MasterPromotion = 98,
		EQuest_Complete_Master_SendExpToMate = 99,
		EQuest_Complete_PromoteMasterLevel = 100,
		EQuest_Complete_FinishQuestWithMate = 101,
		EQuest_Complete_Master_PerformInvite = 102,
		EQuest_Complete_Master_CommonAuDance = 103,
		EQuest_Complete_Master_PVPDance = 104,
		EQuest_Complete_Master_StarSignDance = 105,
		EQuest_Complete_Master_SpriteFight = 106,
		EQuest_Complete_Master_SendGiftToMate = 107,
		/// <summary>
		/// Max has no explicit value, so it becomes 108, one past the last written number.
		/// </summary>
		EQuest_Complete_Max
	}
	public enum EQuickEnterRoomRes : byte
	{
		EQuickEnterRoomRes_Success = 0,
		EQuickEnterRoomRes_InRoom = 1,
		EQuickEnterRoomRes_NotSupport = 2,
		EQuickEnterRoomRes_NoEmptyRoom = 3
	}
	public enum EQuitRoomRes : byte
	{
		EQuitRoomRes_Success = 0,
		EQuitRoomRes_NotInRoom = 1,
		EQuitRoomRes_InDancing = 2
	}
	public enum ERankDetailType
	{
		ERankDetailType_CurrentWeek,
		ERankDetailType_Global,
		ERankDetailType_Max
	}
	/// <summary>
	/// None holds 0, so the first rank category, Gem, is 1 and DancePartySingleMusic is 11, with
	/// Max at 12.
	/// </summary>
	public enum ERankType : byte
	{
		None,
		ERankDataType_Gem,
		ERankDataType_Exp,
		ERankDataType_Popularity,
		ERankDataType_Wealth,
		ERankDataType_BigHorn,
		ERankDataType_VIP,
		ERankDataType_Lover,
		ERankDataType_Home,
		ERankDataType_Master,
		ERankDataType_DancePartySingleRole,
		ERankDataType_DancePartySingleMusic,
		ERankDataType_Max
	}
	public enum ERequestToStartRes : byte
	{
		ERequestToStartRes_Success = 0,
		ERequestToStartRes_NotInRoom = 1,
		ERequestToStartRes_NoPrivilege = 2,
		ERequestToStartRes_InDancing = 3,
		ERequestToStartRes_NotAllReady = 4,
		ERequestToStartRes_NotEnoughDancer = 5,
		ERequestToStartRes_TeamPlayerNumNotEqual = 6,
		/// <summary>
		/// eStartRes_Success is an alias with the same value 0 as ERequestToStartRes_Success, so
		/// either name matches a successful start. ToString on 0 may give either name.
		/// </summary>
		eStartRes_Success = ERequestToStartRes_Success
	}
	public enum ERoomInviteType : byte
	{
		ERoomInviteType_Lobby,
		ERoomInviteType_Friend,
		ERoomInviteType_Global,
		ERoomInviteType_Max
	}
	/// <summary>
	/// Walk through SpriteFlight are pinned 0 to 6. Max follows implicitly at 7.
	/// </summary>
	public enum ERoomMoveType : byte
	{
		ERoomMoveType_Walk = 0,
		ERoomMoveType_DriveCar = 1,
		ERoomMoveType_Fly = 2,
		ERoomMoveType_Sprite = 3,
		ERoomMoveType_Flight = 4,
		ERoomMoveType_DriveFlight = 5,
		ERoomMoveType_SpriteFlight = 6,
		ERoomMoveType_Max
	}
	public enum ERoomQuitTo : byte
	{
		ERoomQuitTo_Lobby = 0,
		ERoomQuitTo_World = 1
	}
	public enum ERoomQuitType : byte
	{
		ERoomQuitType_Active = 0,
		ERoomQuitType_SwitchRoom = 1,
		ERoomQuitType_Logout = 2,
		ERoomQuitType_HostKick = 3,
		ERoomQuitType_RoomDestroy = 4,
		ERoomQuitType_DancingKick = 5,
		ERoomQuitType_WeddingCancelled = 6,
		ERoomQuitType_QuitDanceGroup = 7,
		ERoomQuitType_DanceGroupDismiss = 8,
		ERoomQuitType_NoticeRefresh = 9,
		ERoomQuitType_PartyExpired = 10
	}
	/// <summary>
	/// Max is pinned to 5, one past Playing at 4.
	/// </summary>
	public enum ERoomRoleState : byte
	{
		ERoomRoleState_None = 0,
		ERoomRoleState_Wait = 1,
		ERoomRoleState_Ready = 2,
		ERoomRoleState_Busy = 3,
		ERoomRoleState_Playing = 4,
		ERoomRoleState_Max = 5
	}
	public enum ERoomTeamColor : byte
	{
		ERoomTeamColor_None,
		ERoomTeamColor_Red,
		ERoomTeamColor_Blue
	}
	public enum ERoomTeamType : byte
	{
		ERoomTeamType_None,
		ERoomTeamType_Couple
	}
	/// <summary>
	/// Members from None to DanceBall are numbered 0 to 9 by position.
	/// </summary>
	public enum ERoomType : byte
	{
		ERoomType_None,
		ERoomType_Common,
		ERoomType_SignStar,
		ERoomType_Sprite,
		ERoomType_Perform,
		ERoomType_Wedding,
		ERoomType_IdolWeedOut,
		ERoomType_HomeCourtyard,
		ERoomType_HomeRoom,
		ERoomType_DanceBall,
		/// <summary>
		/// DanceGroup restarts the numbering at 50, leaving 10 to 49 unused. Later members count on
		/// from it: IdolChampion 51, Meet 54, PVP 60, SpriteBattle 61.
		/// </summary>
		ERoomType_DanceGroup = 50,
		ERoomType_IdolChampion,
		ERoomType_IdolNotice,
		ERoomType_GodSacrifice,
		ERoomType_Meet,
		ERoomType_Japan,
		ERoomType_Hawaii,
		ERoomType_Birthday,
		ERoomType_WeddingDay,
		ERoomType_IdolRoad,
		ERoomType_PVP,
		ERoomType_SpriteBattle,
		/// <summary>
		/// Max comes to 62, counting on from DanceGroup at 50.
		/// </summary>
		ERoomType_Max,
		/// <summary>
		/// ShowcaseRoom follows Max and so takes 63. A test such as type &lt; ERoomType_Max leaves
		/// it out of range.
		/// </summary>
		ERoomType_ShowcaseRoom
	}
	/// <summary>
	/// SlotMachine 0 through Destiny 3, with Max at 4.
	/// </summary>
	public enum ESpriteCatchMode : byte
	{
		ESpriteCatchMode_SlotMachine,
		ESpriteCatchMode_SportsMeeting,
		ESpriteCatchMode_Test,
		ESpriteCatchMode_Destiny,
		ESpriteCatchMode_Max
	}
	public enum ESpriteExchangeType
	{
		SpriteExchangeType_None,
		SpriteExchangeType_Total,
		SpriteExchangeType_Week
	}
	public enum ESpriteGatherState
	{
		ESpriteGatherState_None,
		ESpriteGatherState_Gathing,
		ESpriteGatherState_Destroy
	}
	public enum ESpriteHatchEgg
	{
		ESpriteHatchEgg_InOne,
		ESpriteHatchEgg_Sprite,
		ESpriteHatchEgg_ChangeAndDisappear,
		ESpriteHatchEgg_Incarnation,
		ESpriteHatchEgg_None
	}
	/// <summary>
	/// Once is 0 and Ten is 1. These numbers are declaration positions, not counts of hatches.
	/// </summary>
	public enum ESpriteHatchType : byte
	{
		ESpriteHatchType_Once,
		ESpriteHatchType_Ten
	}
	public enum ESpriteRefreshPointState : byte
	{
		ESpriteRefreshPointState_Fighting,
		ESpriteRefreshPointState_Finish,
		ESpriteRefreshPointState_Destroy
	}
	public enum ESpriteShopType
	{
		ESpriteShopType_Contstant,
		ESpriteShopType_Activity
	}
	public enum EWorldTourExchangeType
	{
		EWorldTourExchangeType_None,
		EWorldTourExchangeType_Sakura,
		EWorldTourExchangeType_Rainbow,
		EWorldTourExchangeType_Max
	}
	/// <summary>
	/// None 0, NormalEnter 1, AutoEnter 2, Quit 3, with Max at 4.
	/// </summary>
	public enum EWorldTourTaikoType : byte
	{
		EWorldTourTaikoType_None,
		EWorldTourTaikoType_NormalEnter,
		EWorldTourTaikoType_AutoEnter,
		EWorldTourTaikoType_Quit,
		EWorldTourTaikoType_Max
	}
	public enum MasterMemberRoomState
	{
		MasterMemberRoomState_Free,
		MasterMemberRoomState_Waiting,
		MasterMemberRoomState_Watching,
		MasterMemberRoomState_Dancing
	}
	public enum MonthQuestRewardType
	{
		/// <summary>
		/// Numbering begins at 1, so Gold is 2 and Double is 3. default(MonthQuestRewardType),
		/// which is 0, matches no member.
		/// </summary>
		RewardType_Comm = 1,
		RewardType_Gold,
		RewardType_Double
	}
	public enum SpriteRefreshArea
	{
		/// <summary>
		/// Com starts at 1, giving Forest 2, MagicForest 3, Ruins 4 and Max 5. Zero names no area
		/// and is the default value.
		/// </summary>
		SpriteRefreshArea_Com = 1,
		SpriteRefreshArea_Forest,
		SpriteRefreshArea_MagicForest,
		SpriteRefreshArea_Ruins,
		SpriteRefreshArea_Max
	}
	public enum SwitchLineResult
	{
		/// <summary>
		/// Success is 0, so a default SwitchLineResult reads as success.
		/// </summary>
		Success,
		ServerNotExists,
		ServerFull,
		ServerNotMatchInstaller
	}
	/// <summary>
	/// RoleID 0, RoleName 1, Sex 2, with Max at 3.
	/// </summary>
	public enum eFindFriendType : byte
	{
		eFindFriendType_RoleID,
		eFindFriendType_RoleName,
		eFindFriendType_Sex,
		eFindFriendType_Max
	}
	/// <summary>
	/// OK is 0, so the default value means no error. Max is 4.
	/// </summary>
	public enum ePurchaseShopItem_Error_Type
	{
		ePurchaseShopItem_Error_Type_OK,
		ePurchaseShopItem_Error_Type_NotExist,
		ePurchaseShopItem_Error_Type_ToTop,
		ePurchaseShopItem_Error_Type_ResNotEnough,
		ePurchaseShopItem_Error_Type_Max
	}
	/// <summary>
	/// None 0 through Destroy 4, numbered by declared order. default(eQuestState) is None.
	/// </summary>
	public enum eQuestState
	{
		eQuestState_None,
		eQuestState_Accepted,
		eQuestState_Completed,
		eQuestState_HasReward,
		eQuestState_Destroy
	}
}
