using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 平台枚举
/// </summary>
public enum CurrentPlatform
{
    PC = 0, //PC端
    Default = 1,//其他平台
}

/// <summary>
/// Values are grouped by hundreds (1xx basic, 2xx intermediate, 3xx bag and social, 4xx later
/// features). Keep new keys inside their group and below Max = 1000.
/// </summary>
public enum eFuncOpenKey
{
    None = 0,

    ///未上线-->

    // 基础功能
    GuideGrowth = 101,          //成长手册
    CheckIn = 102,              //签到
    Activity = 103,             //活动
    Rank = 104,                 //等级排行
    Mall = 105,                 //商城
    WishingWell = 106,          //许愿
    Recharge = 107,             //商店充值

    //中级功能
    StarlightThreatre = 201,    //星光剧场
    Spirit = 202,               //光灵功能
    DanceGroup = 203,           //舞团功能
    Courtyard = 204,            //庭院
    WorldTravel = 205,          //世界之旅

    // 中级背包，个人社交类
    Bag = 301,                  //背包
    Task = 302,                 //每日任务
    Society = 303,              //社交
    Constellation = 304,        //星座
    Honor = 305,                //荣耀
    Marray = 306,               //结婚
    Arena = 307,                //竞技场
    Idol = 308,                 //追星
    Business = 309,             //商业

    // 追星
    IdolStudent = 401,
    IdolTrone = 402,
    IdolRanking = IdolTrone,    //偶像王座的排行

    // 萌娃
    Baby = 403,

    // 重磅功能
    Pvp = 404,                   //登神纪

    //已上线-->

    Illustration = 900,         //图鉴：建舞与领舞状态部分功能合并到时装图鉴和道具图鉴，
    BuildGroup = 999,           //舞团建设

    /// <summary>
    /// Upper bound. Every real key must stay below 1000.
    /// </summary>
    Max = 1000,
}

public enum eGuideNoteType
{
    simple = 0, //单押
    longer = 1, //长条
    slider = 2, //滑块
}

/// <summary>
/// Ordered from best to worst judgement; code comparing these values depends on that order.
/// </summary>
public enum eGuideNoteJudgeLevel
{
    perfect = 0,
    cool = 1,
    bad = 2,
    miss = 3,
}

/// <summary>
/// 语言
/// </summary>
public enum Lauange
{
    Chinese,//中文
    English,//英文
}

/// <summary>
/// 帮助类型
/// </summary>
public enum HelpType
{
    None = 0,
    PersonalInfo = 1,
    WishWell = 2,
    StarlightTheatre = 3,
    Shop = 4,
    DanceHall = 5,
    Constellation = 6,
    Bag = 7,
    ElvesCity = 8,
    Idle = 9,
    Church = 10,
    TravelWorld = 11,
    Social = 12,
    Honor = 13,
    DanceGroup = 14,
    Task = 15,
    TitleNode = 16,//称号节点上的帮助
    Achievement = 17,//达成值系统
    HandBook = 18,//图鉴
    Fishing = 19, //咘鱼
    Aquarium = 20, //水族馆
    HomePet = 21,
    HomePlant = 22,
    HomeGarden = 23,
    HomeWarehouse = 24,
    HomeRoom = 25,
    HomeFurniture = 26,
    SpiritBattle = 27, //光灵战斗
    Master = 28, //师徒
}

public enum LockUIType
{
    None,
    Lobby,
    Max
}

public enum IKPatchType
{
    PositionOffset,//位置
    Kiss,//接吻
    CoupleAnim,
}

/// <summary>
/// 客户端显示的排队信息
/// </summary>
public enum MeetQuestJump
{
    /// <summary>
    /// -1 means not recorded. The remaining members count up from 0, so PrivateChat = 0,
    /// InteractionAction = 1 and TogetherDance = 2.
    /// </summary>
    None = -1,//未记录过
    PrivateChat = 0,//文字聊天
    InteractionAction,//行动交互
    TogetherDance,//周跳交友
}

/// <summary>
/// 赠装试穿结果
/// </summary>
public enum TryClothType
{
    /// <summary>
    /// 失败
    /// </summary>
    Fail = 0,
    /// <summary>
    /// 有人穿
    /// </summary>
    TryOn = 1,
    /// <summary>
    /// 脱下
    /// </summary>
    TryOff = 2,

    /// <summary>Not clothing: nothing changed.</summary>
    None = Fail,
    /// <summary>It can't be worn by this sex.</summary>
    Denied = 3,
}

/// <summary>
/// 图鉴类别
/// </summary>
public enum HandBookType
{
    /// <summary>
    /// Contiguous 0..17. Inserting a member shifts every value after it.
    /// </summary>
    Cloth = 0,
    BabyCloth = 1,
    StarCloth = 2,
    Spirit = 3,
    Wing = 4,
    Ride = 5,
    Ring = 6,
    Head = 7,
    Tail = 8,
    Neck = 9,
    Face = 10,
    Hand = 11,
    Shouder = 12,
    Leg = 13,
    BabyBack = 14,
    BabyHead = 15,
    BabyHand = 16,
    BabyRide = 17,
}

public enum IllMallObjType
{
    Min = 0,
    Recommond = 1,
    All = 2,
    Cloth = 3,
    Accessory = 4,
    Props = 5,
    Material = 6,
}

public enum DanceMode
{
    PaoPao = 0,
    Vos = 1,
    Track = 2,
    Dynamic = 3,
    Audition = 4,
    BurstAu = 5,
    Activity = 6,
    TaiGu = 7,
    /// <summary>
    /// No explicit value, so it takes 8, one past TaiGu = 7.
    /// </summary>
    DanceBall,
}

public interface IInputManager
{
    /// <summary>
    /// Returns the key bindings for the given dance mode. Implementations choose which modes they
    /// support.
    /// </summary>
    Dictionary<KeyCode, KeyCode> GetKeymap(DanceMode danceMode);
}

public enum ENUM_AVATAR_RESULT
{
    /// <summary>
    /// Implicit values 0..5 in the order written. Reordering changes every value.
    /// </summary>
    eResult_Failed, eResult_Camera, eResult_Picture, eResult_Cancel, eResult_Success, eResult_Finish
}

/// <summary>
/// 滚动列表布局方向
/// </summary>
public enum LayoutType
{
    FlowHorizontal = 0,     //流动型水平
    FlowVertical = 1,       //流动型垂直
}

// 滚动菜单的附着方式
public enum ESafeArea
{
    None = 0,
    Left = 1,
    Right = 2,
    Right2 = Right,
    Top = 4,
    RightTop = Right | Top,
    TopRight = Right | Top,
    Right_TopCurrency = Right | Top,
    EAST_NORTH = Right | Top,
}

// 安全区域的偏移偏移量标识
public enum ESafeAreaOffset
{
    All = 0,                        //全部安全区域
    Half = 1,                       //一半安全区域
    OneFourth = 2,                  //四分之一安全区域
    ThirdFourth = 3,                //四分之三安全区域
}

public enum FlightItemType
{
    Wing = 1, //飞行翅膀
    Vehicle = 2, //飞行坐骑
    Sprite = 3, //飞行精灵
}

/// <summary>
/// 小红点显示对接接口，对应一类父级小红点控件，   //策划优先级：01：有红点，02：放一倍刷新率的红点，03：放四倍刷新率的红点，    //设计：策划在父级小红点上记下那些影响自己的属性（索引）    //程序：的父级小红点脚本保存对子级小红点脚本的引用以及影响子级小红点的属性（索引）
/// </summary>
public interface ILittleRedPointable
{
    IEnumerable<LittleRedPoint> GetLittleRedPoint();
}


///数据驱动接口
public interface IDataCollection
{
	/// <summary>
	/// Invoked when the data changes so bound views can refresh.
	/// </summary>
	System.Action DataChanged {get;set;}
	int count{get;}
	int capacity{get;}
	int selectIndex {get;set;}
	bool FillData();
	object GetDataValueAt(int index);
	/// <summary>
	/// Same indexing as GetDataValueAt, but reads the previous data set.
	/// </summary>
	object GetLastDataValueAt(int index);
}

public interface IDataCollection<T>
{
	 T GetDataValueAt(int index);
	 T GetLastDataValueAt(int index);
}


/// <summary>
/// 美化材料放置位置的类型
/// </summary>
public enum BeautifyButtlePosType
{
    /// <summary>
    /// 左上区域
    /// </summary>
    LeftTop = 1,
    /// <summary>
    /// 左长区域
    /// </summary>
    Left = 2,
    /// <summary>
    /// 盒子区域
    /// </summary>
    Box = 3,
    /// <summary>
    /// 美化特效
    /// </summary>
    Effect = 4,
}

//*********************服务器数据相关
namespace ClientData
{
    /// <summary>
    /// 引导关卡类型
    /// </summary>
    public enum eGuideStageType
    {
        Normal = 0,
        Idol = 1,
    }

    //额外数据
    public enum EGene_2rdType
    {
        None = -1,
        DanceGroup_City = 0,
        DanceGroup_GodTree = 1,//神树
        DanceGroup_HotSpiring = 2,//温泉
    }

    /// <summary>
    /// 返回扭蛋不同组值对应的显示类型（EX：ITEM.CSV）
    /// </summary>
    public enum EMallEggsSHowType
    {
        /// <summary>
        /// 优先显示New
        /// </summary>
        EMallEggsSHowType_New = 0,
        /// <summary>
        /// 优先显示Gem抽卡
        /// </summary>
        EMallEggsSHowType_GemFirst,
        /// <summary>
        /// 优先显示Pt
        /// </summary>
        EMallEggsSHowType_PtFirst,
        /// <summary>
        /// 优先显示金币抽卡
        /// </summary>
        EMallEggsSHowType_GoldFirst,
        /// <summary>
        /// 优先显示热门抽卡
        /// </summary>
        EMallEggsSHowType_Populer,
    }
    //货币类型
    public enum MallCurrencyType : byte
    {
        /// <summary>
        /// Byte-backed. Values must fit in 0..255. The gap between 4 and 90 is reserved, and Max =
        /// 91 sits just past the courtyard currency.
        /// </summary>
        Min = 0,
        MallCurrencyType_Gem = 1, //钻石
        MallCurrencyType_Pt = 2, //pt
        MallCurrencyType_Gold = 3, //金币
        MallCurrencyType_ActivePoint = 4, //亲密度

        MallCurrencyTYpe_Courtyard = 90,//庭院币
        Max = 91,

        // The names the screens read these under.
        Gem = MallCurrencyType_Gem,
        gem = MallCurrencyType_Gem,
        MallCurrencyType_GEM = MallCurrencyType_Gem,
        MallCurrencyType_Diamond = MallCurrencyType_Gem,
        MallCurrencyType_VIP = MallCurrencyType_Gem,
        MallCurrencyType_Point = MallCurrencyType_Pt,
        BlueDia = MallCurrencyType_Pt,
        MallCurrencyType_CURRENCY_MAX = Max,
    }
    /// <summary>
    /// Byte values 0x00..0x04, with Max implicitly 0x05.
    /// </summary>
    public enum RoleRoomState : byte
    {
        None = 0x00,
        Wait = 0x01,	//等待中
        Ready = 0x02,	//可对话（女性观众、男性）
        Busy = 0x03,	//战斗中（女性观众）
        Playing = 0x04, //对话中（女性观众）
        Max
    }
    public enum RoleRoomType : byte
    {
        None = 0x00,//无效状态
        Dancer = 0x01,//舞者
        Audience = 0x02,//观众
        Operator = 0x03,//主持人
        Max,//状态总数
    }

    /// <summary>
    /// 性别过滤
    /// </summary>
    public enum MallFilter_NotForMale : byte
    {
        /// <summary>
        /// The Min and Max sentinels bound each filter. Real filters sit strictly between them, so
        /// Max equals the last entry plus 1.
        /// </summary>
        Min = 0,
        All = 1,
        Clothing = 2,           //服装
        Jewelry = 3,            //饰品
        Props = 4,              //道具
        Special = 5,            //特殊商品

        Max
    }

    public enum MallFilter_Main : byte
    {
        Min = 0,

        Recommend = 1,          //推荐
        Clothing = 2,           //服装
        Jewelry = 3,            //饰品
        Item = 4,               //道具
        Special = 5,            //特殊商品

        NotSale = 6,            //不出售
        Country = 7,            //国家商店
        Max,

        // The baby mall's items.
        BABY_ITEM = Item,
    }
    public enum MallFilter_Recommend : byte
    {
        Min = 0,

        Hot = 1,                //热销
        Gift = 2,               //赠送
        Max
    }
    public enum MallFilter_Clothing : byte
    {
        Min = 0,

        All = 1,                //全部
        Hair = 2,               //发型
        Coat = 3,               //上衣
        Pants = 4,              //下装
        AllBody = 5,            //连身服
        Shoes = 6,              //鞋子

        Max,

        // The names the mall's filter reads these under.
        Set = AllBody,
        ShoesAndSocks = Shoes,
    }
    public enum MallFilter_Jewelry : byte
    {
        Min = 0,

        All = 1,                //全部
        Top = 2,                //头饰
        Body = 3,               //身体
        Back = 4,               //背后
        Vehicle = 5,            //坐骑

        Max,

        Head = Top,
        Item = Back,
    }
    public enum MallFilter_Props : byte
    {
        Min = 0,

        All = 1,                //全部
        GiftBag = 2,            //礼包
        Materials = 3,          //材料
        Sprite = 4,             //精灵蛋
        Social = 5,             //社交
        /// <summary>
        /// The numbering matches ItemBagFilter_Props for 1..10.
        /// </summary>
        Other = 6,              //其他        //绿洲新增分类
        Food = 7,               //食物
        Lucky = 8,              //幸运收藏
        Tool = 9,               //养育工具
        God = 10,               //生财用具
        Max,

        Bag = GiftBag,
        Material = Materials,
        Spirit = Sprite,
        BabyFood = Food,
        BabyLucky = Lucky,
        BabyTool = Tool,
        BabyGod = God,
    }

    public enum MallFilter_Special : byte
    {
        Min = 0,

        All = 1,                //全部
        Ring = 2,               //情侣装扮        //翅膀等级与戒指等级合并成一个
        Badge = 3,              //特殊徽章
        Track = 4,              //特殊音效
        Motion_Walk = 5,        //漫步特效
        Motion_Run = 6,         //奔跑特效
        Motion_Fly = 7,         //飞行特效
        Max,

        NameCard = Badge,
        Walk = Motion_Walk,
        Run = Motion_Run,
        Fly = Motion_Fly,
    }

    public enum MallFilter_CountryType1 : byte
    {
        Min = 0,

        Japanese = 1,   //日本商店
        Hawaii = 2,     //夏威夷商店
        Max,

        Korean = Hawaii,
        Default = Min,
    }

    public enum MallFilter_CountryType2 : byte
    {
        Min = 0,

        Normal = 1,     //出售
        Gift = 2,       //赠送
        Max,
    }

    public enum ItemBagFilter_Main : byte
    {
        Min = 0,

        Clothing = 1,     //服装
        Jewelry = 2,      //饰品
        Item = 3,         //道具
        Special = 4,      //特殊
        Discolor = 5,     //兑换
        Recent = 6,       //最近

        Max
    }
    /// <summary>
    /// 全部-发型-上衣-头套-身体-下装-鞋子
    /// </summary>
    public enum ItemBagFilter_Clothing : byte
    {
        Min = 0,

        All = 1,            //全部
        Hair = 2,           //发型
        Coat = 3,           //上装
        Pants = 4,          //下装
        AllBody = 5,        //连身服
        Shoes = 6,          //鞋子

        Max
    }

    public enum ItemMagicBagFilter_Main : byte
    {
        Min = 0,

        All = 1,                //全部
        Hair = 2,               //发型
        Coat = 3,               //上衣
        Pants = 4,              //下装
        AllBody = 5,            //连身服
        Vehicle = 6,            //坐骑
        Shoes = 7,              //鞋子
        Jewelry = 8,            //饰品
        Max
    }
    /// <summary>
    /// 全部-头饰-身体-背面
    /// </summary>
    public enum ItemBagFilter_Jewelry : byte
    {
        Min = 0,

        All = 1,                //全部
        Top = 2,                //头饰
        Body = 3,               //身体
        Back = 4,               //背面
        Vehicle = 5,            //坐骑

        Max
    }
    /// <summary>
    /// 全部-礼袋-材料-精灵蛋-社交消耗-星缘香水
    /// </summary>
    public enum ItemBagFilter_Props : byte
    {
        Min = 0,

        All = 1,                //全部
        GiftBag = 2,            //礼包
        Materials = 3,          //材料
        Sprite = 4,             //精灵蛋
        Social = 5,             //社交 
        Other = 6,              //其他        //绿洲新增道具分类
        Food = 7,               //食物
        Lucky = 8,              //幸运收藏
        Tool = 9,               //养育工具
        God = 10,               //生财用具
        Native = 11,            //时令特产
        Max
    }
    public enum ItemBagFilter_Special : byte
    {
        Min = 0,

        All = 1,             //全部
        Ring = 2,            //情侣装扮        //翅膀等级与戒指等级合并成一个
        Badge = 3,           //特殊徽章
        Track = 4,           //特殊音效
        Motion_Walk = 5,        //漫步特效
        Motion_Run = 6,         //奔跑特效
        Motion_Fly = 7,         //飞行特效
        Max
    }
    /// <summary>
    /// Int-backed and zero-based, unlike the byte bag filters that reserve 0 for Min.
    /// </summary>
    public enum ItemWarehouseFilter : int
    {
        Seed = 0,           //种子
        Fertilizer = 1,     //化肥+药剂
        Fruit = 2,          //水果
        Vegetable = 3,      //蔬菜
        Cereal = 4,         //谷物
        Wood = 5,           //木头
        Furniture = 6,      //贵重物品//家具
        Max
    }
    public enum ItemBagFilter_Recent : byte
    {
        Min = 0,

        All = 1,                //全部
        Max
    }

    // EGeneID
    public enum EGeneID
    {
        None = 0,
        CoupleAction = 1,       //情侣动作
        DanceGroupBuildItem = 2,//舞团建设道具
        Title = 3,              //称号
        AddBeautify = 4,        //金光剂，银星露.....
        SpiritId = 5,           //光灵id
    }
    /// <summary>
    /// 背包物品一级类型
    /// </summary>
    public enum Item_1stType : byte
    {
        Equip = 0,      //装备物品
        Expendable = 1, //消耗物品
        BabyEquip = 2,  //婴儿服装
        Max,

        // The names the item code reads these under.
        Cloth = Equip,
        Jewelry = Equip,
        BabyToy = BabyEquip,
    }

    /// <summary>
    /// 背包一级物品的二级类型，这些类型的用途目前大多不明确
    /// </summary>
    public enum ItemExpendable_2ndType : byte
    {
        Social = 0, //社交消耗类
        Packet = 1,
        Material = 2,
        Present = 3,
        CurrencyCommon = 4,
        CurrencyOther = 5,
        ClothChip = 6,
        SpiritChip = 7,
        SpiritExp = 8,
        SpiritFood = 9,
        Other = 10,
        BabyFood = 11,
        BabyLucky = 12,
        BabyTool = 13,
        BabyGod = 14,
        BabyNative = 15, //时令特产
        GirlBenFashin = BabyNative,
        Hide  =16,//无限碎片
        BabyGift  = 17,
        Hide_Furniture = 19,//家具碎片
        Max
    }

    /// <summary>
    /// 背包一级类型为Equip时的2级类型
    /// </summary>
    public enum ItemCloth_3rdType : byte
    {
        Hair = 0,           //发型
        Head = Hair,
        Coat = 1,           //上装
        Pants = 2,          //下装
        Shoes = 3,          //鞋子
        /// <summary>
        /// Still numbered 4, so the values after it keep their numbers.
        /// </summary>
        All = 4,            //全身类服装        //废弃
        UpBody = 5,         //上半身
        AllBody = 6,        //全身一件式
        Top = 7,            //头饰
        LeftShoulder = 8,   //左悬挂
        RightShoulder = 9,  //右悬挂
        Wing = 10,          //翅膀
        Face = 11,          //面饰
        Necklace = 12,      //脖饰
        Tail = 13,          //尾饰
        LeftBangle = 14,    //左镯子
        RightBangle = 15,   //右镯子
        LeftHand = 16,      //左手饰
        RightHand = 17,     //右手饰
        Gloves = 18,        //手套
        Ring = 19,          //戒指
        Leglet = 20,        //腿饰
        Badge = 21,         //徽章
        Finish = 22,        //完成度
        Skin = 23,          //肌肤
        Socks = 24,         //袜子
        Vehicle = 25,       //坐骑
        Sp_LeftHand = 26,   //特殊左手饰
        Sp_RightHand = 27,   //特殊右手饰
        /// <summary>
        /// ColorCloth = 28 is followed by the track and motion slots 29..32, then Max = 33.
        /// </summary>
        ColorCloth = 28,    //服装颜色变化组

        Track = 29,         //音效
        Motion_Walk = 30,   //走路动作
        Motion_Run = 31,    //跑动动作
        Motion_Fly = 32,    //飞行动作

        Max
    }

    internal interface IClentDataProcesser
    {
        void RegisterMessage();
        void RemoveMessage();
        void ClearData();
        void Update();
    }

    public enum CheckInItemState
    {
        AlreadyCheckIn = 0,//已经签到
        CheckIn = 1,//能签到
        FillCheckIn = 2,//能补签
        Common = 3,//普通状态，不可签到，也不可补签
    }

    public enum Phone_OS : byte
    {
        None,
        Android,
        Ios,
    }

    public enum eSystemGuide
    {
        Min,
        NoteGuide,  //谱面引导
        Max
    }

    public enum eGuideStepCompleteByType
    {
        Normal,//等级条件
        Captain,//户长条件
    }

    public enum eMissionConditionProtocol
    {
        NoteGuide = 0, //谱面引导
        TravelCircle = 1,   //大世界环游
        Max
    }

    public enum eGroupAuthority
    {
        Min = 0,

        New = 1,    //新人
        Normal = 2, //普通
        Friend = 3, //亲友
        Captain = 4,//户长
        SQ = 5,     //社长
        All
    }

    public enum eRelationType
    {
        Min = 0,

        Stranger = 1,   //陌生人
        Friend = 2,     //好友
        RequestReceiver = 3,     //请求接收者
        RequestSender = 4,       //请求发送者
        Family = 5,     //亲友
        Master = 6,     //嫡系
        Branch = 7,     //旁系

        Max
    }

    public enum eFriendGroupType
    {
        /// <summary>
        /// Groups 1..3 are real. Values from 4 (Other) onward are used for the search view.
        /// </summary>
        Min = 0,// 1~3 分组   //4 跳转搜索去显示的

        Neighbour = 1,//邻居
        ChatFriend = 2,//聊天好友
        EmptyNest = 3,//亲友
        /// <summary>
        /// Implicit 4, then Ex = 5 and Max = 6.
        /// </summary>
        Other,
        Ex,

        Max

    }

    public enum eEnergyType
    {
        eEnergyType_Pray = 0, //祈祷中的能量
        eEnergyType_Men, //男星光力

        /// <summary>
        /// Max sits in the middle at 2. The members after it get 3 and up, e.g. eEnergyType_Women =
        /// 3, so a loop that stops at Max skips them.
        /// </summary>
        eEnergyType_Max,//

        eEnergyType_Women, //女星光力
        eEnergyType_PvP, // 'PvP' channel
        eEnergyType_PvE, // 'PvE' channel 
        eEnergyType_Command, //命盘
        eEnergyType_Faith, //信仰
        eEnergyType_Fortune,// 运势
        eEnergyType_God,  // 神父
        eEnergyType_Virgo,//圣女
        eEnergyType_Valkyrja,// 灵魂骑士

        eEnergyType_DemonKiller,//灭魔
    }

    //存的顺序别乱改
    public enum eFuncKey
    {
        /// <summary>
        /// Values are stored, so existing members keep their numbers. Add new keys just before
        /// Remind_Max.
        /// </summary>
        Remind_Faith = 0,
        Remind_Mezzanine,//命盘
        Remind_Arena,
        Remind_Phase,
        Remind_Group,
        Remind_Max,
    }

    public enum eAnnouncementIndex
    {
        Default = 0,
        Intimacy = 1,
        Activity = 2,
        _4_Lobby = 3,//目前只有大厅用了（这是策划的编号 我也不知道为什么会跳过2）
        /// <summary>
        /// Implicit 4..7, continuing from _4_Lobby = 3.
        /// </summary>
        _5_,
        _6_,
        _7_,
        _8_,
    }

    public enum eMapInfo
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid map.
        /// </summary>
        Lobby = 1,
        Home = 2,
        Dance = 3,
        DanceBattle = 4,
        Global = 5,
        FlopM_Choose = 6,
        Tower_Choose = 7,
        FlopM = 8,
        Tower = 9,
        GuildWar = 10,
    }
}
