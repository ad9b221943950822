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

        // Null until the server sends the role's data, which the loading of the world waits for.
        private RoleInfoData m_RoleInfo;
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
            get { return CommonFunc.ConvertIntDateTime(SavedServerTime); }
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
            Common.AppInterface.ClientHandle.RegPushMsgRequireCreateRole(OnPushMsgRequireCreateRole);
            RegisterRequestMessage();
            Messenger.AddListener("OnRefreshVIPInfo", OnRefreshVIPInfo);
        }

        public void RemoveMessage()
        {
            RemoveRequestMessage();
            Messenger.RemoveListener("OnRefreshVIPInfo", OnRefreshVIPInfo);
        }

        public void ClearData()
        {
            m_RoleInfo = null;
            m_OtherPlayers.Clear();
            m_ClosedSwitches.Clear();
            IsFirstEnterWorldMap = true;
            IsInWordMap = false;
        }

        public void Update()
        {
        }

        // The server's updates and the role's requests (ClientPlayer.Requests.cs).
        partial void RegisterRequestMessage();
        partial void RemoveRequestMessage();
        #endregion

        #region 服务器推送
        /// <summary>
        /// The role's data, after login or role creation: the role is there, and the game goes on
        /// with "OnCreateRoleSuc".
        /// </summary>
        private void OnPushMsgRoleInfo(GameMsg_S2C_RoleInfo msg)
        {
            if (m_RoleInfo == null)
            {
                m_RoleInfo = new RoleInfoData();
            }
            RoleInfoData info = m_RoleInfo;
            info.RoleID = msg.m_nRoleID;
            ServerData server = ClientServer.Singleton.GetSelectServer();
            info.SereverID = server != null ? server.id : 0;
            info.RoleName = msg.m_strRoleName;
            info.RoleSex = (Sex_Type)msg.m_nSex;
            info.ModelID = msg.m_nModelID;
            info.Level = msg.m_nLevel;
            info.Exp = msg.m_nExp;
            info.VipLevel = msg.m_nVipLevel;
            info.PtCount = msg.m_nPtCount;
            info.GoldCount = msg.m_nGoldCount;
            info.GemCount = msg.m_nGemCount;
            OriginLevel = NowLevel = info.Level;
            SavedServerTime = msg.m_nServerTime;
            Messenger.Broadcast("OnCreateRoleSuc");
        }

        /// <summary>
        /// The account has no role on this server yet: the role is made first.
        /// </summary>
        private void OnPushMsgRequireCreateRole(GameMsg_S2C_RequireCreateRole msg)
        {
            Messenger.Broadcast(BaseEvent.OnRequireCreateRole);
        }

        // The VIP level follows ClientVIP's, which the server pushes.
        private void OnRefreshVIPInfo()
        {
            m_RoleInfo.VipLevel = ClientVIP.Singleton.VIPLevel;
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
        /// True when the currency covers the price. Else, short of gems, the recharge tips window
        /// opens with what is missing (unless turnBuy is off); short of another currency, the
        /// player is told.
        /// </summary>
        public bool CheckCurrencyEnoughAndTurnBuy(MallCurrencyType type, uint price, bool turnBuy = true)
        {
            uint have = GetCurrencyCount(type);
            if (have >= price)
            {
                return true;
            }
            if (type == MallCurrencyType.MallCurrencyType_Gem && turnBuy)
            {
                UIManager.ShowUISync(UIFlag.ui_rechrage_tips, new CurGemInfo() { hasGemCount = have, needGemCount = price - have });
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

        #endregion

        #region 角色请求
        /// <summary>
        /// Creates the role with the picked model; models 1 and 2 are male, the others female.
        /// </summary>
        public void SendMsgCreateRole(string roleName, byte modelID)
        {
            GameMsg_C2S_CreateRole msg = new GameMsg_C2S_CreateRole();
            msg.m_strRoleName = roleName;
            msg.m_nModelID = modelID;
            msg.m_nSex = (byte)(modelID == 1 || modelID == 2 ? Sex_Type.Boy : Sex_Type.Girl);
            Common.AppInterface.ClientHandle.SendMsgLoginSystemCreateRole(msg, (GameMsg_S2C_CreateRoleResult r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    Messenger<string>.Broadcast("OnCreateRoleFailed", r.m_nMsgCode.ToString());
                }
            });
        }

        public bool IsHaveDressedUp(uint id)
        {
            return id == 0 || CSingleton<ClientItem>.Singleton.GetItemAllCount(id) > 0;
        }

        public bool isActivatedFlyItem(uint itemID)
        {
            return m_ActivatedFlyItems.Contains(itemID);
        }
        private HashSet<uint> m_ActivatedFlyItems = new HashSet<uint>();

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
