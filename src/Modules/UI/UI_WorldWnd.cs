/*
 * Runs the world main screen: it shows the player's name, level, experience bar, VIP level, head
 * photo and current line, and sends its buttons to other windows. OnShowWnd fills these views,
 * loads effects and textures and seeds red points, and OnHideWnd releases what it loaded.
 * RegisterMessage and RemoveMessage add and drop the Messenger listeners and singleton event
 * handlers that keep the views current. Update drives a task tip that appears after five seconds
 * on the world map, and a building guide effect shown after a continuous idle period. The static
 * NEEDOPENUI and NEEDCREATEROOMTYPE are set from elsewhere and consumed once when the world UI
 * finishes loading, and CreateRoomSucHandle turns a room-creation reply into entering the matching
 * room.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using Room;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;

namespace Modules.UI
{
    /// <summary>
    /// Implements ILittleRedPointable so that LittleRedPointManager.Register(this) in OnShowWnd can
    /// enumerate the red-point anchors listed in GetLittleRedPoint.
    /// </summary>
    public sealed class UI_WorldWnd : UIWndBase, ILittleRedPointable
    {
        #region Fileds

        /// <summary>
        /// These references are assigned in the inspector. InitWndOnAwake attaches click handlers
        /// to the button objects, and OnShowWnd, GetLittleRedPoint and RemoveMessage dereference
        /// several of them, so each one used must be set in the prefab.
        /// </summary>
        [SerializeField] private GameObject m_BtnPersonalInfo;
        [SerializeField] private GameObject m_BtnChangeLine;
        [SerializeField] private GameObject m_BtnOpenVIP;
        [SerializeField] private GameObject m_BtnOpenMonthCard;
        [SerializeField] private GameObject m_BtnFirstRecharge;
        [SerializeField] private GameObject m_BtnShop;            //商城
        [SerializeField] private GameObject m_BtnEasterEggs;      //轮保（限时商品）
        /// <summary>
        /// This window drives the controller through InitOnAwake, ResetOnShow, OpenBRBtn, OnHide
        /// and CloseDanceRegimentBtns, and the controller supplies the bag and mission red-point
        /// parents.
        /// </summary>
        [SerializeField] private UI_WorldBRBtn_Ctrl m_BRBtnCtrl;   //右下按钮
        [SerializeField] private UILabel m_Label_Name;
        [SerializeField] private UILabel m_Label_Level;
        [SerializeField] private UILabel m_Label_Vip;
        [SerializeField] private UISprite m_Sp_Exp;
        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_labelCurrentLine;
        /// <summary>
        /// ShowTaskTips fills and shows this task tip panel. Its close button keeps tips off until
        /// a later calendar day, and its open button jumps to the task.
        /// </summary>
        [SerializeField] private GameObject m_TaskTips;
        [SerializeField] private UILabel m_TaskTipsLabel;
        [SerializeField] private GameObject m_BtnTaskTipsClose;
        [SerializeField] private GameObject m_BtnTaskTipsWindOpen;
        /// <summary>
        /// Showlock hides m_ShowLockAll once every growth reward is taken. It shows m_ShowLockLv,
        /// with its level and name labels, only while a next lock exists; the button opens the
        /// lock-level window.
        /// </summary>
        [SerializeField] private GameObject m_BtnLockLevel;
        [SerializeField] private UILabel m_LblLockLv;
        [SerializeField] private UILabel m_LblLockName;
        [SerializeField] private GameObject m_ShowLockAll;
        [SerializeField] private GameObject m_ShowLockLv;
        [SerializeField] private UITexture m_Tex_WorldMapMask;
        [SerializeField] private GameObject m_BtnBusinessStreet;
        [SerializeField] private GameObject m_BtnAquarium;
        /// <summary>
        /// Only the Str_CheckEggWelfareRedPointState broadcast toggles this object; it is not one
        /// of the LittleRedPointManager keys used for the other buttons.
        /// </summary>
        [SerializeField] private GameObject icon_EggWelfare_RedPoint;
        [SerializeField] private GameObject m_BtnMaster;
        private ImageAssetItem m_IconElem = null;

        /// <summary>
        /// Holds the window to open when the world UI next finishes loading. SetNeedOpenUI writes
        /// it, and OnLoadWorldUIComplete acts on it and resets it to none; being static, it
        /// outlives any one instance of this window.
        /// </summary>
        public static UIFlag NEEDOPENUI = UIFlag.none;
        // The window that a window over the world goes back to.
        public static UIFlag WndToFlag = UIFlag.ui_world;
        /// <summary>
        /// Written by SetNeedCreateRoomType and reset to Unknown together with NEEDOPENUI at the
        /// end of OnLoadWorldUIComplete.
        /// </summary>
        public static ClientData.CreateRoomType NEEDCREATEROOMTYPE = ClientData.CreateRoomType.Unknown;
        #endregion

        #region field
        /// <summary>
        /// Gates the whole task-tip timer in Update. ResetTaskTips derives it from the saved close
        /// date, and CloseTaskTips clears it.
        /// </summary>
        private bool m_TodayTaskTipsIsOpen = false;       //今日是否还显示任务提示
        /// <summary>
        /// Counts up in unscaled seconds while a tip is pending on the world map; reaching 5 opens
        /// the tip and resets the count to 0.
        /// </summary>
        private float m_TaskTipsLeftTimes;
        /// <summary>
        /// True while a tip is waiting to appear. Update clears it when the tip opens and sets it
        /// again when the player leaves the world map with the tip visible, so the tip reappears
        /// after another five seconds back on the map.
        /// </summary>
        private bool m_ShowTaskTips = false;
        /// <summary>
        /// Task picked by RefreshRandTaskId; 0 means no hinted task still has progress left, which
        /// also keeps tips off in ResetTaskTips.
        /// </summary>
        private uint m_TaskId;
        private string m_TaskContent;
        /// <summary>
        /// triggerShowLevel and triggerShowTime are parsed from system config in OnShowWnd, and
        /// CheckGuideShow adds idle seconds to triggerShowMarkTime. triggerShowIng turns true when
        /// the guide effect starts and nothing here sets it back, so the guide fires at most once
        /// per window object.
        /// </summary>
        private int triggerShowLevel;
        private int triggerShowTime;
        private bool triggerShowIng;
        private float triggerShowMarkTime;

        /// <summary>
        /// Holds the loaded guide effect asset and its spawned instance; CloseShowGuide destroys
        /// both when the window hides.
        /// </summary>
        private EffectAssetItem showGuideEffect = null;
        private GameObject showGuideEffectGo;
        private ImageAssetItem worldmapmaskItem = null;

        /// <summary>
        /// Holds the last value CheckIsClose broadcast and starts false, so the first check
        /// broadcasts only if the business street is already open.
        /// </summary>
        private bool isOpenBusinessStreet = false;
        /// <summary>
        /// Timer that drives CheckIsClose. RegisterMessage removes any previous timer before adding
        /// a new one, so repeated registration does not stack timers.
        /// </summary>
        private Timer timer = null;

        //商城特效
        private EffectAssetItem m_ShopEffect = null;
        /// <summary>
        /// Shop icon effect object. OnShowWnd loads it under the shop button when none is held, and
        /// OnHideWnd unloads it together with m_ShopEffect.
        /// </summary>
        private GameObject m_ShopEffectObj = null;

        //轮保特效
        private EffectAssetItem m_EasterEggsEffect = null;
        /// <summary>
        /// Easter-egg icon effect object. OnHideWnd unloads it and nulls both fields, so each show
        /// loads it again.
        /// </summary>
        private GameObject m_EasterEggsEffectObj = null;
        #endregion

        #region 外部接口
        /// <summary>
        /// Lets other code choose the window that OnLoadWorldUIComplete opens. CreateRoomSucHandle
        /// also calls it for idol rooms, so the next world-UI load lands on the matching idol
        /// panel.
        /// </summary>
        public static void SetNeedOpenUI(UIFlag uiFlag)
        {
            NEEDOPENUI = uiFlag;
        }

        public static void SetNeedCreateRoomType(ClientData.CreateRoomType type)
        {
            NEEDCREATEROOMTYPE = type;
        }
        #endregion



        /// <summary>
        /// Records one GameObject's activeSelf: the constructor and RecordState capture it, and
        /// RestoreState applies it again, so a caller can hide objects and later put them back as
        /// they were. The constructor reads go.activeSelf, so go must not be null.
        /// </summary>
        public class ObjState
        {
            public GameObject m_Root;
            public bool m_Active;
            public ObjState(GameObject go)
            {
                m_Root = go;
                m_Active = m_Root.activeSelf;
            }

            public void RecordState()
            {
                m_Active = m_Root.activeSelf;
            }

            public void RestoreState()
            {
                m_Root.SetActive(m_Active);
            }
        }

        #region 对基类的扩充方法
        /// <summary>
        /// Sets the id this window is known by; the rest of this class refers to its own window as
        /// UIFlag.ui_world, for example in OnShowWnd and ClickLockLevel.
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_world;
        }

        /// <summary>
        /// Keeps the chat control and up-button windows visible exactly when this window is; either
        /// one is skipped when UIManager has not created it.
        /// </summary>
        public override void SetActiveByRoot(bool state)
        {
            base.SetActiveByRoot(state);
            UIWndBase chatWnd = UIManager.GetUIWnd(UIFlag.ui_world_chat_ctrl);
            if (chatWnd != null)
            {
                chatWnd.SetActiveByRoot(state);
            }

            UIWndBase upWnd = UIManager.GetUIWnd(UIFlag.ui_world_up_button);
            if (upWnd != null)
                upWnd.SetActiveByRoot(state);
        }

        /// <summary>
        /// Wires the click handlers once at awake; each assignment to onClick replaces any earlier
        /// handler on that button.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnPersonalInfo).onClick = ClickOpenPersonalInfo;
            UIEventListener.Get(m_BtnChangeLine).onClick = ClickOpenChangeLine;
            UIEventListener.Get(m_BtnOpenVIP).onClick = ClickOpenVIP;
            UIEventListener.Get(m_BtnOpenMonthCard).onClick = ClickOpenMonthCard;
            UIEventListener.Get(m_BtnFirstRecharge).onClick = ClickOpenFirstRecharge;
            UIEventListener.Get(m_BtnTaskTipsClose).onClick = ClickBtnCloseTaskTips;
            UIEventListener.Get(m_BtnTaskTipsWindOpen).onClick = ClickBtnTaskTips;
            UIEventListener.Get(m_BtnLockLevel).onClick = ClickLockLevel;
            UIEventListener.Get(m_BtnAquarium).onClick = OnClickAquarium;
            UIEventListener.Get(m_BtnShop).onClick = OnClickShop;
            UIEventListener.Get(m_BtnEasterEggs).onClick = OnClickEasterEggs;

            m_BRBtnCtrl.InitOnAwake(this);


            // Opens the master-selection window while the player has no master, and the master
            // info window once one exists.
            UIEventListener.Get(m_BtnMaster).onClick = (GameObject go) =>
            {
                if (!CSingleton<ClientMaster>.Singleton.HasMaster)
                {
                    UI_MasterWnd.CreateUI();
                }
                else
                {
                    UI_MasterInfoWnd.CreateUI(UIFlag.none);
                }
            };


            //针对不同机型
            SafeArea.AddComponent(transform.Find("panel_1/Anchor_TL"), ESafeArea.Left);
            // The top-left, bottom and top-right currency anchors get a left safe-area inset, and
            // the bottom-right anchor gets a right inset. The string paths must match the prefab
            // hierarchy, because transform.Find returns null for a missing path.
            SafeArea.AddComponent(transform.Find("panel_1/Anchor_B"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/UI_HideCtrl/Anchor_TR"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("panel_1/Anchor_BR"), ESafeArea.Right);


        }

        /// <summary>
        /// Re-checks the master switch whenever UI data is reset, which shows or hides the master
        /// button and requests fresh master info.
        /// </summary>
        public override void ResetUIData()
        {
            CheckMasterInfo();
        }

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// While tips are allowed today, each frame adds time to a pending tip's five-second count
        /// on the world map. For example, after ResetTaskTips runs at show time, five seconds on
        /// the map open the bottom-right buttons if needed and then the tip. The guide check at the
        /// end runs every frame, whatever the tip state.
        /// </summary>
        void Update()
        {
            if (m_TodayTaskTipsIsOpen)
            {
                bool isWorld = CSingleton<ClientPlayer>.Singleton.IsInWordMap;
                if (m_ShowTaskTips && isWorld)
                {
                    // Unscaled time keeps the count running when Time.timeScale changes.
                    m_TaskTipsLeftTimes += Time.unscaledDeltaTime;
                    if (m_TaskTipsLeftTimes >= 5)
                    {
                        m_ShowTaskTips = false;
                        m_TaskTipsLeftTimes = 0;
                        //开启任务提示框
                        if (!m_BRBtnCtrl.WasOpen)
                        {
                            m_BRBtnCtrl.OpenBRBtn();
                        }
                        ShowTaskTips();
                    }
                }
                else if (!isWorld && m_TaskTips.activeInHierarchy)
                {
                    m_ShowTaskTips = true;
                    m_TaskTipsLeftTimes = 0;
                    m_TaskTips.SetActive(false);
                }
            }

            CheckGuideShow();
        }

        void TestJumpGuide()
        {
            if (NoviceGuide.Instance != null)
            {
                NoviceGuide.Instance.OnSkipClickHandler();
                Debug.Log("Skip");
            }
        }

        //检查小飞机解锁开启了没
        private void CheckIsClose()
        {
            // CheckIsClose compares the current unlock state with the last one broadcast, so
            // Activity_BusinessStreetIsShow is sent only when the state changes.
            var isBusinessStreetOpen = IsOpenBusinessStreet;
            if (isOpenBusinessStreet != isBusinessStreetOpen)
            {
                isOpenBusinessStreet = isBusinessStreetOpen;
                Messenger<bool>.Broadcast(ClientActivity.Activity_BusinessStreetIsShow, isOpenBusinessStreet);
            }
        }

        /// <summary>
        /// False while RoleInfo is not loaded; otherwise true once the role level reaches
        /// f_UnlockLevel of level-lock entry 309.
        /// </summary>
        public bool IsOpenBusinessStreet
        {
            get
            {
                return CSingleton<ClientPlayer>.Singleton.RoleInfo != null && CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= Config_t_levellock.Singleton.GetConfig(309u).f_UnlockLevel; //小飞机解锁了
            }
        }

        /// <summary>
        /// The guide effect needs all of these: not yet triggered, role level below
        /// triggerShowLevel, on the world map, no novice guide running and no touches. Scaled
        /// seconds add up only while every condition holds, and one failing frame resets the count,
        /// so with triggerShowTime 10 the player must idle ten continuous seconds.
        /// </summary>
        private void CheckGuideShow()
        {
            // Without RoleInfo the check returns early every frame and logs an error each time.
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo == null)
            {
                Debug.LogError("RoleInfo is null");
                return;
            }
            if (!triggerShowIng && CSingleton<ClientPlayer>.Singleton.RoleInfo.Level < triggerShowLevel && CSingleton<ClientPlayer>.Singleton.IsInWordMap && GuideFinish && Input.touchCount <= 0)
            {
                triggerShowMarkTime += Time.deltaTime;
                if (triggerShowMarkTime >= triggerShowTime)
                {
                    triggerShowIng = true;
                    // Found by its full hierarchy path, so renaming any node on that path makes
                    // the lookup return null.
                    var parentGo = GameObject.Find("UI Root/Camera/ui_world_map/UI_Panel/Names/Theatre");
                    // Pans the world map to the Theatre building; nothing waits for the move to
                    // finish.
                    AppInterface.GUIModule.WorldMapCtrl.View.MoveBuildingToCenter(WorldMapView.BuildingType.Theatre, () =>
                    {

                    });

                    // The effect loads asynchronously, and the load callback spawns it under the
                    // Theatre name node.
                    showGuideEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_jianzhudiban_001");
                    showGuideEffect.Load(() =>
                    {
                        showGuideEffectGo = (GameObject)GameObject.Instantiate(showGuideEffect.Prefab, parentGo.transform);
                        showGuideEffectGo.AddComponent<UIParticlesEffectAutoSort>();
                    });
                }
            }
            else
            {
                // Any frame where a condition fails restarts the idle count from zero.
                triggerShowMarkTime = 0;
            }
        }

        /// <summary>
        /// True when no novice guide exists or the existing one is not guiding, so CheckGuideShow
        /// never runs alongside a guide.
        /// </summary>
        private bool GuideFinish
        {
            get
            {
                if (NoviceGuide.Instance == null)
                {
                    return true;
                }
                return !NoviceGuide.Instance.Guiding();
            }
        }

        /// <summary>
        /// Releases the guide effect; triggerShowIng stays true, so the effect does not return on
        /// the next show of this window object.
        /// </summary>
        private void CloseShowGuide()
        {
            if (showGuideEffect != null)
            {
                showGuideEffect.Destroy();
                showGuideEffect = null;
            }
            if (showGuideEffectGo != null)
            {
                GameObject.Destroy(showGuideEffectGo);
            }
        }


        #endregion

        #region 功能性方法

        private void OnClickAquarium(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium);
        }
        //打开VIP界面
        private void ClickOpenVIP(GameObject go)
        {
            UI_VIPWnd.Create(UI_VIPWnd.Widget.VipPrivilege);
        }

        //打开月卡界面
        private void ClickOpenMonthCard(GameObject go)
        {
            UI_VIPWnd.Create(UI_VIPWnd.Widget.MonthCard);
        }
        //刷新首充界面显示
        private void RefreshRecharge()
        {
            // The first-recharge logic runs only while the recharge function switch is open;
            // otherwise the button keeps its current active state.
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Recharge))
            {
                //决定层级
                //当开关打开 并且为未充值过的玩家（没有首充奖励）或者（可领取新的首充奖励）均显示
                var showFR = Config_t_RechargeFirst.Singleton.Array[0].f_switch == 1 && (!CSingleton<ClientVIP>.Singleton.HasCharged || CSingleton<ClientVIP>.Singleton.CanGetFirstChargeReward);
                m_BtnFirstRecharge.SetActive(showFR);
                //checktag领取奖励 处理方式与创建页一致
                bool gcan = CSingleton<ClientVIP>.Singleton.HasGiftCharged && CSingleton<ClientVIP>.Singleton.CanGetNewGiftReward;
                if (gcan)
                {
                    CSingleton<ClientVIP>.Singleton.ReceiveFirstChargeReward(2, () =>
                           {
                               UIMessageMgr.ShowMsgWait(false); //有逻辑需要强制结束等待界面
                               var v = Config_t_RechargeFirst.Singleton.Array[1];
                               // The reward window lists row 1 of the first-recharge config,
                               // taking the male or female item list according to the role's sex.
                               UI_ItemRewardWnd.ShowItemRewardWnd(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? v.f_MaleRewardItem : v.f_FeMaleRewardItem, UIFlag.none);
                           }
                       );
                }
            }
        }

        //打开首充界面
        private void ClickOpenFirstRecharge(GameObject go)
        {
            CSingleton<ClientVIP>.Singleton.OpenChargeWnd();
        }

        //打开商城
        private void OnClickShop(GameObject go)
        {
            // From the world window the mall opens as a world-map building; from anywhere else
            // UIManager shows ui_bag with ui_mall.
            if (UIManager.IsUIShowing(UIFlag.ui_world))
            {
                AppInterface.GUIModule.WorldMapCtrl.OpenBuilding(WorldMapView.BuildingType.Mall, UIFlag.none);
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall);
            }


        }

        private void OnClickEasterEggs(GameObject go)
        {
            // Opens the mall gift-bag view with the MallFilter_CountryType1.Min filter.
            UI_Mall_Gift_BagWnd.CreateView(MallFilter_CountryType1.Min);
        }

        #endregion

        /// <summary>
        /// OnRefreshLevel gets two handlers here: OnRefreshLevel updates the level label, and
        /// OnPlayerLevelUp refreshes the easter-egg button.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Registers the three recharge buttons with FuncOpenManager under the Recharge key;
            // RemoveMessage unregisters the same three.
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.Recharge, m_BtnOpenVIP, LockUIType.None);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.Recharge, m_BtnOpenMonthCard, LockUIType.None);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.Recharge, m_BtnFirstRecharge, LockUIType.None);

            Messenger<ushort, ushort>.AddListener("OnRefreshLevel", OnRefreshLevel);
            Messenger.AddListener("OnRefreshExp", OnRefreshRoleExp);
            Messenger.AddListener("ChangeNickNameResHandle", OnRefreshName);
            Messenger.AddListener("OnRefreshVIPInfo", OnUpdateVIPInfo);
            Messenger<Common.PhotoItem>.AddListener("OnHeadIconChange", OnHeadIconChange);
            Messenger<GameMsg_S2C_CreateRoomSuc>.AddListener(ClientRoom.m_StringCallBackCreateRoomSuc, CreateRoomSucHandle);
            Messenger<GameMsg_S2C_Party_JoinRes>.AddListener(ClientParty.str_CallBackJoinParty, RequestJoinPartyRes);
            Messenger<GameMsg_S2C_PVP_EnterTeamRes>.AddListener(ClientCasualBattle.str_CallEnterTeamRes, CasualBattleEnterTeamRes);
            Messenger.AddListener("LoadWorldUIComplete", OnLoadWorldUIComplete);
            Messenger.AddListener("HideDanceGroupBtns", HideDanceGroupBtns);
            Messenger.AddListener("SwitchLineSuccess", RefreshLineName);
            Messenger.AddListener("OnGetServerLineInfo", RefreshLineName);
            Messenger.AddListener("RefreshGrowthLine", RefreshGrowthLine);
            Messenger.AddListener("Str_RefeshWorldEasterEggs", RefeshWorldEasterEggs);
            Messenger.AddListener("OnRefreshRechargeInfo", RefreshRecharge);
            Messenger<ushort, ushort>.AddListener("OnRefreshLevel", OnPlayerLevelUp);
            Messenger.AddListener(ClientWorld.Str_RefreshPopWnd, RefreshPopWnd);
            Messenger<bool>.AddListener("Str_CheckEggWelfareRedPointState", SetEggWelfareRedPointState);


            // Removes a timer left from an earlier registration before creating the one that
            // drives CheckIsClose.
            if (timer != null)
            {
                TimerManager.Remove(timer);
                timer = null;
            }
            timer = TimerManager.AddTimerReturn(2f, CheckIsClose, 2147483646);

            // C# events on these singletons hold a reference to this window until the matching -=
            // in RemoveMessage runs, so the additions here and the removals there must stay
            // paired.
            CSingleton<ClientTask>.Singleton.TaskChangeEvent += OnTaskGet;
            CSingleton<ClientItem>.Singleton.NewGetEvent += OnBagGet;
            CSingleton<ClientVIP>.Singleton.VIPCardEvent += OnVIPCardChange;
            CSingleton<ClientFish>.Singleton.FishChangeEvent += OnFishChange;
            CSingleton<ClientMaster>.Singleton.NotifyMasterConsume += NotifyMasterConsume;
            CSingleton<ClientMaster>.Singleton.GetPromoteRewardRes+=GetPromoteRewardRes;
		    CSingleton<ClientMaster>.Singleton.GetBondRewardRes+=GetBondRewardRes;
    		CSingleton<ClientMaster>.Singleton.GetReputationRewardRes+=GetReputationRewardRes;
            CSingleton<ClientMaster>.Singleton.MasterInfoRes += OnMasterInfoRes;
            CSingleton<ClientMaster>.Singleton.CheckMasterInfo += CheckMasterInfo;

        }

        /// <summary>
        /// Undoes the registrations and also drops the red-point event drivers, using the same
        /// GetHashCode string keys that GetLittleRedPoint registers.
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.Recharge, m_BtnOpenVIP);
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.Recharge, m_BtnOpenMonthCard);
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.Recharge, m_BtnFirstRecharge);

            Messenger<ushort, ushort>.RemoveListener("OnRefreshLevel", OnRefreshLevel);
            Messenger.RemoveListener("OnRefreshExp", OnRefreshRoleExp);
            Messenger.RemoveListener("ChangeNickNameResHandle", OnRefreshName);
            Messenger.RemoveListener("OnRefreshVIPInfo", OnUpdateVIPInfo);
            Messenger<Common.PhotoItem>.RemoveListener("OnHeadIconChange", OnHeadIconChange);
            Messenger<GameMsg_S2C_CreateRoomSuc>.RemoveListener(ClientRoom.m_StringCallBackCreateRoomSuc, CreateRoomSucHandle);
            Messenger<GameMsg_S2C_Party_JoinRes>.RemoveListener(ClientParty.str_CallBackJoinParty, RequestJoinPartyRes);
            Messenger.RemoveListener("LoadWorldUIComplete", OnLoadWorldUIComplete);
            Messenger.RemoveListener("HideDanceGroupBtns", HideDanceGroupBtns);
            Messenger.RemoveListener("SwitchLineSuccess", RefreshLineName);
            Messenger.RemoveListener("OnGetServerLineInfo", RefreshLineName);
            Messenger.RemoveListener("RefreshGrowthLine", RefreshGrowthLine);
            Messenger.RemoveListener("Str_RefeshWorldEasterEggs", RefeshWorldEasterEggs);
            Messenger.RemoveListener("OnRefreshRechargeInfo", RefreshRecharge);
            Messenger<ushort, ushort>.RemoveListener("OnRefreshLevel", OnPlayerLevelUp);
            Messenger<bool>.RemoveListener("Str_CheckEggWelfareRedPointState", SetEggWelfareRedPointState);



            CSingleton<ClientTask>.Singleton.TaskChangeEvent -= OnTaskGet;
            CSingleton<ClientItem>.Singleton.NewGetEvent -= OnBagGet;
            CSingleton<ClientVIP>.Singleton.VIPCardEvent -= OnVIPCardChange;
            CSingleton<ClientFish>.Singleton.FishChangeEvent -= OnFishChange;
            CSingleton<ClientMaster>.Singleton.NotifyMasterConsume -= NotifyMasterConsume;
            CSingleton<ClientMaster>.Singleton.GetPromoteRewardRes-=GetPromoteRewardRes;
		    CSingleton<ClientMaster>.Singleton.GetBondRewardRes-=GetBondRewardRes;
    		CSingleton<ClientMaster>.Singleton.GetReputationRewardRes-=GetReputationRewardRes;
            CSingleton<ClientMaster>.Singleton.MasterInfoRes -= OnMasterInfoRes;
            CSingleton<ClientMaster>.Singleton.CheckMasterInfo -= CheckMasterInfo;


            // Each key is the object's hash code as a string. It stays the same for the object's
            // lifetime, so it matches the keys built in GetLittleRedPoint and used in the Show
            // calls.
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BRBtnCtrl.RedPointParent_Bag.GetHashCode().ToString());
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BRBtnCtrl.RedPointParent_Mission.GetHashCode().ToString());
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BtnOpenMonthCard.GetHashCode().ToString());
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BtnAquarium.GetHashCode().ToString());
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BtnMaster.GetHashCode().ToString());
        }

        /// <summary>
        /// Order matters here: RefreshRandTaskId runs before ResetTaskTips, which reads m_TaskId,
        /// and LittleRedPointManager.Register runs before the red points are seeded with their
        /// current state.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            SetActiveByRoot(true);
            // Creates the up-button window and shows the chat control window; SetActiveByRoot
            // later looks these up by flag to show or hide them with this window.
            UI_WorldUpButtonWnd.CreateUI(new WorldUpButtomCreateParam { isWorld = true, absolute = 120 }, UIFlag.ui_world);
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_world_chat_ctrl, UIFlag.ui_world);
            m_BRBtnCtrl.ResetOnShow();
            OnRefreshRoleExp();
            OnRefreshName();
            // The arguments are unused; the label is read from RoleInfo.
            OnRefreshLevel(0, 0);
            m_Label_Vip.text = "v" + CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel.ToString();
            // Clears any held icon before the asynchronous photo load, whose callback sets the
            // head texture through OnHeadIconChange.
            ClearTxIcon();
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID,
     CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex, _data =>
     {
         OnHeadIconChange(_data);
     });
            Messenger.Broadcast("OnShowWorldUI");
            RefreshLineName();
            bool rvVis = CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Recharge);
            m_BtnOpenVIP.SetActive(rvVis);
            m_BtnOpenMonthCard.SetActive(rvVis);
            // RefreshRandTaskId picks m_TaskId first, because ResetTaskTips decides from it
            // whether tips can show today.
            RefreshRandTaskId();
            ResetTaskTips();
            RefreshShowLock();
            RefreshRecharge();
            m_BRBtnCtrl.OpenBRBtn();
            SetWorldMapMask();

            // Parsed on every show; int.Parse throws if either config value is not an integer.
            triggerShowLevel = int.Parse(Config_t_system_config.Singleton.GetConfig(218).f_value);
            triggerShowTime = int.Parse(Config_t_system_config.Singleton.GetConfig(217).f_value);

            //刷新商场icon上的特效
            if (m_ShopEffectObj == null)
            {
                // When no shop effect object is held, the effect is loaded under the shop button
                // at offset (0, -46, 0) and activated in the callback; otherwise the held object
                // is only reactivated.
                GameHelper.LoadEffect(EffectAssetHelp.Subfolder_UI, "uifx_gouwuche_001", m_BtnShop.transform, true, new UnityEngine.Vector3(0, -46, 0), (EffectAssetItem asset, GameObject obj) =>
                {
                    m_ShopEffect = asset;
                    m_ShopEffectObj = obj;
                    m_ShopEffectObj.SetActive(true);
                });
            }
            else
            {
                m_ShopEffectObj.SetActive(true);
            }

            //刷新轮保icon上的特效
            if (m_EasterEggsEffect == null)
            {
                // This check uses the asset field, which OnHideWnd nulls along with the object, so
                // each show loads the effect again.
                GameHelper.LoadEffect(EffectAssetHelp.Subfolder_UI, "uifx_xincaidan_001", m_BtnEasterEggs.transform, true, new UnityEngine.Vector3(0, 0, 0), (EffectAssetItem asset, GameObject obj) =>
                {
                    m_EasterEggsEffect = asset;
                    m_EasterEggsEffectObj = obj;
                    m_EasterEggsEffectObj.SetActive(true);
                });
            }
            else
            {
                m_EasterEggsEffectObj.SetActive(true);
            }


            CSingleton<ClientActivity>.Singleton.GetEggWelfareInfo();

            // Seeds each red point after registration; inside the handlers, the boolean arguments
            // are either replaced or only choose a branch.
            LittleRedPointManager.Singleton.Register(this);
            OnTaskGet(true);
            OnBagGet(true);
            OnVIPCardChange();
            OnFishChange();
            CheckMasterInfo();
        }


        /// <summary>
        /// Refreshes the easter-egg button each time the window is shown again by read-show.
        /// </summary>
        public override void OnReadShow()
        {
            base.OnReadShow();
            RefeshWorldEasterEggs();
        }

        /// <summary>
        /// Looks up the config row whose f_LineID equals the current line; it runs on show and on
        /// the SwitchLineSuccess and OnGetServerLineInfo broadcasts.
        /// </summary>
        public void RefreshLineName()
        {
            var lineInfo = Array.Find(Config_t_change_line.Singleton.Array, (i) => i.f_LineID == CSingleton<ClientLogin>.Singleton.CurrentLine);
            m_labelCurrentLine.text = lineInfo.f_LineName;
        }

        /// <summary>
        /// Loads the mask only while no item is held; OnHideWnd destroys and nulls it, so each show
        /// loads it once.
        /// </summary>
        private void SetWorldMapMask()
        {
            if (worldmapmaskItem == null)
            {
                worldmapmaskItem = new ImageAssetItem("UI_BG/", "worldmapmask", true);
                worldmapmaskItem.Load(() =>
                {
                    m_Tex_WorldMapMask.mainTexture = worldmapmaskItem.TexObject;
                });
            }
        }

        /// <summary>
        /// Releases what OnShowWnd loaded: the head icon, the map mask, the guide effect, and the
        /// shop and easter-egg effects.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            m_BRBtnCtrl.OnHide();
            ClearTxIcon();
            if (worldmapmaskItem != null)
            {
                worldmapmaskItem.Destroy();
                worldmapmaskItem = null;
            }
            CloseShowGuide();

            GameHelper.UnLoadEffect(m_ShopEffect, m_ShopEffectObj);
            GameHelper.UnLoadEffect(m_EasterEggsEffect, m_EasterEggsEffectObj);
            m_EasterEggsEffect = null;
            m_EasterEggsEffectObj = null;
        }

        /// <summary>
        /// Clears the texture only when an icon item is held; with m_IconElem null, the current
        /// texture stays in place.
        /// </summary>
        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        //打开个人信息界面
        private void ClickOpenPersonalInfo(GameObject go)
        {
            var lastUI = UIFlag.ui_world;
            if (UIManager.IsUIShowing(UIFlag.ui_select_room))
            {
                lastUI = UIFlag.ui_select_room;
            }
            if (UIManager.IsUIShowing(UIFlag.ui_waite_room))
            {
                lastUI = UIFlag.ui_waite_room;
            }
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_personal_info_new, lastUI);
        }

        //打开切换线路界面
        private void ClickOpenChangeLine(GameObject go)
        {
            UI_ChangeLineWnd.Create();
        }

        //打开八音盒界面
        private void ClickOpenMusicBox(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_music_player, null);
        }

        //刷新等级
        private void OnRefreshLevel(ushort originLevel, ushort nowLevel)
        {
            m_Label_Level.text = "Lv." + CSingleton<ClientPlayer>.Singleton.RoleInfo.Level.ToString();
        }

        //刷新经验
        private void OnRefreshRoleExp()
        {
            uint level = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
            Item_t_level curLevel = Config_t_level.Singleton.GetConfig(level);
            Item_t_level nextLevel = Config_t_level.Singleton.GetConfig(level + 1);
            if (nextLevel == null)
            {
                m_Sp_Exp.fillAmount = 1f;
                return;
            }
            // Example: a current threshold of 1000, a next threshold of 1500 and exp of 1200 give
            // (1200 - 1000) / 500 = 0.4; the * 1f makes the division floating point.
            m_Sp_Exp.fillAmount = (CSingleton<ClientPlayer>.Singleton.RoleInfo.Exp - curLevel.f_RoleExp) * 1f / (nextLevel.f_RoleExp - curLevel.f_RoleExp);
        }

        //刷新用户名
        private void OnRefreshName()
        {
            m_Label_Name.text = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
        }

        //刷新玩家vip信息
        private void OnUpdateVIPInfo()
        {
            m_Label_Vip.text = "v" + CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel.ToString();
        }

        //更新头像
        private void OnHeadIconChange(Common.PhotoItem _data)
        {
            m_TxIcon.mainTexture = _data.texture;
        }

        #region 世界主界面加载完成
        /// <summary>
        /// Shows pending idol-group messages, then opens at most one window chosen by NEEDOPENUI,
        /// and finally resets both static requests so each request is handled once. A flag with no
        /// branch is simply reset.
        /// </summary>
        private void OnLoadWorldUIComplete()
        {
            if (CSingleton<ClientIdol>.Singleton.isGroupDismiss)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("IdolGroupBeDismissed"), CSingleton<ClientIdol>.Singleton.groupInfo.groupName));
                CSingleton<ClientIdol>.Singleton.ClearGroupMessage();
            }

           // This check is independent of the dismissal check, so both messages can appear; each
           // clears the group message after showing.
           if (CSingleton<ClientIdol>.Singleton.isBeRemovedGroup)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("IdolBeRemovedGroup"), CSingleton<ClientIdol>.Singleton.groupInfo.groupName));
                CSingleton<ClientIdol>.Singleton.ClearGroupMessage();
            }

            if (NEEDOPENUI == UIFlag.ui_wishingwell)
            {
                AppInterface.GUIModule.WorldMapCtrl.OpenBuilding(WorldMapView.BuildingType.WishingWell, UIFlag.none);
            }
            else if (NEEDOPENUI == UIFlag.ui_bulim_gather)
            {
                UIManager.ShowUISync(UIFlag.ui_bulim_gather, UIFlag.ui_world, null, UIFlag.none);
            }
            else if (NEEDOPENUI == UIFlag.ui_constellation)
            {

                UIManager.ShowUISync(UIFlag.ui_constellation, null);
            }

            else if (NEEDOPENUI == UIFlag.ui_spirit)
            {
                RoomParam roomParam = new RoomParam();
                roomParam.m_StageName = "SpiritStage";
                AppInterface.RoomModule.EnterRoom(eRoomModel.SpiritCity, roomParam);
            }
            else if (NEEDOPENUI == UIFlag.ui_dance_regiment)
            {
                AppInterface.GUIModule.WorldMapCtrl.OpenBuilding(WorldMapView.BuildingType.DanceRegiment, UIFlag.none);
            }

            else if (NEEDOPENUI == UIFlag.ui_select_room)
            {
                AppInterface.GUIModule.WorldMapCtrl.OpenBuilding(WorldMapView.BuildingType.DanceHall, UIFlag.none);
            }
            else if (NEEDOPENUI == UIFlag.ui_starlight_theatre)
            {
                AppInterface.GUIModule.WorldMapCtrl.OpenBuilding(WorldMapView.BuildingType.Theatre, UIFlag.none);
            }
            else if (NEEDOPENUI == UIFlag.ui_idol_annunciate)
            {
                // Hides the idol combination window, when it exists, before showing the idol
                // annunciate page.
                if (UIManager.GetUIWnd(UIFlag.ui_idol_combination) != null)
                {
                    UIManager.GetUIWnd(UIFlag.ui_idol_combination).CachedGameObject.SetActive(false);
                }
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_annunciate);
            }
            else if (NEEDOPENUI == UIFlag.ui_idol_compete)
            {

                // Compete and playoff both set isDanceEndToCompetePanel and open the gathering
                // window first, then open the idol page with ui_bulim_gather as its last argument.
                CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel = true;
                UIManager.ShowUISync(UIFlag.ui_bulim_gather, UIFlag.ui_world, null, UIFlag.none);
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_compete, UIFlag.ui_bulim_gather);
            }
            else if (NEEDOPENUI == UIFlag.ui_idol_playoff)
            {
                CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel = true;
                UIManager.ShowUISync(UIFlag.ui_bulim_gather, UIFlag.ui_world, null, UIFlag.none);
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_playoff, UIFlag.ui_bulim_gather);
            }
            else if (NEEDOPENUI == UIFlag.ui_marry_lobby)
            {
                CommonFunJump.Singleton.OpenMarrayLobby(UIID, UIFlag.none);
            }
            else if (NEEDOPENUI == UIFlag.ui_church_map)
            {
                UIManager.ShowUISync(UIFlag.ui_church, UIFlag.ui_church_map, UIID);
            }
            else if (NEEDOPENUI == UIFlag.ui_baby_house)
            {
                // The message shows when the couple is single, and the baby house still opens
                // afterwards.
                if (CSingleton<ClientCouple>.Singleton.Single)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您的情侣解除了与您的关系，别太伤心，失去一棵树前面还有一片森林"));
                }
                CSingleton<ClientBaby>.Singleton.OpenBabyHouse(false);
            }
            else if (NEEDOPENUI == UIFlag.ui_idol_entry)
            {
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_entry, UIFlag.ui_world);
            }
            else if (NEEDOPENUI == UIFlag.ui_idol_road)
            {
                UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_road, UIFlag.ui_world, false, new ExtendIdolCombinationWnd { preWnd = UIFlag.ui_world });
            }
            else if(NEEDOPENUI==UIFlag.ui_courtyard_external_main)
            {
                WorldMapView.OpenBuilding(WorldMapView.BuildingType.Courtyard);
            }
            // Cleared whether or not a branch ran.
            NEEDOPENUI = UIFlag.none;
            NEEDCREATEROOMTYPE = ClientData.CreateRoomType.Unknown;
        }
        #endregion

        //隐藏右下角舞队界面小按钮
        private void HideDanceGroupBtns()
        {
            m_BRBtnCtrl.CloseDanceRegimentBtns();
        }

        #region 事件出发逻辑

        //创建房间成功
        public void CreateRoomSucHandle(GameMsg_S2C_CreateRoomSuc msg)
        {
            var curRoomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            UIMessageMgr.ShowMsgWait(false);
            if (curRoomInfo.roomType == ClientData.CreateRoomType.MarryRoom)
            {
                //请求进入婚礼室
                CSingleton<ClientRoom>.Singleton.IsEnterMarryRoom = false;
                RoomParam roomParam = new RoomParam();
                Item_t_music configMusic = Config_t_music.Singleton.GetConfigById(curRoomInfo.chooseSongId);
                if (configMusic != null)
                {
                    roomParam.m_MusicName = configMusic.f_Resources;
                }
                roomParam.m_StageName = "HunLi_Waiting";
                AppInterface.RoomModule.EnterRoom(eRoomModel.MarryRoom, roomParam);
            }
            else if (curRoomInfo.roomType == ClientData.CreateRoomType.Normal ||
                curRoomInfo.roomType == ClientData.CreateRoomType.StarSignRoom ||
                curRoomInfo.roomType == ClientData.CreateRoomType.Meet
                )
            {
                RoomParam roomParam = new RoomParam();

                if (curRoomInfo.roomType == CreateRoomType.Meet)
                {
                    // A meet room skips loading its UI when it is entered from another stage.
                    roomParam.isNeedLoadUI = !CSingleton<ClientCouple>.Singleton.isEnterMeetRoomFromOtherStage;
                }


                // The music name comes from the chosen song when its config row exists; otherwise
                // RoomParam keeps its default music.
                Item_t_music configMusic = Config_t_music.Singleton.GetConfigById(curRoomInfo.chooseSongId);
                if (configMusic != null)
                {
                    roomParam.m_MusicName = configMusic.f_Resources;
                }
                // The stage name comes from the scene config for the room's scene id, with the
                // fixed stage as fallback when that id has no row.
                if (Config_t_scene.Singleton.GetConfig(msg.m_RoomInfo.m_nScene) != null)
                {
                    roomParam.m_StageName = Config_t_scene.Singleton.GetConfig(msg.m_RoomInfo.m_nScene).f_Resources;
                }
                else
                {
                    roomParam.m_StageName = "TuShuGuan_New";//临时处理
                }
                // The room takes the place of the world's windows, its own and those that made the room.
                RoomBase.HideTheWorldsWindows();
                AppInterface.RoomModule.EnterRoom(eRoomModel.Waite, roomParam);
            }
            else if (curRoomInfo.roomType == ClientData.CreateRoomType.IdolPlayoffRoom)//超粉复赛
            {
                RoomParam roomParam = new RoomParam();
                roomParam.m_StageName = "IdoDance_Waiting";
                // Idol rooms set NEEDOPENUI so the next world-UI load opens the matching idol
                // page.
                SetNeedOpenUI(UIFlag.ui_idol_playoff);
                AppInterface.RoomModule.EnterRoom(eRoomModel.IdolPlayoffRoom, roomParam);
            }
            else if (curRoomInfo.roomType == ClientData.CreateRoomType.IdolNoticeRoom)//超粉通告
            {
                RoomParam roomParam = new RoomParam();
                roomParam.m_StageName = "IdoDance_Waiting";
                SetNeedOpenUI(UIFlag.ui_idol_annunciate);
                AppInterface.RoomModule.EnterRoom(eRoomModel.IdolNoticeRoom, roomParam);
            }
            else if (curRoomInfo.roomType == ClientData.CreateRoomType.IdolRoadWaitRoom)//超粉出道
            {
                RoomParam roomParam = new RoomParam();
                roomParam.m_StageName = "IdoDance_Waiting";
                SetNeedOpenUI(UIFlag.ui_idol_road);
                AppInterface.RoomModule.EnterRoom(eRoomModel.IdolRoadWaitRoom, roomParam);
            }
            else if (curRoomInfo.roomType == CreateRoomType.Hoom_Room)
            {
                RoomParam roomparam = new RoomParam();
                // Courtyard home rooms take both the stage name and the stage id from the scene of
                // type CourtyardInternal.
                var config = Config_t_scene.Singleton.GetSceneByType(SceneType.CourtyardInternal);
                roomparam.m_StageName = config.f_Resources;
                roomparam.m_StageID = config.f_SceneID;
                AppInterface.RoomModule.EnterRoom(eRoomModel.CourtyardWait, roomparam);
            }
            else if (curRoomInfo.roomType == CreateRoomType.DanceBall)
            {
                // The ball's waiting room takes the world's place, as a dance hall room does; no table names its stage.
                RoomBase.HideTheWorldsWindows();
                AppInterface.RoomModule.EnterRoom(eRoomModel.DanceBall, new RoomParam());
            }
        }

        /// <summary>
        /// Code 0 enters the party room with default parameters; any other code shows a message
        /// localized by the code's string.
        /// </summary>
        void RequestJoinPartyRes(GameMsg_S2C_Party_JoinRes msg)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (msg.m_nMsgCode == 0)
            {
                RoomParam roomParam = new RoomParam();
                AppInterface.RoomModule.EnterRoom(eRoomModel.PartyRoom, roomParam);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()));
            }
        }
        /// <summary>
        /// Code 0 pops up the casual battle role window through PopupWndAndHideWndsOnlyWorldWnd and
        /// builds it for the team's type; any other code shows a tip keyed by that code.
        /// </summary>
        void CasualBattleEnterTeamRes(GameMsg_S2C_PVP_EnterTeamRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                UIManager.SingleUIMgr.PopupWndAndHideWndsOnlyWorldWnd(UIFlag.ui_casual_battle_role);
                UI_CasualBattleRoleWnd.CreateView(msg.pvpTeamInfo.pvpTpye);
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
        }
        #endregion

        #region 检测以及刷新红点
        bool ShowRedPoint_Mission()
        {
            return LittleRedPointHelper.ShowRedPoint_Mission();
        }

        /// <summary>
        /// The argument is overwritten, so callers passing true or false get the same result; the
        /// call also refreshes the master red point.
        /// </summary>
        void OnTaskGet(bool add)
        {
            add = ShowRedPoint_Mission();
            LittleRedPointManager.Singleton.Show(m_BRBtnCtrl.RedPointParent_Mission.GetHashCode().ToString(), add);
            RefreshMasterRedPoint();
        }

        /// <summary>
        /// The shown state is the result of isJustGetItemEmpty; the argument is discarded.
        /// </summary>
        void OnBagGet(bool add)
        {
            add = CSingleton<ClientItem>.Singleton.isJustGetItemEmpty();
            LittleRedPointManager.Singleton.Show(m_BRBtnCtrl.RedPointParent_Bag.GetHashCode().ToString(), add);
        }

        /// <summary>
        /// Passing true shows the month-card red point directly; false or the default asks
        /// MonthCardHasRewardsToReceive.
        /// </summary>
        void OnVIPCardChange(bool add = false)
        {
            if (!add)
            {
                add = CSingleton<ClientVIP>.Singleton.MonthCardHasRewardsToReceive();
            }
            LittleRedPointManager.Singleton.Show(m_BtnOpenMonthCard.GetHashCode().ToString(), add);
        }

        /// <summary>
        /// Works the other way round from OnVIPCardChange: false hides the aquarium red point
        /// directly, while true or the default uses CheckAquariumCanRewardAll.
        /// </summary>
        void OnFishChange(bool add = true)
        {
            if (add)
            {
                add = CSingleton<ClientFish>.Singleton.CheckAquariumCanRewardAll();
            }
            LittleRedPointManager.Singleton.Show(m_BtnAquarium.GetHashCode().ToString(), add);
        }

        /// <summary>
        /// Yields five anchors with their offsets. Each key is the anchor owner's hash-code string,
        /// matching the keys passed to Show and RemoveEventDrive; the aquarium and master anchors
        /// use eFuncOpenKey.None.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.Bag, 
                m_BRBtnCtrl.RedPointParent_Bag, new Vector3(18f, 20f), m_BRBtnCtrl.RedPointParent_Bag.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task, m_BRBtnCtrl.RedPointParent_Mission, new Vector3(18f, 20f), m_BRBtnCtrl.RedPointParent_Mission.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Recharge, 
                m_BtnOpenMonthCard.GetComponent<UIWidget>(), new Vector3(26f, 0), m_BtnOpenMonthCard.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.None, 
                m_BtnAquarium.GetComponent<UISprite>(), new Vector3(26f, 26f), m_BtnAquarium.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.None, 
                m_BtnMaster.GetComponent<UISprite>(), new Vector3(26f, 26f), m_BtnMaster.GetHashCode().ToString());
        }
        #endregion

        #region 任务
        private void ClickBtnCloseTaskTips(GameObject go)
        {
            CloseTaskTips();
        }
        /// <summary>
        /// Jumps using the quest's f_Event cast to a completion type, then re-arms the tip count
        /// and hides the panel; the saved close date is left unchanged.
        /// </summary>
        private void ClickBtnTaskTips(GameObject go)
        {
            //跳转任务
            EQuest_Complete_Type questType = (EQuest_Complete_Type)(int)Config_t_quest.Singleton.GetConfig(m_TaskId).f_Event;
            CommonFunJump.Singleton.QuestJump(questType, UIFlag.ui_world);
            ResetTaskTips();
            m_TaskTips.SetActive(false);
        }

        //开启任务提示框
        private void ShowTaskTips()
        {
            uint taskId = RefreshRandTaskId();
            m_TaskTips.SetActive(taskId != 0);
            if (taskId > 0)
            {
                m_TaskTipsLabel.text = string.Format("{0}{1}{2}", "[u]", m_TaskContent, "[/u]");
            }
        }

        //关闭任务提示框
        private void CloseTaskTips()
        {
            m_TodayTaskTipsIsOpen = false;
            m_ShowTaskTips = false;
            m_TaskTipsLeftTimes = 0;
            // The date is written and later parsed in the current culture's format; if parsing
            // fails, ResetTaskTips treats the tip as never closed.
            PlayerPrefs.SetString(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "_saveTime", DateTime.Now.ToString());
            m_TaskTips.SetActive(false);
        }

        /// <summary>
        /// Re-arms the five-second count, then allows tips today only when a task exists and either
        /// no close date is saved or today's date is later than the saved one.
        /// </summary>
        private void ResetTaskTips()
        {
            m_ShowTaskTips = true;
            m_TaskTipsLeftTimes = 0;
            var key = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID.ToString() + "_saveTime";
            DateTime saveDate;
            if (m_TaskId > 0 && PlayerPrefs.HasKey(key) && DateTime.TryParse(PlayerPrefs.GetString(key), out saveDate))
            {
                DateTime now = DateTime.Now;
                m_TodayTaskTipsIsOpen = now.Date > saveDate.Date;
            }
            else
            {
                m_TodayTaskTipsIsOpen = m_TaskId != 0;
            }
        }

        /// <summary>
        /// Collects hinted tasks that still have progress left, picks one at random, and formats
        /// its hint with the remaining amount; it stores and returns 0 when none qualify.
        /// </summary>
        private uint RefreshRandTaskId()
        {
            List<uint> arr = new List<uint>();
            var configs = Config_t_quest_hint.Singleton.Array;
            for (int i = 0, l = configs.Length; i < l; i++)
            {
                ClientData.ClientQuestData questData = CSingleton<ClientTask>.Singleton.GetQuestInfoById(configs[i].f_TaskID);
                // A task qualifies only when the client knows it and f_Value exceeds Progress, so
                // finished or unknown tasks are skipped. A task id listed twice in the hint config
                // is added twice, so it is picked more often.
                if (questData != null && questData.ConfigData.f_Value - (questData.Progress) > 0)
                {
                    arr.Add(configs[i].f_TaskID);
                }
            }
            // The int overload excludes the upper bound, so the index stays within arr.
            var taskIndex = UnityEngine.Random.Range(0, arr.Count);
            if (arr.Count > 0)
            {
                m_TaskId = arr[taskIndex];
                ClientData.ClientQuestData questData = CSingleton<ClientTask>.Singleton.GetQuestInfoById(m_TaskId);
                // Example: a target of 5 and progress of 2 give dif 3, which fills {0} in the
                // hint.
                var dif = (int)questData.ConfigData.f_Value - (int)(questData.Progress);
                int index = 0;
                // Uses the first hint row that has the chosen task id.
                for (int i = 0, l = configs.Length; i < l; i++)
                {
                    if (configs[i].f_TaskID == m_TaskId)
                    {
                        index = i;
                        break;
                    }
                }
                CSingleton<ClientTask>.Singleton.GetQuestInfoById(m_TaskId);
                m_TaskContent = string.Format(configs[index].f_TaskHint, dif);
            }
            else
            {
                m_TaskId = 0;
            }
            return m_TaskId;
        }
        #endregion


        #region 成长线解锁
        /// <summary>
        /// Sends the growth-line info request and updates the preview in its callback; once all
        /// growth rewards are taken, level 0 and an empty name are passed.
        /// </summary>
        private void RefreshShowLock()
        {
            CSingleton<ClientPlayer>.Singleton.SendMsgGetGrowthLineInfo(() =>
            {
                ushort lv = 0;
                string name = "";
                if (!CSingleton<ClientPlayer>.Singleton.GrowthLineGetAll)
                {
                    //获取当前最近解锁的 或者 当前显示的
                    var curLv = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
                    var curUnlock = Config_t_growth_line.Singleton.GetGrowthLineByFuncId(CSingleton<ClientPlayer>.Singleton.GrowthLineFuncId);
                    if (curUnlock != null)
                    {
                        lv = (ushort)curUnlock.f_UnlockLevel;
                        name = curUnlock.f_FuncName;
                    }
                }
                Showlock(lv, name);
            });
        }

        /// <summary>
        /// With all growth rewards taken, the whole preview hides. Otherwise the level row appears
        /// only while a lock above the current level remains, showing nextLv through the localized
        /// format together with nextName.
        /// </summary>
        private void Showlock(ushort nextLv, string nextName)
        {
            ushort curLv = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
            var allGet = CSingleton<ClientPlayer>.Singleton.GrowthLineGetAll;
            //是否还有任务 遍历 当前等级小 同时后面的任务都没提交
            var hasNextLock= Config_t_growth_line.Singleton.HasNextLock(curLv);
            m_ShowLockAll.SetActive(!allGet);
            if (!allGet)
            {
                m_ShowLockLv.SetActive(hasNextLock);
                if (hasNextLock)
                {
                    m_LblLockLv.text = string.Format(Localization.Get("{0}级解锁："), nextLv);
                    m_LblLockName.text = nextName;
                }
            }
        }

        /// <summary>
        /// Opens the lock-level window with the current growth-line function id as extra data.
        /// </summary>
        private void ClickLockLevel(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_lock_level, UIFlag.ui_lock_level, UIFlag.ui_world, false, CSingleton<ClientPlayer>.Singleton.GrowthLineFuncId);
        }

        /// <summary>
        /// Recomputes the preview from the role level and the ids of rewards already taken; with no
        /// current entry, Showlock gets level 0 and an empty name.
        /// </summary>
        private void RefreshGrowthLine()
        {
            ushort curLv = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
            var curUnlock = Config_t_growth_line.Singleton.GetCurGrowthLineByLevel(curLv, CSingleton<ClientPlayer>.Singleton.GrowthLineGetRewardFuncIds);
            if (curUnlock == null)
            {
                Showlock(0, "");
                return;
            }
            var lastUnlock = Config_t_growth_line.Singleton.GetGrowthLineByFuncId(curUnlock.f_FuncID);
            Showlock((ushort) lastUnlock.f_UnlockLevel, lastUnlock.f_FuncName);
        }
        #endregion

        /// <summary>
        /// Second OnRefreshLevel listener; a level change can cross the easter-egg unlock level.
        /// </summary>
        private void OnPlayerLevelUp(ushort old, ushort now)
        {
            RefeshWorldEasterEggs();
        }

        //刷新轮保（限时商品）按钮
        private void RefeshWorldEasterEggs()
        {
            var configlevel = Config_t_levellock.Singleton.GetConfig(105u);
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.Level >= configlevel.f_UnlockLevel)
            {
                var itemID = CSingleton<ClientMall>.Singleton.GetEasterEggsNewItemID();
                m_BtnEasterEggs.SetActive((itemID != 0));
            }
            else
            {
                m_BtnEasterEggs.SetActive(false);
            }
        }

        //设置轮保礼包领取红点
        private void SetEggWelfareRedPointState(bool state)
        {
            icon_EggWelfare_RedPoint.SetActive(state);
        }

        //刷新首页弹窗
        private void RefreshPopWnd()
        {
            CSingleton<ClientWorld>.Singleton.SaveWorldWndCount(false);
            CSingleton<ClientWorld>.Singleton.SendMsgPushPopConfig();
        }

        /// <summary>
        /// Shows the master button only while the master function switch is open, and only then
        /// requests master info, whose reply reaches OnMasterInfoRes.
        /// </summary>
        private void CheckMasterInfo()
        {
            bool check = CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Master);
            m_BtnMaster.SetActive(check);
            if(check)
            {
                CSingleton<ClientMaster>.Singleton.SendMasterInfo();
            }
        }

        /// <summary>
        /// These handlers ignore the arguments passed. Each one refreshes the master red point, and
        /// OnTaskGet also refreshes the mission red point.
        /// </summary>
        private void OnMasterInfoRes(MasterInfo masterInfo)
        {
            NotifyMasterConsume(Config_t_consume.eConsumeItemType.None);
            GetPromoteRewardRes(0);
            GetBondRewardRes(0);
            GetReputationRewardRes(0);
            OnTaskGet(true);
        }

        private void NotifyMasterConsume(global::Config_t_consume.eConsumeItemType eConsumeItem)
        {
            RefreshMasterRedPoint();
        }

        private void GetPromoteRewardRes(byte id)
        {
            RefreshMasterRedPoint();
        }

        private void GetBondRewardRes(byte id)
        {
            RefreshMasterRedPoint();
        }

        private void GetReputationRewardRes(byte id)
        {
            RefreshMasterRedPoint();
        }

        /// <summary>
        /// Shows the master button's red point when ClientMaster reports a red point of type All.
        /// </summary>
        private void RefreshMasterRedPoint()
        {
            bool check = CSingleton<ClientMaster>.Singleton.RedPoint(EMasterRedPointType.All);
            LittleRedPointManager.Singleton.Show(m_BtnMaster.GetHashCode().ToString(), check);
        }
    }
}
