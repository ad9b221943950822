using System;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The own player: the role's info, the server's clock, the function switches, the currency
    /// checks that every purchase goes through, and the requests that change the role.
    /// </summary>
    public partial class ClientPlayer : CSingleton<ClientPlayer>, IClentDataProcesser
    {
        public const int NickNameLengthLimit = 12;
        public const string s_Callback_OnRefreshLevel = "OnRefreshLevel";
        public const string s_Callback_OnRefreshNewFuncHandle = "OnRefreshNewFuncHandle";
        public const string Str_OnRefreshMoney = "OnRefreshMoney";
        public const string Str_GetOtherRoleInfo = "GetOtherRoleInfo";

        private RoleInfoData m_RoleInfo = new RoleInfoData();
        private Dictionary<uint, OtherPlayerInfo> m_OtherPlayers = new Dictionary<uint, OtherPlayerInfo>();
        private HashSet<EFunctionSwitch> m_ClosedSwitches = new HashSet<EFunctionSwitch>();

        // The server's time (seconds) at the last sync, and the local clock then.
        private int m_ServerTime;
        private float m_ServerTimeSavedAt;

        public RoleInfoData RoleInfo
        {
            get { return m_RoleInfo; }
        }

        /// <summary>
        /// The server's time now, in seconds: the last synced time plus what has passed since.
        /// </summary>
        public int SavedServerTime
        {
            get { return m_ServerTime + (int)(Time.realtimeSinceStartup - m_ServerTimeSavedAt); }
            set
            {
                m_ServerTime = value;
                m_ServerTimeSavedAt = Time.realtimeSinceStartup;
            }
        }

        public DateTime CurDtServerTime
        {
            get { return CommonFunc.ConvertIntDateTime((double)SavedServerTime); }
        }

        /// <summary>
        /// Day runs from 6:00 to 18:00 server time.
        /// </summary>
        public bool IsItDaytime()
        {
            int hour = CurDtServerTime.Hour;
            return hour >= 6 && hour < 18;
        }

        // Levels before and after the last level change.
        public ushort OriginLevel { get; private set; }
        public ushort NowLevel { get; private set; }
        public ushort OldLevel { get { return OriginLevel; } }
        public ushort NewLevel { get { return NowLevel; } }

        public uint TotalAptUpperLimit { get; private set; }
        public bool IsFirstEnterWorldMap { get; set; }
        public bool IsInWordMap { get; set; }
        public bool IsShowMountAnim { get; set; }
        public uint CurSetHorseCardID { get; private set; }
        public CurrDressedUp GetCurrDressedUp { get; private set; }
        public List<HeadFramData> AllHeadFrame { get; private set; }
        public List<PopularityRankData> RankData { get; private set; }

        // Growth line: the function whose reward is next, and the rewards taken and not taken.
        public uint GrowthLineFuncId { get; private set; }
        public bool GrowthLineGetAll { get; private set; }
        public List<uint> GrowthLineGetRewardFuncIds { get; private set; }
        public List<uint> GrowthLineUnGetRewardFuncIds { get; private set; }

        public ClientPlayer()
        {
            IsFirstEnterWorldMap = true;
            TotalAptUpperLimit = 100;
            GetCurrDressedUp = new CurrDressedUp();
            AllHeadFrame = new List<HeadFramData>();
            RankData = new List<PopularityRankData>();
            GrowthLineGetRewardFuncIds = new List<uint>();
            GrowthLineUnGetRewardFuncIds = new List<uint>();
        }

        #region IClentDataProcesser
        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgRoleInfo(OnPushMsgRoleInfo);
            Common.AppInterface.ClientHandle.RegPushMsgUpdateRoleMoney(OnPushMsgUpdateRoleMoney);
            Common.AppInterface.ClientHandle.RegPushMsgUpdateRoleExp(OnPushMsgUpdateRoleExp);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RemoveRoleInfoRegisterMsg();
        }

        public void ClearData()
        {
            m_RoleInfo = new RoleInfoData();
            m_OtherPlayers.Clear();
            m_ClosedSwitches.Clear();
            IsFirstEnterWorldMap = true;
            IsInWordMap = false;
        }

        public void Update()
        {
        }
        #endregion

        #region 服务器推送
        private void OnPushMsgRoleInfo(GameMsg_S2C_RoleInfo msg)
        {
            RoleInfoData info = m_RoleInfo;
            info.RoleID = msg.m_nRoleID;
            info.SereverID = msg.m_nServerID;
            info.RoleName = msg.m_strRoleName;
            info.RoleSex = (Sex_Type)msg.m_nSex;
            info.ModelID = msg.m_nModelID;
            info.Level = msg.m_nLevel;
            info.Exp = msg.m_nExp;
            info.VipLevel = msg.m_nVipLevel;
            info.GoldCount = msg.m_nGold;
            info.PtCount = msg.m_nPt;
            info.GemCount = msg.m_nGem;
            info.HomeCoinCount = msg.m_nHomeCoin;
            info.Apt = msg.m_nApt;
            info.HeadFrame = msg.m_nHeadFrame;
            info.NameColorItemID = msg.m_nNameColorItemID;
            info.Birthday = msg.m_strBirthday;
            info.City = msg.m_strCity;
            info.Signature = msg.m_strSignature;
            info.Mood = msg.m_nMood;
            info.Popularity = msg.m_nPopularity;
            info.Wealth = msg.m_nWealth;
            OriginLevel = NowLevel = info.Level;
            SavedServerTime = (int)msg.m_nServerTime;
            m_ClosedSwitches.Clear();
            for (int i = 0; i < msg.m_listClosedSwitch.Count; i++)
            {
                m_ClosedSwitches.Add((EFunctionSwitch)msg.m_listClosedSwitch[i]);
            }
            Messenger.Broadcast("OnCreateRoleSuc");
        }

        private void OnPushMsgUpdateRoleMoney(GameMsg_S2C_UpdateRoleMoney msg)
        {
            m_RoleInfo.GoldCount = msg.m_nGold;
            m_RoleInfo.PtCount = msg.m_nPt;
            m_RoleInfo.GemCount = msg.m_nGem;
            m_RoleInfo.HomeCoinCount = msg.m_nHomeCoin;
            Messenger.Broadcast(Str_OnRefreshMoney);
        }

        private void OnPushMsgUpdateRoleExp(GameMsg_S2C_UpdateRoleExp msg)
        {
            m_RoleInfo.Exp = msg.m_nExp;
            if (msg.m_nLevel != m_RoleInfo.Level)
            {
                OriginLevel = m_RoleInfo.Level;
                NowLevel = msg.m_nLevel;
                m_RoleInfo.Level = msg.m_nLevel;
                Messenger<ushort, ushort>.Broadcast(s_Callback_OnRefreshLevel, OriginLevel, NowLevel);
            }
        }
        #endregion

        #region 功能开关
        /// <summary>
        /// A function is open unless the server listed its switch as closed.
        /// </summary>
        public bool isSystemOpen(EFunctionSwitch type)
        {
            return !m_ClosedSwitches.Contains(type);
        }
        #endregion

        #region 货币
        public uint GetCurrencyCount(MallCurrencyType type)
        {
            switch (type)
            {
                case MallCurrencyType.MallCurrencyType_Gem:
                    return m_RoleInfo.GemCount;
                case MallCurrencyType.MallCurrencyType_Pt:
                    return m_RoleInfo.PtCount;
                case MallCurrencyType.MallCurrencyType_Gold:
                    return m_RoleInfo.GoldCount;
                case MallCurrencyType.MallCurrencyTYpe_Courtyard:
                    return m_RoleInfo.HomeCoinCount;
                default:
                    return 0;
            }
        }

        public bool CheckCurrencyEnough(MallCurrencyType type, uint price)
        {
            return GetCurrencyCount(type) >= price;
        }

        public bool CheckIsEnoughCurrency(MallCurrencyType type, uint price)
        {
            return CheckCurrencyEnough(type, price);
        }

        /// <summary>
        /// Items that serve as a currency are counted in the bag.
        /// </summary>
        public bool CheckItemCurrencyEnough(uint itemID, uint price)
        {
            return CSingleton<ClientItem>.Singleton.GetItemAllCount(itemID) >= price;
        }

        /// <summary>
        /// True when the currency covers the price. Else the player is told, and for gems (with
        /// showBuy) asked whether to go to the recharge window.
        /// </summary>
        public bool CheckCurrencyEnoughAndTurnBuy(MallCurrencyType type, uint price, bool showBuy = true)
        {
            if (CheckCurrencyEnough(type, price))
            {
                return true;
            }
            if (type == MallCurrencyType.MallCurrencyType_Gem && showBuy)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("钻石不足，是否前往充值？"), () =>
                {
                    UIManager.ShowUISync(UIFlag.ui_vip);
                }, null);
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById("MallReturn_5");
            }
            return false;
        }

        /// <summary>
        /// Pays a price with points first and gems for what the points don't cover; gives what
        /// each currency would pay, and whether both together are enough.
        /// </summary>
        public bool CheckPtAndGemIsEnough(uint price, out uint needPt, out uint needGem)
        {
            return SplitPrice(m_RoleInfo.PtCount, price, out needPt, out needGem);
        }

        /// <summary>
        /// Pays a price with gold first and gems for what the gold doesn't cover.
        /// </summary>
        public bool CheckGoldAndGemIsEnough(uint price, out uint needGold, out uint needGem)
        {
            return SplitPrice(m_RoleInfo.GoldCount, price, out needGold, out needGem);
        }

        private bool SplitPrice(uint first, uint price, out uint needFirst, out uint needGem)
        {
            needFirst = Math.Min(first, price);
            needGem = price - needFirst;
            return m_RoleInfo.GemCount >= needGem;
        }
        #endregion

        #region 其他玩家
        public OtherPlayerInfo GetOtherPlayerInfo(uint roleID)
        {
            OtherPlayerInfo info;
            m_OtherPlayers.TryGetValue(roleID, out info);
            return info;
        }

        /// <summary>
        /// Asks the server for a player's profile; the answer is kept and broadcast as
        /// "GetOtherRoleInfo".
        /// </summary>
        public void GetOtherPlayerInfoAsync(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgGetOtherPlayerInfo(roleID, (GameMsg_S2C_GetOtherPlayerInfoRes r) =>
            {
                OtherPlayerInfo info = r.m_Info;
                if (info == null)
                {
                    return;
                }
                m_OtherPlayers[info.RoleID] = info;
                Messenger<OtherPlayerInfo>.Broadcast(Str_GetOtherRoleInfo, info);
            });
        }
        #endregion

        #region 角色请求
        public void SendMsgCreateRole(string roleName, byte sex)
        {
            Common.AppInterface.ClientHandle.SendMsgCreateRole(roleName, sex, (GameMsg_S2C_CreateRoleRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    Messenger<string>.Broadcast("OnCreateRoleFailed", r.m_nMsgCode.ToString());
                }
            });
        }

        public void SendMsgChangeNickName(string name, bool useCard)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeRoleName(name, useCard, (GameMsg_S2C_ChangeRoleNameRes r) =>
            {
                if (r.m_nResult == (byte)ChangeRoleNameResult.Success)
                {
                    m_RoleInfo.RoleName = name;
                }
                Messenger<byte>.Broadcast("OnChangeRoleNameRes", r.m_nResult);
            });
        }

        public void SendMsgChangeBirthday(GameMsg_C2S_ChangeBirthday msg)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeBirthday(msg, (r) =>
            {
                m_RoleInfo.Birthday = string.Format("{0}-{1}-{2}", msg.m_szYear, msg.m_szMonth, msg.m_szDay);
            });
        }

        public void SendMsgChangeCity(GameMsg_C2S_ChangeRoleCity msg)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeRoleCity(msg, (r) => { m_RoleInfo.City = msg.m_strChangeCity; });
        }

        public void SendMsgChangeSignature(GameMsg_C2S_ChangeSignature msg)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeSignature(msg, (r) => { m_RoleInfo.Signature = msg.m_strChangeSignature; });
        }

        public void SendMsgChangeMood(byte mood)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeMood(mood, (r) => { m_RoleInfo.Mood = mood; });
        }

        public void SendMsgChangeHeadFrame(uint headFrame)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeHeadFrame(headFrame, (r) => { m_RoleInfo.HeadFrame = (ushort)headFrame; });
        }

        public void SendMsgChangeTheme(uint theme)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeTheme(theme, (r) => { GetCurrDressedUp.m_nTheme = theme; });
        }

        public void SendMsgChangeBackground(uint background)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeBackground(background, (r) => { GetCurrDressedUp.m_nBackground = background; });
        }

        public bool IsHaveDressedUp(uint id)
        {
            return id == 0 || CSingleton<ClientItem>.Singleton.GetItemAllCount(id) > 0;
        }

        public void SendMsgSetHorseCardID(uint cardID)
        {
            Common.AppInterface.ClientHandle.SendMsgSetHorseCardID(cardID, (r) => { CurSetHorseCardID = cardID; });
        }

        public void OnChangeNameColorChangeState(uint itemID)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeNameColor(itemID, (r) => { m_RoleInfo.NameColorItemID = itemID; });
        }

        public bool isActivatedFlyItem(uint itemID)
        {
            return m_ActivatedFlyItems.Contains(itemID);
        }
        private HashSet<uint> m_ActivatedFlyItems = new HashSet<uint>();

        public void SendMsgActivateFlightItem(uint itemID)
        {
            Common.AppInterface.ClientHandle.SendMsgActivateFlightItem(itemID, (r) => { m_ActivatedFlyItems.Add(itemID); });
        }

        public void SendMsgGetPopularityRank()
        {
            Common.AppInterface.ClientHandle.SendMsgGetPopularityRank((GameMsg_S2C_GetPopularityRankRes r) =>
            {
                RankData = r.m_listRank;
                Messenger.Broadcast("OnGetPopularityRank");
            });
        }

        /// <summary>
        /// The growth line rewards: the ones taken, and the next function whose reward is due.
        /// </summary>
        public void SendMsgGetGrowthLineInfo(Action onRet)
        {
            Common.AppInterface.ClientHandle.SendMsgGetGrowthLineInfo((GameMsg_S2C_GetGrowthLineInfoRes r) =>
            {
                GrowthLineGetRewardFuncIds = r.m_listGetReward;
                GrowthLineUnGetRewardFuncIds = r.m_listUnGetReward;
                GrowthLineFuncId = GrowthLineUnGetRewardFuncIds.Count > 0 ? GrowthLineUnGetRewardFuncIds[0] : 0;
                GrowthLineGetAll = GrowthLineUnGetRewardFuncIds.Count == 0;
                if (onRet != null)
                    onRet();
            });
        }

        public void SendMsgGetGrowthLineReward(uint funcId, Action<uint> onRet)
        {
            Common.AppInterface.ClientHandle.SendMsgGetGrowthLineReward(funcId, (GameMsg_S2C_GetGrowthLineRewardRes r) =>
            {
                if (r.m_nResult != 0)
                    return;
                GrowthLineUnGetRewardFuncIds.Remove(funcId);
                if (!GrowthLineGetRewardFuncIds.Contains(funcId))
                    GrowthLineGetRewardFuncIds.Add(funcId);
                GrowthLineFuncId = GrowthLineUnGetRewardFuncIds.Count > 0 ? GrowthLineUnGetRewardFuncIds[0] : 0;
                GrowthLineGetAll = GrowthLineUnGetRewardFuncIds.Count == 0;
                if (onRet != null)
                    onRet(funcId);
            });
        }

        /// <summary>
        /// Tells the SDK who plays (on entering the game and on creating a role).
        /// </summary>
        public void DraritoSDKSendUserInfo(string eventName)
        {
            DraritoSDKManager.Singleton.SendUserInfo(eventName, m_RoleInfo.RoleID.ToString(), m_RoleInfo.RoleName,
                m_RoleInfo.Level.ToString(), m_RoleInfo.SereverID.ToString(), m_RoleInfo.VipLevel.ToString());
        }
        #endregion
    }
}
