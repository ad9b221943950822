/*
 * Declares the client's shared enumerations, nearly all with explicit values. Several enums add
 * second names that share a value with an earlier member, so a switch can name each value only
 * once, and converting such a value to text gives just one of its names. Enums declared as byte
 * must keep every value within 0 to 255. In each enum with a Max-named member, that member is one
 * above the highest other value and bounds the range.
 */
namespace ClientData
{
    using System;

    /// <summary>
    /// Values are explicit and sparse: 9, then 50 to 52, then 54, with 53 unused.
    /// </summary>
    public enum ActivityType
    {
        MaterialExcharge = 9,
        IdolDropActivity = 50,
        IdolExchangeActivity = 51,
        IdolRecycleActivirty = 52,
        FishExchangeActivity = 54,
    }

    public enum AutoSpeechState : byte
    {
        Stop = 0,
        Speeching = 1,
        Pause = 2,
    }

    public enum BlindBoxFilter_Cabine
    {
        Min = 0,
        BlindBox = 1,
        ShowCase = 2,
        Max = 3,
    }

    /// <summary>
    /// Min (0) and Max (5) bound the tabs; the real choices are 1 to 4, so a valid value v
    /// satisfies Min &lt; v &lt; Max.
    /// </summary>
    public enum BlindBoxFilter_Main
    {
        Min = 0,
        Mall = 1,
        Cabine = 2,
        HandBook = 3,
        Bag = 4,
        Max = 5,
    }

    public enum BlindBoxFilter_Mall
    {
        Min = 0,
        Recommend = 1,
        All = 2,
        Cloth = 3,
        Jewelry = 4,
        Discount = 5,
        LimitedTime = 6,
        Max = 7,
    }

    /// <summary>
    /// 0 is the success result; 1 to 3 are the three failure results.
    /// </summary>
    public enum ChangeRoleNameResult : byte
    {
        CHANGEROLENAME_SUCCESS = 0,
        CHANGEROLENAME_INVADROLENAME = 1,
        CHANGEROLENAME_DUPILICATED = 2,
        CHANGEROLENAME_CD = 3,
    }

    public enum ChatBubbleType
    {
        None = 0,
        BattleTeam = 1,
    }

    /// <summary>
    /// Values run 0 to 9 and then jump to 50 through 60, leaving 10 to 49 unused, so range checks
    /// must use the named bounds rather than a member count.
    /// </summary>
    public enum CreateRoomType : byte
    {
        Unknown = 0,
        Normal = 1,
        StarSignRoom = 2,
        SpriteRoom = 3,
        Perform = 4,
        MarryRoom = 5,
        IdolCompeteRoom = 6,
        HomeCourtyard = 7,
        Hoom_Room = 8,
        DanceBall = 9,
        DanceGroupRoom = 50,
        IdolPlayoffRoom = 51,
        IdolNoticeRoom = 52,
        GodSacrifice = 53,
        Meet = 54,
        Japan = 55,
        Hawaii = 56,
        Birthday = 57,
        WeddingDay = 58,
        IdolRoadWaitRoom = 59,
        PVP = 60,
        eRoomType_Max = 61,
    }

    public enum DataType
    {
        DefaultTheme = 0,
        DefaultBg = 1,
        Theme = 2,
        Bg = 3,
        Max = 4,
    }

    public enum EADType
    {
        EADType_None = 0,
        EADType_HotSpring = 1,
        EADType_Egg = 2,
        EADType_Home = 3,
        EADType_Power = 4,
        EADType_Wishing = 5,
        EADType_DanceSign = 6,
        EADType_SevenSign = 7,
        EADType_Pray = 8,
        EADType_Star = 9,
        EADType_LoveTree = 10,
        EADType_CatchSprite = 11,
        EADType_HatchSprite = 12,
        EADType_Gift = 13,
        EADType_LuckyRoulette = 14,
        EADType_PinenutsCollect = 15,
        EADType_Max = 16,

        /// <summary>
        /// Declared after Max, it adds no new value: EADType_Null equals EADType_None, 0.
        /// </summary>
        EADType_Null = EADType_None,
    }

    public enum EAchievementRewardStatus : byte
    {
        None = 0,
        Completed = 1,
        Processing = 2,
        Received = 3,
        Max = 4,
    }

    public enum EBuyType : byte
    {
        EBuyType_ShoppingCart = 0,
        EBuyType_SaveMould = 1,
        EBuyType_QuickBill = 2,
        EBuyType_QuckBillAndUse = 3,
    }

    /// <summary>
    /// Starts at 1 and skips 25, 32, 33, 37 and 38, so Max (41) is not a count: only 35 switches
    /// have values.
    /// </summary>
    public enum EFunctionSwitch
    {
        EFunctionSwitch_CoupleDiary = 1,
        EFunctionSwitch_Idol = 2,
        EFunctionSwitch_Photo = 3,
        EFunctionSwitch_QQGroup = 4,
        EFunctionSwitch_Achievement = 5,
        EFunctionSwitch_Track = 6,
        EFunctionSwitch_Recharge = 7,
        EFunctionSwitch_Facebook = 8,
        EFunctionSwitch_StarRank = 9,
        EFunctionSwitch_God = 10,
        EFunctionSwitch_Meet = 11,
        EFunctionSwitch_Trace = 12,
        EFunctionSwitch_Ring = 13,
        EFunctionSwitch_LoveTree = 14,
        EFunctionSWitch_CoupleQuest = 15,
        EFunctionSWitch_Baby = 16,
        EFunctionSWitch_Mystic = 17,
        EFunctionSWitch_BabyTravel = 18,
        EFunctionSWitch_BabyView = 19,
        EFunctionSWitch_TravelWorld = 20,
        EFunctionSWitch_Flight = 21,
        EFunctionSWitch_GroupElection = 22,
        EFunctionSWitch_BlindBox = 23,
        EFunctionSWitch_HandBook = 24,
        EFunctionSWitch_Yacht = 26,
        EFunctionSWitch_Family = 27,
        EFunctionSWitch_Guide = 28,
        EFunctionSWitch_Fish = 29,
        EFunctionSWitch_Courtyard = 30,
        EFunctionSWitch_PVP = 31,
        EFunctionSWitch_Battle = 34,
        EFunctionSWitch_DanceBall = 35,
        EFunctionSWitch_Report = 36,
        EFunction_CoupleHide = 39,
        EFunctionSWitch_Master = 40,
        EFunctionSwitch_Max = 41,
    }

    public enum EInviteEntry
    {
        Normal = 0,
        PVP = 1,
    }

    public enum EMasterRedPointType
    {
        All = 0,
        Elevater = 1,
        Bond = 2,
        Honour = 3,
        GetHonour = 4,
        HonourReward = 5,
    }

    public enum EPopConfigActivity
    {
        EPopConfigActivity_Min = 0,
        EPopConfigActivity_Carnival = 1,
        EPopConfigActivity_FirstCharge = 2,
        EPopConfigActivity_NewCharge = 3,
        EPopConfigActivity_PineutsCollection = 4,
        EPopConfigActivity_PineutsShop = 5,
        EPopConfigActivity_GiveGem = 6,
        EPopConfigActivity_ADTurntabke = 7,
        EPopConfigActivity_DancerGift = 8,
        EPopConfigActivity_Max = 9,
    }

    public enum ESpritePlayerState
    {
        ESpritePlayerState_Init = 0,
        ESpritePlayerState_Ready = 1,
        ESpritePlayerState_Preparing = 2,
        ESpritePlayerState_WaitStart = 3,
        ESpritePlayerState_Gaming = 4,
        ESpritePlayerState_Die = 5,
        ESpritePlayerState_Drop = 6,
        ESpritePlayerState_End = 7,
        ESpritePlayerState_Max = 8,
    }

    public enum ESpriteSkillActObject
    {
        ESpriteSkillActObject_Sprite = 0,
        ESpriteSkillActObject_Role = 1,
    }

    /// <summary>
    /// Abyss is 5, and Abyss1 to Abyss5 follow as 6 to 10, so AbyssN equals 5 + N; for example,
    /// Abyss3 is 8.
    /// </summary>
    public enum ESpriteTeamLevel
    {
        ESpriteTeamLevel_None = 0,
        ESpriteTeamLevel_Easy = 1,
        ESpriteTeamLevel_Normal = 2,
        ESpriteTeamLevel_Hard = 3,
        ESpriteTeamLevel_Nightmare = 4,
        ESpriteTeamLevel_Abyss = 5,
        ESpriteTeamLevel_Abyss1 = 6,
        ESpriteTeamLevel_Abyss2 = 7,
        ESpriteTeamLevel_Abyss3 = 8,
        ESpriteTeamLevel_Abyss4 = 9,
        ESpriteTeamLevel_Abyss5 = 10,
        ESpriteTeamLevel_Max = 11,
    }

    public enum ESpriteTeamSetting
    {
        ESpriteTeamSetting_None = 0,
        ESpriteTeamSetting_Create = 1,
        ESpriteTeamSetting_Setting = 2,
        ESpriteTeamSetting_Max = 3,
    }

    public enum ESpriteTeamState
    {
        ESpriteTeamState_Init = 0,
        ESpriteTeamState_ToStart = 1,
        ESpriteTeamState_Gameing = 2,
        ESpriteTeamState_Reconnection = 3,
        ESpriteTeamState_Reward = 4,
        ESpriteTeamState_Max = 5,
    }

    /// <summary>
    /// Two FindPlayer names take 0 and 1, then a value of 2 and the end marker 3 follow under a
    /// different prefix in the same byte enum.
    /// </summary>
    public enum FindPlayerType : byte
    {
        FindPlayerByRoleID = 0,
        FindPlayerByName = 1,
        eFindFriendType_Sex = 2,
        eFindFriendType_Max = 3,
    }

    public enum FormulaType
    {
        Player = 0,
        Baby = 1,
    }

    public enum FriendState : byte
    {
        Idle = 0,
        Waiting = 1,
        Watching = 2,
        InGame = 3,
    }

    public enum HandleType : byte
    {
        None = 0,
        WishingWell = 1,
        Mall = 2,
        Friend = 3,
        Bag = 4,
        Mission = 5,
        Honor = 6,
        Sprite = 7,
        Challenge = 8,
        Marry = 9,
        Baby = 10,
        StarSign = 11,
        Group = 12,
        StarLight = 13,
        Max = 14,
    }

    public enum HornType : byte
    {
        SmallHorn = 0,
        BigHorn = 1,
        GroupHorn = 2,
        Master = 3,
        Max = 4,

        /// <summary>
        /// NormalHorn and Horn_Group add no values: they equal SmallHorn (0) and GroupHorn (2).
        /// </summary>
        NormalHorn = SmallHorn,
        Horn_Group = GroupHorn,
    }

    /// <summary>
    /// Each playoff round has a start and an end value, and the end is the start plus one; for
    /// example, Playoff_8 is 4 and PlayoffEnd_8 is 5, up to Playoff_1 10 and PlayoffEnd_1 11.
    /// </summary>
    public enum IdolCompeteType
    {
        SignUp = 0,
        Compete = 1,
        CompeteEnd = 2,
        Playoff = 3,
        Playoff_8 = 4,
        PlayoffEnd_8 = 5,
        Playoff_4 = 6,
        PlayoffEnd_4 = 7,
        Playoff_2 = 8,
        PlayoffEnd_2 = 9,
        Playoff_1 = 10,
        PlayoffEnd_1 = 11,
        PlayoffEnd = 12,
        CompeteCancel = 13,
        Error = 14,
        /// <summary>No compete state known yet (the role has not signed up).</summary>
        None = 15,
    }

    public enum IdolDialogType
    {
        CreateGroup = 0,
        ApplyGroup = 1,
        CancelApplyGroup = 2,
        DismissGroup = 3,
        QuitGroup = 4,
        RemoveMember = 5,
        ChangeLeader = 6,
    }

    /// <summary>
    /// None is 4, not 0, so a default InvitePlayerType value is FreePlayer.
    /// </summary>
    public enum InvitePlayerType
    {
        FreePlayer = 0,
        MyFriends = 1,
        MyTeam = 2,
        Master = 3,
        None = 4,
    }

    public enum InviteType : byte
    {
        Lobby = 0,
        Friend = 1,
        Global = 2,
        MasterMember = 3,

        /// <summary>
        /// IT_Stranger and IT_Friend are second names for 0 and 1.
        /// </summary>
        IT_Stranger = Lobby,
        IT_Friend = Friend,
    }

    public enum ItemGift_Type
    {
        Gift_Common = 0,
        Gift_Random = 1,
        Gift_Selectable = 2,
        Max = 3,
    }

    public enum ItemTrack_Type
    {
        Single = 0,
        Trail = 1,
        ComplexAnim1 = 2,
    }

    public enum MusicLanguage
    {
        Death = 0,
        Chinese = 1,
        JapanessKorean = 2,
        EuropeAmerica = 3,
        Default = 4,
        ALL = 5,
        Collect = 6,
        Max = 7,
    }

    public enum MusicSortType
    {
        Min = 0,
        Default = 1,
        Singer = 2,
        BMPUp = 3,
        BMPDown = 4,
        StarUp = 5,
        StarDown = 6,
        Max = 7,
    }

    public enum PermissionType : byte
    {
        Null = 0,
        Magicmark = 1,
    }

    public enum PrivateType : byte
    {
        Other = 0,
        Me = 1,
    }

    /// <summary>
    /// None is -1, outside the action range 0 to 9; an int field left at its default holds
    /// Personal, not None.
    /// </summary>
    public enum QuickActionType
    {
        None = -1,
        Personal = 0,
        Host = 1,
        Kick = 2,
        Track = 3,
        SayLove = 4,
        Action = 5,
        Gift = 6,
        Friend = 7,
        Chat = 8,
        Change = 9,
        Max = 10,
    }

    public enum ReportType
    {
        none = 0,
        ChatReport = 1,
        InfoReport = 2,
        PhotoReport = 3,
    }

    /// <summary>
    /// The role's sex as the server sends it: 0 is male, 1 female; Both marks goods and rewards for
    /// either sex. The other names are the ones that callers use for the same two values.
    /// </summary>
    public enum Sex_Type : byte
    {
        Boy = 0,
        Girl = 1,
        Both = 2,

        /// <summary>
        /// Each of these names is Boy, Girl or Both under another spelling; since several names
        /// share a value, turning the value into text returns one of them with no guaranteed
        /// choice.
        /// </summary>
        Male = Boy,
        male = Boy,
        MAN = Boy,
        MT_MALE = Boy,
        SEX_MAN = Boy,
        ST_MALE = Boy,
        ST_MAN = Boy,
        Sex_Male = Boy,
        Sex_Man = Boy,
        eSext_Boy = Boy,
        eSext_Girl = Girl,
        eSext_Boy_Girl = Both,
    }

    /// <summary>
    /// A sex code in a room's list of players, as Sex_Type numbers them.
    /// </summary>
    public enum ESexType
    {
        /// <summary>
        /// Shares Sex_Type's numbers: eSex_Male is 0 and eSex_Female is 1; Both has no counterpart
        /// here.
        /// </summary>
        eSex_Male = Sex_Type.Boy,
        eSex_Female = Sex_Type.Girl,
    }

    /// <summary>
    /// A goods' time limit. The value is also the index of its check box in the buy windows.
    /// </summary>
    public enum ePriceType : byte
    {
        ePriceType_SevenDay = 0,
        ePriceType_ThirtyDay = 1,
        ePriceType_Permanent = 2,

        /// <summary>
        /// ePriceType_7Day is 0 like ePriceType_SevenDay, so both select the first check box.
        /// </summary>
        ePriceType_7Day = ePriceType_SevenDay,
    }

    /// <summary>
    /// The mall's sort orders; the first seven are the sort popup's rows in order.
    /// </summary>
    public enum eMallGoodsSortType
    {
        /// <summary>
        /// Popup row n is the member whose value is n; for example, row 5 is PriceHighToLow, and
        /// the values from 7 up have no row.
        /// </summary>
        DefaultSort = 0,
        DiscountFirst = 1,
        GemFirst = 2,
        PtFirst = 3,
        GoldFirst = 4,
        PriceHighToLow = 5,
        PriceLowToHigh = 6,
        ItemIsNew = 7,
        Populer = 8,
        CoinType = 9,
    }

    /// <summary>
    /// Only 0 is named; the language still lets any other int be cast to this enum, but such a
    /// value has no name.
    /// </summary>
    public enum eBagGoodsSortType
    {
        DefaultSort = 0,
    }

    public enum eMailState : byte
    {
        EMailState_Unread = 0,
        EMailState_Read = 1,
        EMailState_GotItem = 2,
    }

    public enum ePokedexType
    {
        None = 0,
        XGGY = 1,
    }

    public enum eTitleType
    {
        AddTitle = 0,
        UpdateTitle = 1,
    }

    public enum UseItemLimit_Type
    {
        None = 0,
    }

    /// <summary>
    /// The baby ranking tabs, in the order of the rank window's buttons.
    /// </summary>
    public enum EBabyAbilityType : byte
    {
        EBabyAbilityType_Default = 0,
        EBabyAbilityType_Language = 1,
        EBabyAbilityType_Motion = 2,
        EBabyAbilityType_DIY = 3,
    }

    public enum eSongPanel
    {
        RoomSettingPanel = 0,
        MusicPlayerPanel = 1,
    }

    public enum eBGMPlayMode
    {
        Order = 0,
        Random = 1,
        Single = 2,
    }

    /// <summary>
    /// Starts at 1; 0, the value of an unset field, has no name.
    /// </summary>
    public enum SongLevel
    {
        Easy = 1,
        Normal = 2,
        Hard = 3,
    }

    /// <summary>
    /// A dance's grade, best first; 0 is no grade yet.
    /// </summary>
    public enum eSettlementLevel : byte
    {
        /// <summary>
        /// A smaller value is a better grade, so comparing values orders grades: S (1) ranks above
        /// D (5).
        /// </summary>
        S = 1,
        A = 2,
        B = 3,
        C = 4,
        D = 5,
    }

    public enum eWishingWellType : byte
    {
        Sprite = 0,
        Angel = 1,
    }

    public enum eWishingWellCallType : byte
    {
        /// <summary>
        /// The values 1, 10 and 100 are not 0-based, so they cannot index a three-slot array; all
        /// of them fit in the byte base.
        /// </summary>
        One = 1,
        Ten = 10,
        Hundred = 100,
    }

    public enum eChangeType
    {
        None = 0,
        Qualifying = 1,
        CasualBattle = 2,
        IdolCompete = 3,
    }

    public enum UIFriendTagType
    {
        None = 0,
        Friend = 1,
        Group = 2,
        BlackList = 3,
    }

    public enum eCourtyardRoomState
    {
        SelfOutRoom = 0,
        SelfInRoom = 1,
        OtherOutRoom = 2,
    }

    public enum eChatChannel : byte
    {
        World = 0,
        Private = 1,
        DanceGroup = 2,
        System = 3,
        Admin = 4,
        Idol = 5,

        /// <summary>
        /// eChat_Private repeats Private's value, 1.
        /// </summary>
        eChat_Private = Private,
    }

    public enum RoomRoleMoveType : byte
    {
        Walk = 0,
        Run = 1,
        Fly = 2,
        Flight = 3,
        DriveCar = 4,
        DriveFlight = 5,
        Sprite = 6,
        SpriteFlight = 7,
    }

    public enum eQuestType
    {
        /// <summary>
        /// Contiguous from 0 to 10, eleven types, so value order matches declaration order.
        /// </summary>
        DailyTask = 0,
        ActiveQuest = 1,
        FamilyQuest = 2,
        RandQuest = 3,
        MainQuest = 4,
        CoupleQuest = 5,
        MonthlyQuest = 6,
        FishQuest = 7,
        StarLightDayQuest = 8,
        SevenDaysQuest = 9,
        MasterQuest = 10,
    }

    public enum eSpiritState : byte
    {
        None = 0,
        Leading = 1,
    }

    public enum eSpiritStarLevel : byte
    {
        /// <summary>
        /// Each LevelN has the value N, from 1 to 5; 0 has no name.
        /// </summary>
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
    }

    /// <summary>
    /// The skill a spirit lends its owner while it is in use. The skill preview and the quick carry
    /// cell run from Zoarium, at 1, to Fretting, and index their cells by type minus one.
    /// </summary>
    public enum eSpiritSkillType : byte
    {
        None = 0,
        /// <summary>
        /// For example, Avatar (4) uses cell 3 and Fretting (5) uses cell 4; None (0) would give
        /// -1, which is outside the cells.
        /// </summary>
        Zoarium = 1,
        Illusion = 2,
        SpiritMount = 3,
        Avatar = 4,
        Fretting = 5,
    }

    // The spirit filter's groups; their values come with the spirit tables (the cast quality
    // of a spirit's config, ...), none of which the code names.
    public enum eSpiritQuality : byte
    {
        None = 0,
    }

    public enum eSpiritStyle : byte
    {
        None = 0,
    }

    public enum eSpiritSkillStyle : byte
    {
        None = 0,
    }

    public enum eSpiritAttribute : byte
    {
        None = 0,
    }

    /// <summary>
    /// The mini-game a spirit point plays when its spirit is caught; its value names the game's
    /// help picture.
    /// </summary>
    public enum eSpiritCatchType : byte
    {
        /// <summary>
        /// Values run from 1 to 4; 0 has no name.
        /// </summary>
        Destiny = 1,
        Lottery = 2,
        SportsMeeting = 3,
        Test = 4,
    }
}
