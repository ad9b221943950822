/*
 * Keeps the client's copy of the player's VIP state, recharge status and month-card records. It is
 * filled by server pushes and replies that RegisterMessage hooks up; RemoveMessage and ClearData
 * undo them. Charge asks the server to check a recharge, then passes the order to the payment SDK.
 * The later charge-result push goes to OnUpdateChargeRes, which updates flags, sends analytics,
 * refreshes windows and calls Lua activity hooks through OnChargeFinished. Daily and month-card
 * reward checks compare stored timestamps with server time, using a 05:00 reset. Changes are
 * announced through Messenger broadcasts such as "OnRefreshVIPInfo" and "OnRefreshRechargeInfo".
 */
using Analysis;
using Common;
using static Common.AppInterface;
using Common.Messenger;
using Modules.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using XLua;

namespace ClientData
{
    public class ClientVIP : CSingleton<ClientVIP>, IClentDataProcesser
    {
        //VIP充值活动ID
        public static uint ActLittleActRechargeID = 4001;
        /// <summary>
        /// OnChargeFinished uses this type together with ActLittleActRechargeID. A recharge row
        /// must match both values, and Lua must be enabled, to play the lucky-everyday buy
        /// animation.
        /// </summary>
        public static uint ActLittleActRechargeType = 4;

        /// <summary>
        /// This ID and the type below form the growth-fund pair, which OnChargeFinished checks in
        /// the same way before calling the growth-fund window's OnChargeSucceed.
        /// </summary>
        public static uint ActGrowthFundRechargeID = 4009;
        public static uint ActGrowthFundRechangetype = 5;

        /// <summary>
        /// This stays null until the first UpdateVIPInfo push, and UpdateVIPInfo reads that null to
        /// tell the first push from later ones.
        /// </summary>
        CVIPUpdateInfo m_VIPInfo;
        private string m_tdpayConfig;
        public CVIPUpdateInfo VIPInfo
        {
            get
            {
                // An empty info object is created so that callers never get null. Reading VIPInfo
                // before the first push therefore makes m_VIPInfo non-null, and UpdateVIPInfo then
                // does not treat the next push as the first.
                if (m_VIPInfo == null)
                {
                    UnityEngine.Debug.LogWarning("Vip info not init, msg is: GameMSG_S2C_UpdateVIPInfo");
                    m_VIPInfo = new CVIPUpdateInfo();
                }
                return m_VIPInfo;
            }
        }

        public bool IsHideVIP { get { return VIPInfo.m_bHideVIP; } }

        public byte VIPLevel { get { return VIPInfo.m_nLevel; } }

        /// <summary>
        /// Level 0 means the player is not a VIP; any level of 1 or above counts.
        /// </summary>
        public bool IsVIP { get { return VIPLevel > 0; } }

        public Item_t_vip Config
        {
            get
            {
                return Config_t_vip.Singleton.GetConfig(VIPLevel);
            }
        }

        /// <summary>
        /// This reads the last row of the VIP table as the top level. An empty table throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int MaxPhotoCount
        {
            get
            {
                return (int)Config_t_vip.Singleton.Array[Config_t_vip.Singleton.Array.Length - 1].f_PhotoNum;
            }
        }

        /// <summary>
        /// This takes the VIP number from the last row of the VIP table, the same row MaxPhotoCount
        /// reads.
        /// </summary>
        public static uint MaxVIPLevel
        {
            get
            {
                return Config_t_vip.Singleton.Array[Config_t_vip.Singleton.Array.Length - 1].f_VIP;
            }
        }

        //充值状态
        public List<uint> ListChargeID
        {
            // Holds the recharge IDs already bought. It is null until the GetChargeInfo reply
            // arrives or OnUpdateChargeRes adds the first ID.
            get;
            private set;
        }
        //0不能领取、1可以领取首充（没充值前）、2可以领取新手礼包（有充值）
        public byte RewardType
        {
            // GetChargeInfo, OnUpdateChargeRes and ReceiveFirstChargeReward set this from server
            // values.
            get;
            private set;
        }
        public bool CanGetFirstChargeReward
        {
            get
            {
                return RewardType == 1;
            }
        }
        public bool CanGetNewGiftReward
        {
            get
            {
                return RewardType == 2;
            }
        }

        /// <summary>
        /// The first recharge row with an ID from 1000 up to, but not including, 2000 decides the
        /// result. For example, rows 5 and 1003, where 1003 has GsType 2, give true. With no such
        /// row this throws.
        /// </summary>
        public static bool IsDianKa
        {
            get
            {
                for (int i = 0; i < Config_t_Recharge.Singleton.Array.Length; i++)
                {
                    var temp = Config_t_Recharge.Singleton.Array[i];
                    if (temp.f_ID >= 1000 && temp.f_ID < 2000)
                    { return temp.f_GsType == 2; }
                }
                throw new InvalidOperationException("Only id of 1000 to 2000 will show in client.");
            }
        }
        /// <summary>
        /// Set from the charge-info reply, and set to true when a charge of GsType 2 succeeds.
        /// </summary>
        public bool DianKaHasCharged
        {
            get;
            private set;
        }

        /// <summary>
        /// Set from the charge-info reply, and set to true when a charge push carries RewardType 1.
        /// </summary>
        public bool HasCharged
        {
            get;
            private set;
        }
        public bool HasGiftCharged
        {
            get;
            private set;
        }

        // 月卡
        Dictionary<byte, uint> m_monthCardInfo = null;
        /// <summary>
        /// m_monthCardInfo maps a card ID to its expiry timestamp, and this map holds reward ID to
        /// last-claim timestamp. Only month-card pushes and replies fill them.
        /// </summary>
        Dictionary<byte, uint> m_monthCardRewardRecord = null;

        /// <summary>
        /// This is always false here, and Charge sends it to the server's charge check.
        /// </summary>
        private bool IsIOS
        {
            get
            {
                return false;

            }
        }
        /// <summary>
        /// This is the advertising ID from ClientLogin, with a fixed fallback when that is empty.
        /// It goes both to the server check and to the SDK payment.
        /// </summary>
        private string DeviceID
        {
            get
            {
                if (string.IsNullOrEmpty(CSingleton<ClientLogin>.Singleton.adid))
                {
                    return "drarito_pc_account";
                }
                return CSingleton<ClientLogin>.Singleton.adid;
            }
        }
        /// <summary>
        /// Invoked with true at the end of each successful charge push.
        /// </summary>
        public Action<bool> VIPCardEvent;
        #region Register, remove, clear, update
        /// <summary>
        /// The charge state is only fetched after a role is created, through the "OnCreateRoleSuc"
        /// message.
        /// </summary>
        public void RegisterMessage()
        {
            ClientHandle.RegPushMsgUpdateVIPInfo(UpdateVIPInfo);
            ClientHandle.RegUpdateChargeRes(OnUpdateChargeRes);
            ClientHandle.RegisterMsg_UpdateActivityCardInfo(UpdateMonthCardInfo);
            ClientHandle.RegPushMsgSendVIPGiftReward(SendVIPGiftReward);
            Messenger.AddListener("OnCreateRoleSuc", GetChargeInfo);
        }
        public void RemoveMessage()
        {
            ClientHandle.RemoveAllVIPPushRegisterMsg();
            Messenger.RemoveListener("OnCreateRoleSuc", GetChargeInfo);
        }
        /// <summary>
        /// Only the VIP info and card expiries are reset. The reward records and charge flags are
        /// kept, and the next UpdateVIPInfo push counts as the first again.
        /// </summary>
        public void ClearData()
        {
            m_VIPInfo = null;

            m_monthCardInfo = null;
        }
        public void Update()
        {

        }
        #endregion

        #region Auto open charge wnd
        public void ShowTimesNotEnough()
        {
            // OK leads to OpenChargeWnd; Cancel does nothing.
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("次数已用完，提升VIP等级可增加次数。\n是否前去提升VIP等级？"), OpenChargeWndOk, null);
        }
        private void OpenChargeWndOk()
        {
            OpenChargeWnd();
        }
        #endregion

        #region Event proc


        void UpdateVIPInfo(GameMSG_S2C_UpdateVIPInfo msg)
        {
            // The first push after start or ClearData sends the SDK an enter-game or create-role
            // event. Later pushes only refresh the top UI, and only when the level changed.
            bool bFirst = m_VIPInfo == null;
            int oldLevel = m_VIPInfo != null ? m_VIPInfo.m_nLevel : 0;

            m_VIPInfo = msg.m_VIPInfo;

            Messenger.Broadcast("OnRefreshVIPInfo");
            if (bFirst)
            {
                if (CSingleton<ClientLogin>.Singleton.IsDirectEnterGame)
                {
                    CSingleton<ClientPlayer>.Singleton.DraritoSDKSendUserInfo(GameConfig.Event_EnterGame);
                }
                else
                {
                    CSingleton<ClientPlayer>.Singleton.DraritoSDKSendUserInfo(GameConfig.Event_CreateRole);
                }
            }
            else
            {
                if (oldLevel != m_VIPInfo.m_nLevel)
                {
                    Messenger.Broadcast("RefreshLocalPlayerTopUI");
                }
            }
        }
        void SendVIPGiftReward(GameMsg_S2C_SendVIPGiftReward msg)
        {
            // An empty reward list opens no window.
            if (msg.m_Rewards.Count > 0)
            {
                UI_ItemRewardWnd.Create(msg.m_Rewards, UIFlag.none);
            }
        }
        #endregion
        #region Hide VIP
        public void SendMsgSetHideVIP(bool isHide)
        {
            // No request is sent when the flag already matches. The local flag changes only when
            // the server answers with code 0.
            if (VIPInfo.m_bHideVIP != isHide)
            {
                UIMessageMgr.ShowMsgWait(true, "");

                ClientHandle.SendMsgHideVIP(isHide, (res) =>
                {
                    UIMessageMgr.ShowMsgWait(false, "");
                    if (res.m_nMsgCode != 0)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.m_nMsgCode.ToString()));
                    }
                    else
                    {
                        this.VIPInfo.m_bHideVIP = res.m_bHideVIP;
                    }
                });
            }
        }
        #endregion

        #region Daily Reward
        public void TryOpenDailyRewardWnd()
        {
            int days;
            CanGetVipDailyReward reason;
            string strReason;
            // The days and reasons are not used here. On success the daily reward window opens and
            // is also queued among the windows shown at first login.
            if (CanGetDailyReward(VIPInfo.m_nLevel, out days, out reason, out strReason))
            {
                UIManager.ShowUISync(UIFlag.ui_vip, UIFlag.ui_vip_daily_reward, UIFlag.ui_world);

                CSingleton<GameLogic>.Singleton.AddFirstLoginShowWnds(UIFlag.ui_vip_daily_reward);
            }
        }
        /// <summary>
        /// Checks run in order: not a VIP, then a requested level below 1, then a level above the
        /// current one, then whether the level is in m_listRecord. For example, VIP 3 asking for
        /// level 2 with record {1} gives CanGet. strReason is the localized
        /// "CanGetVIPLevelUpReward.&lt;reason&gt;".
        /// </summary>
        public bool CanGetLevelUpReward(UInt16 level, out CanGetVIPLevelUpReward reason, out string strReason)
        {
            bool bReturn;
            if (VIPInfo.m_nLevel < 1)
            {
                reason = CanGetVIPLevelUpReward.NotBecomeVIP;
                bReturn = false;
            }
            else if (level < 1)
            {
                reason = CanGetVIPLevelUpReward.NotExitVIPReward;
                bReturn = false;
            }
            else if (level > VIPInfo.m_nLevel)
            {
                reason = CanGetVIPLevelUpReward.LevelNotEnough;
                bReturn = false;
            }
            else
            {
                bool bReceived = VIPInfo.m_listRecord.Contains((byte)level);
                if (bReceived)
                {
                    reason = CanGetVIPLevelUpReward.HaveReceived;
                }
                else
                {
                    reason = CanGetVIPLevelUpReward.CanGet;
                }
                bReturn = !bReceived;
            }
            strReason = Localization.Get("CanGetVIPLevelUpReward." + reason.ToString());
            return bReturn;
        }
        /// <summary>
        /// The requested level must equal the current VIP level. days is the count of whole days
        /// since the last reset point, and 0 when the check fails early.
        /// </summary>
        public bool CanGetDailyReward(UInt16 level, out int days, out CanGetVipDailyReward reason, out string strReason)
        {
            bool bReturn;
            if (VIPInfo.m_nLevel < 1)
            {
                days = 0;
                reason = CanGetVipDailyReward.NotBecomeVIP;
                bReturn = false;
            }
            else if (VIPInfo.m_nLevel != level)
            {
                days = 0;
                reason = CanGetVipDailyReward.LevelError;
                bReturn = false;
            }
            else
            {
                DateTime dtLast = CommonFunc.ConvertIntDateTime(VIPInfo.m_nRewardTime);
                // The last claim is moved to 05:00 of its calendar day, and the reward opens once
                // more than a full day has passed. For a claim at 10:00 on day D, 05:30 on D+1
                // gives 1.02 days and true, 04:00 gives 0.96 and false, and exactly 05:00 gives
                // 1.0 and false.
                dtLast = new DateTime(dtLast.Year, dtLast.Month, dtLast.Day, 5, 0, 0);
                TimeSpan time = CSingleton<ClientPlayer>.Singleton.CurDtServerTime - dtLast;
                bReturn = time.TotalDays > 1.0;
                days = time.Days;
                reason = bReturn ? CanGetVipDailyReward.CanGet : CanGetVipDailyReward.HaveReceived;
            }
            strReason = Localization.Get("CanGetVipDailyReward." + reason.ToString());
            return bReturn;
        }

        /// <summary>
        /// Member names build localization keys through ToString, so renaming a member changes the
        /// text shown.
        /// </summary>
        public enum CanGetVIPLevelUpReward
        {
            CanGet = 0,
            HaveReceived,
            NotBecomeVIP,
            NotExitVIPReward,
            LevelNotEnough
        }

        public enum CanGetVipDailyReward
        {
            CanGet = 0,
            HaveReceived,
            NotBecomeVIP,
            LevelError
        }
        #endregion

        #region Charge
        private void GetChargeInfo()
        {
            // The reply overwrites every charge field at once, then broadcasts
            // "OnRefreshRechargeInfo".
            ClientHandle.SendMsgGetChargeInfo(r =>
            {
                ListChargeID = r.m_listChargeID;
                RewardType = r.m_nRewardType;
                DianKaHasCharged = r.m_bHasCardCharged;
                HasCharged = r.m_bHasCharged;
                HasGiftCharged = r.m_bHasGiftCharged;
                Messenger.Broadcast("OnRefreshRechargeInfo");
            });
        }
        /// <summary>
        /// This returns true at once, before any reply. The SDK payment starts in the callback, and
        /// only when the server returns code 0.
        /// </summary>
        public bool Charge(uint id)
        {
            bool isIOS = IsIOS;
            Debug.Log(string.Format("Check charge, with server, device id: {0}, is ios: {1}", DeviceID, isIOS));
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsgCheckCharge(id, DeviceID, isIOS, r =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    SDKCharge(r.m_nChargeID, r.m_nAccountID);
                }
                else
                {
                    UIMessageMgr.ShowMsgWait(false, "");
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(r.m_nMsgCode.ToString()));
                }
            });
            return true;
        }
        private void SDKCharge(uint chargeId, uint accountId)
        {
            // The row is found by the charge ID in the server reply. If no row matches, a message
            // is shown and the SDK is not called.
            var temp_ChargeItem = System.Array.Find(Config_t_Recharge.Singleton.Array, a => a.f_ID == chargeId);
            if (temp_ChargeItem == null)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("找不到该充值数据，id: {0} "), chargeId));
                return;
            }
            var roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            string price = temp_ChargeItem.f_RechargeMoney.ToString();// 支付金额(说明:单位为分（美分）才能正确转换 #1美元=100美分 #注意需要4位有效数,如果只有3位则前补0 )
            string productName = string.Format(Localization.Get("{0}钻"), temp_ChargeItem.f_RechargeDiamonds);  //商品名称
            string productId = temp_ChargeItem.f_ID.ToString(); //商品ID

            // order id: 
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // The order ID is Unix milliseconds, a hyphen, and a random number from 10 to 99, e.g.
            // 123456789-42.
            long milliseconds = Convert.ToInt64(ts.TotalMilliseconds);
            string curTime = milliseconds.ToString();
            string interVal = "-";
            string orderId;
            System.Random rd = new System.Random();
            int rand_num = rd.Next(10, 100);
            orderId = curTime + interVal + rand_num.ToString();

            string roleId = roleInfo.RoleID.ToString();  //角色ID
            string roleName = roleInfo.RoleName; //角色名
            string roleLevel = roleInfo.Level.ToString();   //角色等级
            string serverId = roleInfo.SereverID.ToString(); //服务器ID
            // serverName is filled with the server ID as text.
            string serverName = roleInfo.SereverID.ToString(); //服务器名
            string danceGroup = CSingleton<ClientDanceRegiment>.Singleton.SelfDGName;

            string vipLevel = roleInfo.VipLevel.ToString() ?? "";
            string mGems = roleInfo.GemCount.ToString() ?? "";

            string extString = "";  //聚合参数

            // openGooglePay is always "0". openMolPay becomes "1" only when m_tdpayConfig parses
            // to a whole number of 0 or more and the role's level is at least that. For example,
            // "20" with level 25 gives "1".
            string openGooglePay = "0";
            string openMolPay = "0";

            if (!string.IsNullOrEmpty(m_tdpayConfig) &&
                int.TryParse(m_tdpayConfig, out int numberConfig) &&
                numberConfig > -1 &&
                CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= numberConfig)
            {
                openMolPay = "1";
            }

            // The SDK receives these values in this fixed order, with accountId taken from the
            // server's check reply.
            DraritoSDKManager.Singleton.Pay(
                openGooglePay, openMolPay, price, productName, productId, orderId, accountId,
                roleId, roleName, roleLevel, serverId, serverName,
                DeviceID, danceGroup, vipLevel, mGems, extString
                );

            Debug.Log(string.Format(
                "pay, with sdk...\r\n" +
                "openGooglePay {0}\r\n" +
                "openMolPay {1}\r\n" +
                "money {2}\r\n" +
                "productName {3} \r\n" +
                "productId {4}\r\n" +
                "orderId {5}\r\n" +
                "roleId {6}\r\n" +
                "roleName {7} \r\n" +
                "roleLevel {8}\r\n" +
                "serverId {9} \r\n" +
                "serverName {10} \r\n" +
                "extString {11}\r\n" +
                "accountId {12}\r\n" +
                "chargeId {13}\r\n" +
                "DeviceID {14}\r\n" +
                "danceGroup {15}\r\n" +
                "vipLevel {16}\r\n" +
                "mGems {17}\r\n"
                ,
                openGooglePay, openMolPay, price, productName, productId, orderId, roleId, roleName,
                roleLevel, serverId, serverName, extString, accountId, chargeId, DeviceID, danceGroup, vipLevel, mGems));
        }
        private void OnUpdateChargeRes(GameMsg_S2C_UpdateCharge r)
        {
            // On a nonzero code the localized error is shown and no state changes.
            if (r.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(r.m_nMsgCode.ToString()));
                return;
            }

            // The analytics string joins the order ID, the gem count with its suffix, the price,
            // the currency type and the payment type, separated by "@_@".
            Item_t_Recharge rechargeConfig = System.Array.Find(Config_t_Recharge.Singleton.Array, i => i.f_ID == r.m_nChargeID);
            string analyticInfo = string.Format("{0}@_@{1}@_@{2}@_@{3}@_@{4}",
                r.m_strOrderId, r.m_nGetGem + "钻石", rechargeConfig.f_RechargeMoney, rechargeConfig.f_CurrencyType, r.m_nPaymentType);
            DraritoSDKManager.Singleton.SendUserInfo(GameConfig.Event_PayStatis, analyticInfo);
            // 这边统计跟客户端有点不同，第一个参数这边直接使用单位分，其他的同战斗
            AnalysisManager.TrackRechargeEvent(rechargeConfig.f_RechargeMoney * 0.01, rechargeConfig.f_CurrencyType, r.m_strOrderId, rechargeConfig.f_ID.ToString());

            // 虚拟货币购买
            // 获取方式，（1为关卡  2为活动 3为商店购买）
            // 消耗货币（增幅补充）  0是
            AnalysisManager.FireBaseVirtual(AnalysisEventType.GET_VIRTUAL_SURRENCY, r.m_nGetGem, "3", "0");

            // RewardType 1 marks HasCharged, and 2 marks HasGiftCharged. Any other value changes
            // neither.
            RewardType = r.m_nRewardType;
            if (RewardType == 1)
            {
                HasCharged = true;
            }
            else if (RewardType == 2)
            {
                HasGiftCharged = true;
            }
            // 1 充值， 2 点卡， 3 貌似已经取消了的月卡， 4 礼包
            if (rechargeConfig.f_GsType == 2)
            {        // 点卡
                DianKaHasCharged = true;
            }
            else if (rechargeConfig.f_GsType == 1 || rechargeConfig.f_GsType == 4)
            {        // 充值, 礼包
                // The list is created if needed, and an ID is added only once.
                if (ListChargeID == null)
                {
                    ListChargeID = new List<uint>();
                }
                if (!ListChargeID.Contains(r.m_nChargeID))
                {
                    ListChargeID.Add(r.m_nChargeID);
                }
            }

            // After the state updates, listeners and the open VIP window refresh. Then Lua's
            // OnRechargeSucceed gets the charge ID and gem count as doubles, the activity hooks
            // run, and the card and dance-regiment events fire.
            Messenger.Broadcast("OnRefreshRechargeInfo");

            UI_VIPWnd vipWnd = UIManager.GetUIWnd(UIFlag.ui_vip) as UI_VIPWnd;
            if (vipWnd)
            {
                vipWnd.RechargeWidget.Reset();
            }
            if (GameDefine.IsOpenLua)
            {
                LuaTable clientActivity = XLuaManager.Singleton.GetLuaTable("ClientActivity");
                if (clientActivity != null)
                {
                    Action<double, double> chargeAction = clientActivity.Get<Action<double, double>>("OnRechargeSucceed");
                    if (chargeAction != null)
                    {
                        chargeAction.Invoke(r.m_nChargeID, r.m_nGetGem);
                    }
                }
            }

            Messenger.Broadcast("OnRefreshVIPInfo");

            OnChargeFinished(rechargeConfig, r.m_nGetGem);
            VIPCardEvent?.Invoke(true);

            CSingleton<ClientDanceRegiment>.Singleton.DanceRegimentEvent?.Invoke(false);
        }

        /// <summary>
        /// The first branch that matches wins. If Lua is off, the two activity IDs fall through to
        /// the else branch, because their conditions include IsOpenLua. In that else branch a
        /// red-packet match returns early, which skips the star-light refresh, the gem popup and
        /// the dancer-gift request.
        /// </summary>
        private void OnChargeFinished(Item_t_Recharge config, uint gem)
        {
            if (config.f_ID == ActLittleActRechargeID && config.f_GsType == ActLittleActRechargeType && GameDefine.IsOpenLua)
            {
                LuaTable ranking = XLuaManager.Singleton.GetLuaTable("UI_Activity_LuckEverydayWnd");
                if (null != ranking)
                {
                    Action<uint> playBuyAnim = ranking.Get<Action<uint>>("PlayBuyAnim");
                    if (null != playBuyAnim)
                    {
                        playBuyAnim(gem);
                    }
                }
            }
            else if (config.f_ID == ActGrowthFundRechargeID && config.f_GsType == ActGrowthFundRechangetype && GameDefine.IsOpenLua)
            {
                LuaTable ranking = XLuaManager.Singleton.GetLuaTable("UI_Activity_GrowthFundWnd");
                if (null != ranking)
                {
                    Action playBuyAnim = ranking.Get<Action>("OnChargeSucceed");
                    if (null != playBuyAnim)
                    {
                        playBuyAnim();
                    }
                }
            }
            else
            {
                var redpacketConfigArray = Config_t_activity_redpacket.Singleton.Array;
                bool findRedPacket = false;
                for (var i = 0; i < redpacketConfigArray.Length; i++)
                {
                    if (redpacketConfigArray[i].f_RechargeID == config.f_ID)
                    {
                        findRedPacket = true;
                        break;
                    }
                }
                // 红包
                if (findRedPacket && GameDefine.IsOpenLua)
                {
                    LuaTable ranking = XLuaManager.Singleton.GetLuaTable("UI_Activity_HappyRedPacketWnd");
                    if (null != ranking)
                    {
                        Action<uint> playBuyAnim = ranking.Get<Action<uint>>("OnChargedSucceed");
                        if (null != playBuyAnim)
                        {
                            playBuyAnim(config.f_ID);
                        }
                    }
                    return;
                }

                // 星光大道充值后要刷新信息
                bool findStarLightRecharge = false;
                var starLightRechargeArray = Config_t_activity_starlight_recharge.Singleton.Array;

                for (var i = 0; i < starLightRechargeArray.Length; i++)
                {
                    if (starLightRechargeArray[i].f_RechargeID == config.f_ID)
                    {
                        findStarLightRecharge = true;
                        break;
                    }
                }
                if (findStarLightRecharge)
                {
                    // 触发更新
                    CSingleton<ClientActivity>.Singleton.GetStarAvenueInfo();
                }
                if (gem > 0)
                {
                    List<RewardItemElem> rewards = new List<RewardItemElem>();
                    // The gained gems are shown as one reward entry with item ID 3, and only when
                    // gem is above zero.
                    RewardItemElem reward = new RewardItemElem() { m_nItemID = 3, m_nCount = gem };
                    rewards.Add(reward);
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, rewards);
                }

                bool findDancerGiftConfig = false;
                uint curGiftId = 0;
                var dancerGiftConfigArray = Config_t_dancer_gift.Singleton.Array;
                // Only the first dancer-gift row linked to this recharge is used, and its gift ID
                // is what gets claimed.
                for (var i = 0; i < dancerGiftConfigArray.Length; i++)
                {
                    if (dancerGiftConfigArray[i].f_RechargeID == config.f_ID)
                    {
                        curGiftId = dancerGiftConfigArray[i].f_ID;
                        findDancerGiftConfig = true;
                        break;
                    }
                }
                if (findDancerGiftConfig)
                {
                    CSingleton<ClientActivity>.Singleton.SendMsgGetDancerGiftReward(curGiftId);
                }
            }
        }
        /// <summary>
        /// If the player has not charged and RewardType is 1, the first-recharge window opens;
        /// otherwise the VIP window opens on its recharge tab. The return value is true only when
        /// recharge is open and the player has not charged or can claim the first-charge reward.
        /// For example, HasCharged with RewardType 0 opens the VIP window but returns false.
        /// </summary>
        public bool OpenChargeWnd()
        {
            bool canOpen = CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Recharge);
            if (canOpen)
            {
                if (!HasCharged && CanGetFirstChargeReward)
                {
                    UI_FirstRechargeWnd.Create();
                }
                else
                {
                    UI_VIPWnd.Create(UI_VIPWnd.Widget.Recharge);
                }
            }
            else
            {
                // 充值功能未开放   Recharge not open yet
                UIMessageMgr.ShowMessageTips(Localization.Get("充值功能准备中，敬请期待！"));
            }
            return canOpen && (!HasCharged || CanGetFirstChargeReward);
        }

        /// <summary>
        /// A recharge counts as first when the list is still null or lacks this ID.
        /// </summary>
        public bool ThisIsFirstCharge(Item_t_Recharge config)
        {
            return ListChargeID == null || !ListChargeID.Contains(config.f_ID);
        }
        /// <summary>
        /// The count is base diamonds plus the first-time extra or the daily extra. For example,
        /// base 60 with a first extra of 60 gives 120. An unknown ID gives 0.
        /// </summary>
        public uint GetGemCount(int _id)
        {
            Item_t_Recharge temp = System.Array.Find(Config_t_Recharge.Singleton.Array, a => a.f_ID == _id);
            if (temp == null)
                return 0;
            if (ThisIsFirstCharge(temp))
            {
                return temp.f_RechargeDiamonds + temp.f_FirstRechargeExtraDiamonds;
            }
            else
            {
                return temp.f_RechargeDiamonds + temp.f_DailyRechargeExtraDiamonds;
            }
        }
        #endregion

        #region Charge reward
        /// <summary>
        /// onSucceed runs only on code 0 and is called without a null check.
        /// </summary>
        public void ReceiveFirstChargeReward(byte rewardType, System.Action onSucceed)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            ClientHandle.SendMsgGetFirstChargeReward(rewardType, r =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                if (r.m_nMsgCode == 0)
                {
                    RewardType = r.m_nRewardType;
                    onSucceed();
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(r.m_nMsgCode.ToString()));
                }
            });
        }
        #endregion

        #region 月卡
        // 月卡信息通知
        private void UpdateMonthCardInfo(GameMsg_S2C_UpdateActivityCardInfo res)
        {
            // Both maps are replaced, and if the VIP window is open its month-card part is reset.
            m_monthCardInfo = res.m_mapCard;
            m_monthCardRewardRecord = res.m_mapRecord;

            var wnd = UIManager.GetUIWnd(UIFlag.ui_vip) as UI_VIPWnd;
            if (wnd)
            {
                wnd.MonthCardWnd.Reset();
            }
        }

        //领取月卡奖励
        public void GetMonthCardReward(byte[] rewardsID, Action<List<byte>> callback)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            // The reply's maps replace the local ones, and callback, if given, gets the list of
            // rewards received.
            ClientHandle.SendMsg_GetActCardReward(rewardsID, res =>
            {
                UIMessageMgr.ShowMsgWait(false, "");
                m_monthCardInfo = res.m_mapCard;
                m_monthCardRewardRecord = res.m_mapRecord;
                if (callback != null)
                {
                    callback(res.m_listReward);
                }
            });
        }

        /// <summary>
        /// 获取月卡信息，返回是否有月卡信息
        /// </summary>
        public bool GetMonthCardInfo(byte cardId, out float leftDays)
        {
            // leftDays is the fractional time until expiry and goes below zero once the card has
            // expired. A card with no record gives -1 and false. For example, an expiry 36 hours
            // ahead gives 1.5 and true.
            uint destTime;
            if (m_monthCardInfo != null && m_monthCardInfo.TryGetValue(cardId, out destTime))
            {
                DateTime destDateTime = CommonFunc.ConvertIntDateTime(destTime);
                // Rebuilding from the date and time parts drops anything below a second.
                destDateTime = new DateTime(destDateTime.Year, destDateTime.Month, destDateTime.Day, destDateTime.Hour, destDateTime.Minute, destDateTime.Second);
                TimeSpan time = destDateTime - CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
                leftDays = (float)time.TotalDays;
                return CSingleton<ClientPlayer>.Singleton.CurDtServerTime < destDateTime;
            }
            leftDays = -1;
            return false;
        }

        /// <summary>
        /// 月卡奖励已领取
        /// </summary>
        public bool MonthCardRewardReceived(byte rewardId)
        {
            uint dt;
            if (m_monthCardRewardRecord != null && m_monthCardRewardRecord.TryGetValue(rewardId, out dt))
            {
                DateTime dtLast = CommonFunc.ConvertIntDateTime(dt);
                // A claim counts for today while less than a day has passed since 05:00 of the
                // claim day. For a claim at 10:00 on day D, 04:00 on D+1 (0.96 days) counts as
                // received, and 06:00 (1.04 days) does not.
                dtLast = new DateTime(dtLast.Year, dtLast.Month, dtLast.Day, 5, 0, 0);
                TimeSpan time = CSingleton<ClientPlayer>.Singleton.CurDtServerTime - dtLast;
                return time.TotalDays < 1.0;
            }
            return false;
        }
        /// <summary>
        /// 月卡是否有可领取的奖励
        /// </summary>
        /// <returns></returns>
        public bool MonthCardHasRewardsToReceive()
        {
            // Cards 1 and 3 are checked. An active card 1 adds reward 1, an active card 3 adds
            // reward 2, and both together also add reward 3. For example, both active with only
            // reward 1 claimed gives 3 against 1, so the result is true.
            uint maxCount = 0;
            uint receivedCount = 0;
            float temp2;
            var m1 = CSingleton<ClientVIP>.Singleton.GetMonthCardInfo(1, out temp2);
            float temp1;
            var m2 = CSingleton<ClientVIP>.Singleton.GetMonthCardInfo(3, out temp1);
            if (m1 && m2)
            {
                maxCount++;
                if (CSingleton<ClientVIP>.Singleton.MonthCardRewardReceived(3))
                { receivedCount++; }
            }
            if (m1)
            {
                maxCount++;
                if (CSingleton<ClientVIP>.Singleton.MonthCardRewardReceived(1))
                { receivedCount++; }
            }
            if (m2)
            {
                maxCount++;
                if (CSingleton<ClientVIP>.Singleton.MonthCardRewardReceived(2))
                { receivedCount++; }
            }
            if (maxCount > receivedCount)
            { return true; }//有月卡且有奖励可领取
            
            return false;
        }
        #endregion
    }
}
