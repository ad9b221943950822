/// <summary>
/// Single row of global tuning constants that many systems read.
/// </summary>
[System.Serializable]
public class Item_t_common
{
    public uint f_CommonID; //通用编号
    public string f_QualityWeight; //品质类型权重
    public uint f_FriendLimit; //好友上限
    public uint f_MailLimit; //邮件上限
    public uint f_AngelFreeTimes; //祈祷赏金：每日免费累计次数
    public uint f_AngelCD; //祈祷赏金：每次祈祷间隔
    public uint f_AngelRewardTimes; //祈祷赏金：领取奖励所需次数
    public uint f_AngelRefreshCycle; //祈祷赏金：刷新次数，（每次祈祷最多刷新次数）
    public uint f_SpiritFreeTimes; //妖精赏金：每日免费领取次数
    public uint f_SpiritCD; //妖精赏金：领取间隔
    public uint f_SpiritRewardTimes; //妖精赏金：领取奖励次数
    public uint f_SpiritlRefreshCycle; //妖精赏金：刷新次数
    /// <summary>
    /// Weight divided by 10000, for example 2500 gives 0.25.
    /// </summary>
    public uint f_StarSandSpirit; //星沙洗髓液：除以10000得获得的权重
    /// <summary>
    /// Weight divided by 10000, for example 500 gives 0.05.
    /// </summary>
    public uint f_BossDropSpirit; //BOSS掉落神兽：除以10000得获得的权重
    public uint f_ChartItemID; //定制疯狂热歌海报
    public uint f_ChartItemNum; //定制疯狂热歌海报
    public uint f_NaturalGrowthLimit; //满体能自然增长上限
    public uint f_MaxLimit; //体能上限
    public uint f_ReversionFrequency; //体能恢复频率（每X秒）
    /// <summary>
    /// Holds a list of prices. The first click shows the first value, the second click shows the
    /// next.
    /// </summary>
    public string f_RetainPrice; //点击付费体能最高上限时的价格，每次点击出现的价格，（第一次显示x，第二次显示y，
    /// <summary>
    /// First refresh is free, the second costs x, and every later one costs y.
    /// </summary>
    public string f_RefreshExchangePrice; //刷新兑换奖励的价格，第一次免费，第二次显示x，第三次显示y，最后都是显示y
    public uint f_RefreshLimit; //兑换刷新上限
    public uint f_PKVictoryPoints; //舞曲竞技胜利获得积分
    public uint f_PKFailurePoints; //舞曲竞技失败获得积分
    public string f_NoonTime; //舞曲竞技，中午12:00
    public string f_NightTime; //舞曲竞技，晚上20:30
    public string f_SeasonSettlementTime; //舞曲竞技赛季结算时间
    public uint f_SpiritSatietyLimit; //神兽饱食度上限
    public uint f_SpiritExpGold; //神兽经验兑换钻饼比例
    public uint f_TestPayTimes; //测试服付费增幅倍数
    public uint f_ChangeLuckTimes; //转运符倍数
    public uint f_DekaronPayTimes; //迪卡龙付费增幅倍数
    public uint f_AngelBoxPayTimes; //天使宝箱付费增幅倍数
    public uint f_DevilBoxPayTimes; //恶魔宝箱付费增幅倍数
    public uint f_SportsMeetingPayTimes; //运动会付费增幅倍数
    public uint f_SlotMachinesPayTimes; //老虎机付费增幅倍数
    public uint f_MagicEyeNum; //魔眼道具所加的基础魔眼值
    public uint f_MagicUnitAccelerateTime; //修魔器进阶秒数
    public uint f_SpiritExchangeRefresh; //神兽兑换刷新上限(系统刷新)
    public uint f_SpiritMagicDuration; //神兽魔化持续时间
    public uint f_DanceLoversValue; //情侣舞蹈玩家默契值
    /// <summary>
    /// Rule is rapport divided by 150, times 1.3. For example, 300 gives 2.6.
    /// </summary>
    public uint f_HatchDiscount; //孵蛋现价（规则：默契值/150*1.3）
    public uint f_PhotoNum; //合影相框次数
    public uint f_LoversLevelOfMarry; //默契度等级达到多少级才允许求婚
    public uint f_DivorceCostType; //离婚消耗数据类型
    public uint f_DivorceCostNum; //离婚消耗数量
    public string f_DC_Sign; //离婚符号
    public uint f_DailyGoldLimit; //每日钻饼累计产出值封顶
    public uint f_DailyExpLimit; //每日热度累计产出值封顶
    public uint f_SongCollectionLimit; //可累计收歌上限
    public uint f_CreateTeamCost; //创建家族所需钻饼
    public uint f_ChangeTeamNameCost; //更改家族名字所需钻饼
    public uint f_NoticeNum; //家族公告最大字数
    public uint f_SpeakLevelLimit; //发言等级限制
    public uint f_SpeakCD; //发言CD(秒)
    public uint f_SpeakTimesLimit; //发言次数限制
    public uint f_ProhibitSpeakTimes; //禁言累计次数
    public string f_LikeReward; //家族成员互相赞一次获得的奖池
    public uint f_DailySongTimes; //每日歌曲累计收藏上限
    public uint f_DayOfOldPlayer; //注册日期小于等于多少天为老玩家（天）
    public uint f_LevelLimitOfAmb; //入睡/Get Up限制等级
    public uint f_MedalNumLimit; //勋章每日获得数量上限
    public uint f_EncounterNum; //每天使用彩虹糖数量
    /// <summary>
    /// Used as an upper bound: times at or below this value match.
    /// </summary>
    public uint f_EncounterTime1; //推荐时间1，选择使用彩虹糖的时间等于或小于
    /// <summary>
    /// Used as a lower bound: times at or above this value match.
    /// </summary>
    public uint f_EncounterTime2; //推荐时间2，选择使用彩虹的时间大于和等于
    public uint f_EncounterTime_Duration; //彩虹糖推荐持续时间
    public uint f_EncounterTime_CD; //彩虹糖CD
    public uint f_GetDice; //掷骰子活动规定次数（累积充值金额）
    public uint f_LevelOfOldPlayer; //等级小于等于多少级为老玩家
    public uint f_DurationOfOldPlayer; //游戏时长小于等于多少小时为老玩家
    public uint f_CPQuestNum; //情侣任务-限时每日领取次数
    public uint f_LoveValueLimit; //达到这个亲密值度可以口令邀请
    public uint f_MessagesLimit; //脑洞交流每天留言上限
    public uint f_VipLevelAntiKick; //达到这个vip等级不会被踢出房间
    public uint f_DanceWeeklyCon; //舞团周活跃 值的计算
    public uint f_InvitationTicketsLimit; //本周可发放邀请票上限
    public uint f_StarlightLevelPurchaseLimit; //等于或低于可购买
    public uint f_LittleLuck; //小幸运多少分钟触发
    public uint f_SuperLuck; //大幸运在多少分钟内投喂3次
    public uint f_LeaderOutlineTime; //舞团长离线时长达到100天自动交出权力
    public uint f_DanceGroupVotingDay; //舞团投票时间
    public uint f_FamilyQuestNum; //舞团任务-限时每日领取次数
    /// <summary>
    /// Shown while the player level is at or below this value, hidden above it.
    /// </summary>
    public uint f_GrowthLineInvalidLevel; //成长线开启后失效等级。小于等于会显示，大于会消失
    public uint f_VipLevelSend; //达到这个vip等级限时活动会送钻饼
    public uint f_SpiritGatherNum; //在线采集活动，神兽聚集次数
    public uint f_CoupleInfoStateCD; //情侣信息状态显示不在线时间间隔 单位：秒
    public uint f_NewPlayerTitleID; //新手称号，管理后台一件奖池添加重置新手称号
}


/// <summary>
/// Holder for the global constants table. Singleton is null until loading finishes.
/// </summary>
public class Config_t_common : UnityEngine.ScriptableObject
{
    public Item_t_common[] Array;
    public static Config_t_common Singleton
    {
        get;
        private set;
    }
    public static void Init()
    {
        LoadFromBundle();
    }
    static void LoadFromBundle()
    {
        // Bundle path of the exported constants asset.
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_common.u");
        item.Load(delegate ()
        {
            // A type mismatch leaves Singleton null.
            Singleton = item.AssetObj as Config_t_common;
        });
    }
}
