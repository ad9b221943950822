/*
 * Builds the world screen's top-right button bar, where each feature button is shown or hidden
 * from client-side activity, shop and function-switch state, plus a collapsible menu that plays a
 * show or hide animation. CreateUI opens the window through UIManager, InitWndOnAwake binds every
 * click handler once, and RegisterMessage/RemoveMessage add and remove matching Messenger
 * listeners. OnShowWnd reads the create parameter, adapts the safe area, queries each feature's
 * state, and registers red points and events, which OnHideWnd undoes. The openMenu flag is the
 * shared state: every visibility change replays ShowUpExtendBtn, which syncs the button effects to
 * it, runs the animation and broadcasts it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using Logic;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using DataStructs;

namespace Modules.UI
{
    /// <summary>
    /// 世界 右上角按钮窗口
    /// </summary>
    public sealed class UI_WorldUpButtonWnd : UIWndBase , ILittleRedPointable
    {
        #region 为每个按钮 增加属性
        /// <summary>
        /// Registered with FuncOpenManager under GuideGrowth, but CheckGuideGrowthIsOpen sets it
        /// inactive on every show.
        /// </summary>
        [SerializeField]
        private GameObject m_BtnGuideGrowth;

        /// <summary>
        /// The string of this object's hash code is the red point key used by OnCheckInChange,
        /// GetLittleRedPoint and the removal in OnHideWnd, so all three refer to the same entry.
        /// </summary>
        [SerializeField]
        private GameObject m_BtnCheckIn;

        /// <summary>
        /// Shown or hidden by ChecChargeIsopen, which also puts a looping effect under its "Effect"
        /// child.
        /// </summary>
        [SerializeField]
        private GameObject m_btnRecharge;

        [SerializeField]
        private GameObject m_BtnActivity;

        [SerializeField]
        private GameObject m_BtnRank;

        [SerializeField]
        private GameObject m_BtnWishingWell;

        [SerializeField]
        private GameObject m_BtnFacebook;

        /// <summary>
        /// Parent grid of the buttons; every visibility change sets repositionNow so the grid lays
        /// out the buttons that are still active.
        /// </summary>
        [SerializeField]
        private UIGrid m_UpBtnRootGrid;

        /// <summary>
        /// Menu toggle. Its sprite name is switched only inside the animation callbacks, and its
        /// BoxCollider is cached in openMenuCollider.
        /// </summary>
        [SerializeField]
        private UISprite m_btnOpenMenu;

        /// <summary>
        /// Turned on before the show animation starts, and turned off only in the hide callback, so
        /// it stays visible while the menu folds away.
        /// </summary>
        [SerializeField]
        private UISprite m_MenuBg;

        [SerializeField]
        private GameObject m_BtnSpecialGift;

        /// <summary>
        /// Its hash code string is the red point key shared by OnStarLight, GetLittleRedPoint and
        /// OnHideWnd.
        /// </summary>
        [SerializeField]
        private GameObject m_BtnStarLight;

        /// <summary>
        /// Carries the SafeArea read in OnShowWnd. Its top anchor's absolute offset is overridden
        /// by createParam.absolute when that value is nonzero.
        /// </summary>
        [SerializeField]
        private UIWidget m_WidgetAnchor;

        [SerializeField]
        private GameObject m_ComeAcrossBtn;

        [SerializeField]
        private GameObject m_BtnSevenDaysBattle;

        [SerializeField]
        private GameObject m_BtnBlindBox;

        /// <summary>
        /// A texture button whose mainTexture comes from the idol road config icon via
        /// m_idolActivityAsset and is cleared in OnHideWnd.
        /// </summary>
        [SerializeField]
        private UITexture m_BtnIdolActivity;

        /// <summary>
        /// Filled in OnShowWnd from the first row of the idol road constant config.
        /// </summary>
        [SerializeField]
        private UILabel m_IdolActivityName;

        [SerializeField]
        private GameObject m_BtnIdolThrone;

        [SerializeField]
        private GameObject m_BtnNewFlash;

        [SerializeField]
        private GameObject m_BtnShowMystic;

        [SerializeField]
        private GameObject m_BtnMagicMark;

        [SerializeField]
        private GameObject m_BtnCarnivalActivity;

        [SerializeField]    
        private GameObject m_BtnNewGift;

        [SerializeField]
        private GameObject m_BtnPinenutsShop;

        [SerializeField]
        private GameObject m_BtnDancerGift;

        [SerializeField]
        private GameObject m_BtnSongZiTreasure;

        [SerializeField]
        private GameObject m_Btn_TuanZiGift;
        #endregion

        /// <summary>
        /// Plays the menu's expand and collapse. ShowUpExtendBtn reassigns its OnShow/OnHide
        /// callbacks on every call before starting it.
        /// </summary>
        [SerializeField]
        private BackAndForthWindow animation;
        /// <summary>
        /// Its from-width is widened in OnShowWnd by the change in the safe-area offset.
        /// </summary>
        [SerializeField]
        private UIAnimation.Tween.TweenSpriteSizeTo tweenSpriteSizeTo1;
        /// <summary>
        /// Its to-width gets the same safe-area delta as tweenSpriteSizeTo1, so both ends of the
        /// size tween shift together.
        /// </summary>
        [SerializeField]
        private UIAnimation.Tween.TweenSpriteSizeTo tweenSpriteSizeTo2;
        /// <summary>
        /// Forced to alpha 0 in SetActiveByRoot whenever the menu is collapsed.
        /// </summary>
        [SerializeField]
        private UISprite activitiesGroup;
        /// <summary>
        /// Blind box effect pair. ShowUpExtendBtn toggles it with the menu, and OnDestroy releases
        /// it.
        /// </summary>
        private EffectAssetItem m_blindBoxAsset;
        private GameObject m_blindBoxEffect;    //宝箱特效

        /// <summary>
        /// Carnival effect pair, loaded once by OpenCarnivalActivityHandle and released when the
        /// carnival closes or in OnDestroy.
        /// </summary>
        private EffectAssetItem m_CarnivalAsset;
        private GameObject m_CarnivalEffect;
        /// <summary>
        /// Disabled when the toggle is clicked and enabled again in the animation callback, so
        /// clicks during an animation are ignored.
        /// </summary>
        private BoxCollider openMenuCollider;
        /// <summary>
        /// Safe-area offset already added to the tween widths. It starts at 0 so the first show
        /// adds the whole offset.
        /// </summary>
        private float m_TweenSafeAreaOffset = 0;


        //活动图片
        private ImageAssetItem m_idolActivityAsset = null;

        #region 充值引导的按钮特效
        /// <summary>
        /// Recharge button effect created by ChecChargeIsopen; ShowUpExtendBtn ties its active
        /// state to openMenu.
        /// </summary>
        private EffectAssetItem m_RechargeEffectAsset;
        private GameObject m_RechargeEffectObj;
        #endregion

        #region 新手礼包特效
        EffectAssetItem m_NewGiftEffect;
        GameObject m_NewGiftEffectObj;
        /// <summary>
        /// Set once CheckNewGift starts handling the effect. Nothing in this class sets it back to
        /// false, so later CheckNewGift calls leave the effect alone.
        /// </summary>
        bool m_LoadNewGiftEffect = false;
        #endregion

        /// <summary>
        /// Comes from wndData.ExData in OnShowWnd; the "as" cast leaves it null when ExData is
        /// missing or of another type, so every use checks for null.
        /// </summary>
        private WorldUpButtomCreateParam createParam;
	    /// <summary>
	    /// Keeps OpenCarnivalActivityHandle from starting a second load while one is pending;
	    /// OnHideWnd resets it.
	    /// </summary>
	    private bool isLoadCarnivalAsset=false;
        /// <summary>
        /// True means the menu is expanded. OnEnable sets it true, OnHideWnd sets it false, and
        /// ClickOpenUpExtendBtn flips it.
        /// </summary>
        private bool openMenu;
        /// <summary>
        /// Idol exchange config rows, fetched on the first red point check and kept for the life of
        /// the window.
        /// </summary>
        private List<Item_t_activity_exchange> exchargeList;
        private ActivityExchange activityExcharge;

        /// <summary>
        /// Opens this window synchronously through UIManager under ui_world; param travels with the
        /// call and is read back as ExData in OnShowWnd.
        /// </summary>
        public static void CreateUI(WorldUpButtomCreateParam param, UIFlag preFlag = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_world_up_button, preFlag, false, param);
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_world_up_button;
        }

        /// <summary>
        /// Each listener added here has a matching RemoveListener with the same delegate in
        /// RemoveMessage. A handler left registered would keep calling into this window after it is
        /// gone.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();

            // Only these five buttons are handed to FuncOpenManager; the other buttons are shown
            // and hidden by this class alone.
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.GuideGrowth, m_BtnGuideGrowth);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.CheckIn, m_BtnCheckIn);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.Activity, m_BtnActivity);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.Rank, m_BtnRank);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.WishingWell, m_BtnWishingWell);
			
			#region 注册事件			

            //神的祝福活动
            Messenger<bool>.AddListener("IsShowGodBlessUI", RefreshRootStatus);

            //星力大道
            Messenger<bool>.AddListener(ClientActivity.Activity_StarLightIsShow, IsShowStarLight);

            // The fish UI hides or shows this whole game object, not a single button.
            Messenger<bool>.AddListener("IsShowFishUI", RefresnFishStatus);

            Messenger<bool>.AddListener("clientMysticIsShow", IsShowMysticShop);
            Messenger<bool>.AddListener("clientSongZiShopIsShow", IsShowSongZiShop);


            // The uint id is delivered but not read by IsShowDancerGift.
            Messenger<bool, uint>.AddListener(ClientActivity.Activity_DancerGiftIsShow, IsShowDancerGift);

            Messenger<bool>.AddListener("Str_ShowCarnivalBtn", ShowCarnivalActivity);

            #endregion

            // A recharge info refresh re-checks the new-player gift, whose visibility depends on
            // HasGiftCharged.
            Messenger.AddListener("OnRefreshRechargeInfo", RefreshRecharge);
            // Only the second ushort is passed on. CheckSongZiTreasureOpen does not read it and
            // checks IsOpenSongZiTreasure instead.
            Messenger<ushort, ushort>.AddListener("OnRefreshLevel", OnRefreshLevel);
            Messenger<bool>.AddListener("Str_OnOpenActivityTuanZiGift", OnOpenTuanziState);
            Messenger.AddListener("Str_RefreshSpecialGiftTime", RefreshSpecialGiftActive);
            // The server's carnival info response; it arrives after IsShowCarnivalActivity sends
            // its request.
            Messenger<GameMsg_S2C_ActivityCarnivalInfoRes>.AddListener("Str_OpenCarnivalActivityHandle", OpenCarnivalActivityHandle);

        }
        /// <summary>
        /// Mirrors RegisterMessage one for one, with the same event names and handlers, so every
        /// subscription is dropped.
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();

            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.GuideGrowth, m_BtnGuideGrowth);
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.CheckIn, m_BtnCheckIn);
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.Activity, m_BtnActivity);
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.Rank, m_BtnRank);
            FuncOpenManager.Singleton.UIUnRegisterBtn(eFuncOpenKey.WishingWell, m_BtnWishingWell);

            
            #region 取消事件
            Messenger<bool>.RemoveListener("IsShowGodBlessUI", RefreshRootStatus);

            Messenger<bool>.RemoveListener(ClientActivity.Activity_StarLightIsShow, IsShowStarLight);

            Messenger<bool>.RemoveListener("IsShowFishUI", RefresnFishStatus);

            Messenger<bool>.RemoveListener("clientMysticIsShow", IsShowMysticShop);
            Messenger<bool>.RemoveListener("clientSongZiShopIsShow", IsShowSongZiShop);

            

            Messenger<bool, uint>.RemoveListener(ClientActivity.Activity_DancerGiftIsShow, IsShowDancerGift);

            Messenger<bool>.RemoveListener("Str_ShowCarnivalBtn", ShowCarnivalActivity);

            #endregion

            


            Messenger.RemoveListener("OnRefreshRechargeInfo", RefreshRecharge);
            Messenger<ushort, ushort>.RemoveListener("OnRefreshLevel", OnRefreshLevel);
            Messenger<bool>.RemoveListener("Str_OnOpenActivityTuanZiGift", OnOpenTuanziState);
            Messenger.RemoveListener("Str_RefreshSpecialGiftTime", RefreshSpecialGiftActive);
            Messenger<GameMsg_S2C_ActivityCarnivalInfoRes>.RemoveListener("Str_OpenCarnivalActivityHandle", OpenCarnivalActivityHandle);
        }
        /// <summary>
        /// Click handlers are assigned with "=", so each button has exactly the one handler set
        /// here.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnGuideGrowth).onClick = ClickGuideGrowth;
            UIEventListener.Get(m_BtnCheckIn).onClick = ClickCheckIn;
            UIEventListener.Get(m_btnRecharge).onClick = ClickRecharge;
            UIEventListener.Get(m_BtnActivity).onClick = ClickOpenActiviy;
            UIEventListener.Get(m_BtnRank).onClick = ClickOpenRank;
            UIEventListener.Get(m_BtnWishingWell).onClick = ClickOpenWishingWell;
            UIEventListener.Get(m_btnOpenMenu.gameObject).onClick = ClickOpenUpExtendBtn;
            UIEventListener.Get(m_BtnFacebook).onClick = ClickFacebookBtn;
            UIEventListener.Get(m_BtnSpecialGift).onClick = ClickSpecialGift;
            UIEventListener.Get(m_BtnStarLight).onClick = ClickStarLight;
            UIEventListener.Get(m_ComeAcrossBtn).onClick = ClickComeAcrossBtn;
            UIEventListener.Get(m_BtnBlindBox).onClick = ClickBlindBox;
            UIEventListener.Get(m_BtnIdolThrone).onClick = ClickOpenIdolThrone;
            UIEventListener.Get(m_BtnIdolActivity.gameObject).onClick = FestivalClick;
            UIEventListener.Get(m_BtnShowMystic.gameObject).onClick = ShowMysticClick;
            UIEventListener.Get(m_BtnNewFlash).onClick = ClickNewFlash;
            UIEventListener.Get(m_BtnMagicMark).onClick = OnClickMagicMark;
            UIEventListener.Get(m_BtnCarnivalActivity).onClick = OnClickCarnivalActivity;
            UIEventListener.Get(m_BtnNewGift).onClick = OnClickNewGift;
            UIEventListener.Get(m_BtnPinenutsShop).onClick = OnClickPinenutsShop;
            UIEventListener.Get(m_BtnDancerGift).onClick = OnClickDancerGift;
            UIEventListener.Get(m_BtnSongZiTreasure).onClick = OnClickSongZiTreasure;
            UIEventListener.Get(m_Btn_TuanZiGift).onClick = OnClickTuanZiGift;
            UIEventListener.Get(m_BtnSevenDaysBattle).onClick = ClickSevenDaysBattle;
            // Cached here because ClickOpenUpExtendBtn and the animation callbacks toggle it on
            // every menu change.
            openMenuCollider = m_btnOpenMenu.GetComponent<BoxCollider>();
			Transform anchorTR = transform.Find("Panel_3/Anchor_TR");
            // Attaches SafeArea to the top-right anchor for the north-east corner and passes it
            // the "Root/MenuBg" path.
            SafeArea.AddComponent(anchorTR, ESafeArea.EAST_NORTH, new List<string>() { "Root/MenuBg" });
			
        }

        /// <summary>
        /// Each feature's state is read from its singleton here, and the Messenger listeners keep
        /// it current afterwards. The red point registration and the three event subscriptions come
        /// last and are undone in OnHideWnd.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // May be null; the absolute override and OnReadShow both skip their work in that case.
            createParam = (wndData.ExData) as WorldUpButtomCreateParam;

            SafeArea area = this.m_WidgetAnchor.gameObject.GetComponent<SafeArea>();
            if (area != null)
            {
                area.OnAdaptation();
                // Half the safe-area inset widens the menu background tween, so the background
                // still reaches the notch edge. Only the change since the last show is added.
                float offset = area.w / 2;
                // Example: with w = 88 on the first show the offset is 44 and 44 is added. On
                // another show with w = 88, 0 is added. If w becomes 60, 30 − 44 = −14 is added,
                // which leaves both widths 30 above their base values.
                tweenSpriteSizeTo1.fromWidthAndHeight.x += offset - m_TweenSafeAreaOffset;
                tweenSpriteSizeTo2.toWidthAndHeight.x += offset - m_TweenSafeAreaOffset;
                m_TweenSafeAreaOffset = offset;
            }

            //星力大道
            IsShowStarLight(CSingleton<ClientActivity>.Singleton.IsOpenStarLight);
            IsShowMagicMark(CSingleton<ClientActivity>.Singleton.IsOpenMagicMark);            

            // Only sends a request. The carnival button changes when the response reaches
            // OpenCarnivalActivityHandle.
            IsShowCarnivalActivity();

           
            
            // Sets the shared static tag index to the config's smallest tag type before the guide
            // growth check runs.
            CommonFunJump.guideGrowthTagIndex = Config_t_guidance_of_growth.Singleton.minTagType;
            CheckGuideGrowthIsOpen();

            // An absolute of 0 counts as "no override" and keeps the anchor's existing value.
            if (createParam != null && createParam.absolute != 0)
            {
                m_WidgetAnchor.topAnchor.absolute = createParam.absolute;
            }

            CheckMeetIsopen();
            CheckFacebookIsopen();
            // Only requests the special gift info. The button is set in RefreshSpecialGiftActive
            // when "Str_RefreshSpecialGiftTime" arrives.
            CheckSpecialGiftIsOpen();
            CheckBlindBoxIsopen();
            CheckNewGift();
            // Reads row 0 of the config, so the table needs at least one row.
            m_IdolActivityName.text = Config_t_activity_idolroad_constant.Singleton.Array[0].f_Activity_Name;
            CheckFestivalIsOpen();

            // CheckDancerGiftOpen can only turn the button on; hiding it happens through the
            // Activity_DancerGiftIsShow message.
            CheckDancerGiftOpen();
            IsShowMysticShop(CSingleton<ClientMysticShop>.Singleton.isOpen);
            IsShowSongZiShop(CSingleton<ClientSongZiShop>.Singleton.isOpen);
            IsShowSongZiTreasure(CSingleton<ClientActivity>.Singleton.IsOpenSongZiTreasure);
            IsShowTuanZiGitf(CSingleton<ClientActivity>.Singleton.IsOpenTuanZiGift);
            // The seven days button is shown only while the player has at least one seven days
            // quest.
            IsShowSevenDays(CSingleton<ClientTask>.Singleton.SevenDaysActivityQuestList.Count > 0);

            // Causes GetLittleRedPoint to be enumerated for this window's red points.
            LittleRedPointManager.Singleton.Register(this);
            // OnHideWnd removes these same three handlers, so every show must be matched by a hide
            // to avoid a second subscription.
            CSingleton<ClientTask>.Singleton.TaskChangeEvent += OnStarLight;
            CSingleton<ClientActivity>.Singleton.StarLightEvent += OnStarLight;
            CSingleton<ClientCheckIn>.Singleton.ChickInEvent += OnCheckInChange;
            // The true argument is ignored; OnStarLight reads the current red point state itself.
            OnStarLight(true);
            OnCheckInChange();
        }

        /// <summary>
        /// When the parameter says the window is not on the world screen, openMenu is flipped once,
        /// for example from the expanded state OnEnable sets to collapsed.
        /// </summary>
        public override void OnReadShow()
        {
            base.OnReadShow();
            if (createParam != null)
            {
                if (!createParam.isWorld)
                {
                    ClickOpenUpExtendBtn();
                }
            }

        }

        /// <summary>
        /// arg2 is passed on as the role level.
        /// </summary>
        private void OnRefreshLevel(ushort arg1, ushort arg2)
        {
            CheckSongZiTreasureOpen(arg2);
        }

        /// <summary>
        /// 是否显示神秘商店
        /// </summary>
        /// <param name="isShow"></param>
        private void IsShowMysticShop(bool isShow)
        {
            m_BtnShowMystic.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }

        ///是否显示松子商店
        private void IsShowSongZiShop(bool isShow)
        {
            m_BtnPinenutsShop.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }
        private void IsShowSongZiTreasure(bool isShow)
        {
            m_BtnSongZiTreasure.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }


	    /// <summary>
	    /// Called both on show and from the "Str_OnOpenActivityTuanZiGift" message through
	    /// OnOpenTuanziState.
	    /// </summary>
	    private void IsShowTuanZiGitf(bool isShow)
        {
            m_Btn_TuanZiGift.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }
	
        /// <summary>
        /// Only activates the button. It does not reposition the grid or replay the menu, and it
        /// never hides the button.
        /// </summary>
        private void CheckDancerGiftOpen()
        {
            if (CSingleton<ClientActivity>.Singleton.DancerGiftIsOpen)
            {
                m_BtnDancerGift.SetActive(true);
            }
        }
	
	    private void OnOpenTuanziState(bool isOpen)
        {
            IsShowTuanZiGitf(isOpen);

        }

        /// <summary>
        /// 检查松子宝藏
        /// </summary>
        /// <param name="roleLevel"></param>
        private void CheckSongZiTreasureOpen(ushort roleLevel)
        {
            if (CSingleton<ClientActivity>.Singleton.IsOpenSongZiTreasure)
            {
                m_BtnSongZiTreasure.SetActive(true);
                m_UpBtnRootGrid.repositionNow = true;
                ShowUpExtendBtn();

            }
        }

        /// <summary>
        /// id is not read; only isShow decides visibility.
        /// </summary>
        private void IsShowDancerGift(bool isShow, uint id)
        {
            
            m_BtnDancerGift.SetActive(isShow);

            m_UpBtnRootGrid.repositionNow = true;

            ShowUpExtendBtn();
        }

        private void IsShowMagicMark(bool isShow)
        {
            m_BtnMagicMark.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }

        /// <summary>
        /// 显示嘉年华
        /// </summary>
        private void IsShowCarnivalActivity()
        {
            GameMsg_C2S_ActivityCarnivalInfo req = new GameMsg_C2S_ActivityCarnivalInfo();
            CSingleton<ClientActivity>.Singleton.SendMsg_ISOpenCarnivalActivityHandle(req);
        }

        /// <summary>
        /// 打开嘉年华活动
        /// </summary>
        /// <param name="res"></param>
        private void OpenCarnivalActivityHandle(GameMsg_S2C_ActivityCarnivalInfoRes res)
        {
            // Visibility comes from ClientActivity.CarnivalOpen, not from fields of res.
            bool open = CSingleton<ClientActivity>.Singleton.CarnivalOpen;
            m_BtnCarnivalActivity.SetActive(open);
			
            if(open)
            {
				// A load starts only when no asset exists and none is pending. The callback sets
				// the new effect to the openMenu value current when it arrives.
				if(m_CarnivalAsset == null && !isLoadCarnivalAsset)
				{
					isLoadCarnivalAsset=true;
	                GameHelper.LoadEffect(EffectAssetHelp.Subfolder_UI,"uifx_jianianhua_001",m_BtnCarnivalActivity.transform,true,new Vector3(-1,-32,0),
	                (EffectAssetItem assest,UnityEngine.GameObject obj) =>
	                {
	                    m_CarnivalAsset = assest;
	                    m_CarnivalEffect = obj;
	                    m_CarnivalEffect.SetActive(openMenu);
	                });
				}
				else if(m_CarnivalEffect != null)
				{
					// An effect already loaded is re-synced to openMenu. While a load is still
					// pending, neither branch acts.
					m_CarnivalEffect.SetActive(openMenu);
				}
            }
            else
            {
                // A closed carnival unloads the effect pair.
                GameHelper.UnLoadEffect(m_CarnivalAsset, m_CarnivalEffect);
            }
            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }

        /// <summary>
        /// Sets the carnival button directly from the broadcast flag without looking at
        /// CarnivalOpen.
        /// </summary>
        public void ShowCarnivalActivity(bool show)
        {
            m_BtnCarnivalActivity.SetActive(show);

            m_UpBtnRootGrid.repositionNow = true;
            ShowUpExtendBtn();
        }

        /// <summary>
        /// Undoes what OnShowWnd set up: collapses the menu, allows a new carnival load, drops the
        /// idol icon, unsubscribes events and removes both keyed red points.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Collapsing here runs the hide animation, whose callback turns off the menu
            // background.
            openMenu = false;
            ShowUpExtendBtn();
			isLoadCarnivalAsset=false;
            // After Destroy the field is cleared, so the next CheckFestivalIsOpen creates and
            // loads a new image item.
            if (m_idolActivityAsset!=null)
            {
                m_idolActivityAsset.Destroy();
                m_idolActivityAsset = null;
                m_BtnIdolActivity.mainTexture = null;
            }
            CSingleton<ClientTask>.Singleton.TaskChangeEvent -= OnStarLight;
            CSingleton<ClientActivity>.Singleton.StarLightEvent -= OnStarLight;
            CSingleton<ClientCheckIn>.Singleton.ChickInEvent -= OnCheckInChange;

            // The keys are the same hash code strings used by OnStarLight and OnCheckInChange.
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BtnStarLight.GetHashCode().ToString());
            LittleRedPointManager.Singleton.RemoveEventDrive(m_BtnCheckIn.GetHashCode().ToString());
        }

        /// <summary>
        /// Releases the four effect pairs this window can hold.
        /// </summary>
        void OnDestroy()
        {
            //释放所有特效资源缓存
            GameHelper.UnLoadEffect(m_blindBoxAsset, m_blindBoxEffect);
            GameHelper.UnLoadEffect(m_RechargeEffectAsset, m_RechargeEffectObj);
            GameHelper.UnLoadEffect(m_CarnivalAsset, m_CarnivalEffect);
            GameHelper.UnLoadEffect(m_NewGiftEffect, m_NewGiftEffectObj);
        }

        /// <summary>
        /// Each time the object becomes active, the menu starts expanded and the show animation
        /// plays.
        /// </summary>
        void OnEnable()
        {
            //重新打开界面显示 全部展开
            openMenu = true;
            ShowUpExtendBtn();
        }

        /// <summary>
        /// After the base toggles the root, the menu state is replayed, and a collapsed menu also
        /// has its group alpha set to 0.
        /// </summary>
        public override void SetActiveByRoot(bool state)
        {
            base.SetActiveByRoot(state);
            ShowUpExtendBtn();
            //强行修改透明度0
            if (!openMenu)
            {
                activitiesGroup.alpha = 0;
            }
        }

        /// <summary>
        /// Sets the guide growth button inactive on every call, whatever the function state.
        /// </summary>
        private void CheckGuideGrowthIsOpen()
        {
            bool _isOpen = false;
            this.m_BtnGuideGrowth.SetActive(_isOpen);
        }

        /// <summary>
        /// Only requests the info; the result is applied by RefreshSpecialGiftActive.
        /// </summary>
        private void CheckSpecialGiftIsOpen()
        {
            CSingleton<ClientActivity>.Singleton.GetSpecialGiftInfo();
        }

        /// <summary>
        /// Unlike most toggles here, it repositions the grid without replaying ShowUpExtendBtn.
        /// </summary>
        private void RefreshSpecialGiftActive()
        {
            m_BtnSpecialGift.gameObject.SetActive(CSingleton<ClientActivity>.Singleton.SpecialGiftIsOpen);
            m_UpBtnRootGrid.repositionNow = true;
        }

        private void ClickGuideGrowth(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_guide_growth);
        }
        private void ClickCheckIn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_checkin);
        }
        private void ClickFacebookBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_facebook);
        }
        private void ClickComeAcrossBtn(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_come_across);
        }
        private void ClickSevenDaysBattle(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_seven_days_of_battle);
        }
        private void ClickNewFlash(GameObject go)
        {
            // Opens the billboard window under the ui_newflash parent with no extra data.
            UIManager.ShowUISync(UIFlag.ui_newflash, UIFlag.ui_newflash_billboard, UIFlag.none, false, null);
        }
        private void ClickOpenIdolThrone(GameObject go)
        {
            CommonFunJump.Singleton.FunWndSkip((uint)eFuncOpenKey.IdolRanking);
        }
        private void ClickBlindBox(GameObject go)
        {
            // Passes ui_blind_box as both the parent and the window flag.
            UIManager.ShowUISync(UIFlag.ui_blind_box, UIFlag.ui_blind_box, UIFlag.none, false, null);
        }
        /// <summary>
        /// 偶像活动
        /// </summary>
        private void FestivalClick(GameObject go)
        {
            if (CSingleton<ClientActivity>.Singleton.IdolRoad_ExchangeIsOpen)
            {
                CSingleton<ClientActivity>.Singleton.SendMsgGetActivityExchangeInfo((uint)ActivityType.IdolExchangeActivity, () =>
                {
                    UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_activity, UIFlag.none, false, null);
                });
            }
            if (CSingleton<ClientActivity>.Singleton.IdolRoad_RecycleIsOpen)
            {
                CSingleton<ClientActivity>.Singleton.SendMsgGetRecycleInfo();
            }
        }
        private void ShowMysticClick(GameObject go)
        {
            UI_ShopMysticWnd.CreateUI();
        }
        private void ClickRecharge(GameObject go)
        {
            CSingleton<ClientVIP>.Singleton.OpenChargeWnd();
        }
        /// <summary>
        /// success turns true only when Lua is on, the UI_ActivityWnd table exists and it has a
        /// Show function; otherwise the "system not open" tip appears.
        /// </summary>
        private void ClickOpenActiviy(GameObject go)
        {
            bool success = false;
            if (GameDefine.IsOpenLua)
            {
                XLua.LuaTable t = XLuaManager.Singleton.GetLuaTable("UI_ActivityWnd");
                if (t != null)
                {
                    Action a = t.Get<Action>("Show");
                    if (a != null)
                    {
                        a();
                        success = true;
                    }
                }
            }

            //XLua打不开的时候提示未开启
            if (!success)
            {
                UIMessageMgr.ShowSystemUnopenedMsgTip();
            }
        }

        private void ClickService(GameObject _go)
        {
            UIManager.ShowUISync(UIFlag.ui_service);
        }

        private void ClickSpecialGift(GameObject go)
        {
            UI_SpecialGiftWnd.Create();
        }
        private void ClickStarLight(GameObject go)
        {
            UI_StarLightWnd.Create();
        }
        private void ClickEntertainmentWar(GameObject go)
        {
            UI_EntertainmentWarWnd.Create();
        }
        /// <summary>
        /// Same Lua lookup and fallback as ClickOpenActiviy, using the bingo window table.
        /// </summary>
        private void OnClickBingoBtn(GameObject go)
        {
            bool success = false;
            if (GameDefine.IsOpenLua)
            {
                XLua.LuaTable t = XLuaManager.Singleton.GetLuaTable("UI_Activity_BingoWnd");
                if (t != null)
                {
                    Action a = t.Get<Action>("Show");
                    if (a != null)
                    {
                        a();
                        success = true;
                    }
                }
            }

            //XLua打不开的时候提示未开启
            if (!success)
            {
                UIMessageMgr.ShowSystemUnopenedMsgTip();
            }
        }

        /// <summary>
        /// Same Lua lookup and fallback as ClickOpenActiviy, using the magic mark window table.
        /// </summary>
        private void OnClickMagicMark(GameObject go)
        {
            bool success = false;
            if (GameDefine.IsOpenLua)
            {
                XLua.LuaTable t = XLuaManager.Singleton.GetLuaTable("UI_Activity_MagicMarkWnd");
                if (t != null)
                {
                    Action a = t.Get<Action>("Show");
                    if (a != null)
                    {
                        a();
                        success = true;
                    }
                }
            }

            //XLua打不开的时候提示未开启
            if (!success)
            {
                UIMessageMgr.ShowSystemUnopenedMsgTip();
            }
        }

        private void OnClickCarnivalActivity(GameObject go)
        {
            CommonFunJump.Singleton.OpenCarnivalActivity();
        }

        /// <summary>
        /// Inside a room window, it opens the rank window and hides the room window's root.
        /// Otherwise it opens the world map's hall of fame building.
        /// </summary>
        private void ClickOpenRank(GameObject go)
        {
            UIWndBase wndBase = CommonFunJump.Singleton.GetCurrentRoomUIWnd();
            if (wndBase != null)
            {
                UIManager.ShowUISync(UIFlag.ui_rank);
                wndBase.SetActiveByRoot(false);
            }
            else
            {
                AppInterface.GUIModule.WorldMapCtrl.OpenBuilding(WorldMapView.BuildingType.HallofFame);
            }
        }

        private void ClickOpenWishingWell(GameObject go)
        {
            CommonFunJump.Singleton.FunWndSkip((uint)eFuncOpenKey.WishingWell);
        }
        /// <summary>
        /// 新手礼包
        /// </summary>
        /// <param name="go"></param>
        private void OnClickNewGift(GameObject go)
        {
            UI_NewGiftWnd.CreateWnd();
        }
        /// <summary>
        /// 松子商店
        /// </summary>
        /// <param name="go"></param>
        private void OnClickPinenutsShop(GameObject go)
        {
            UI_Pinenuts_Shop.CreateUI();
        }

        private void OnClickDancerGift(GameObject go)
        {
            UI_DancerGift.CreateUI();
        }

        private void OnClickSongZiTreasure(GameObject go)
        {
            UI_SongZi_Treasure.CreateUI();
        }

        /// <summary>
        /// 团子礼包
        /// </summary>
        /// <param name="go"></param>
        private void OnClickTuanZiGift(GameObject go)
        {
            // Checks IsOpenTuanZiGift again at click time, so a button still shown after the gift
            // closes does nothing.
            if (CSingleton<ClientActivity>.Singleton.IsOpenTuanZiGift)
            {
                UI_Activity_World_TuanZiGift.Create();
            }
        }

        /// <summary>
        /// 展开收起 活动按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickOpenUpExtendBtn(GameObject go=null)
        {
            // Stays disabled until the animation callback in ShowUpExtendBtn enables it again.
            openMenuCollider.enabled = false;
            openMenu = !openMenu;
            ShowUpExtendBtn();
        }

        /// <summary>
        /// Syncs every loaded effect to openMenu, then plays the matching animation and broadcasts
        /// the state. It is replayed after almost every visibility change, so it has to be safe to
        /// call again and again.
        /// </summary>
        private void ShowUpExtendBtn()
        {
            if (m_blindBoxEffect!=null)
            {
                m_blindBoxEffect.SetActive(openMenu);
            }
            if (m_CarnivalEffect!=null)
            {
                m_CarnivalEffect.SetActive(openMenu);
            }
            if (m_RechargeEffectObj!=null)
            {
                m_RechargeEffectObj.SetActive(openMenu);
            }
            if (m_NewGiftEffectObj!=null)
            {
                m_NewGiftEffectObj.SetActive(openMenu);
            }
            // Divides the count into groups of eight, rounded up. Example: 17 gives 17 / 8 = 2
            // with remainder 1, so tep becomes 3; 16 gives exactly 2.
            int count = getIsOpenActivitiesCount();
            int tep = (count / 8);
            if ((count % 8)>0)
            {
                tep++;
            }
            // Callbacks are assigned with "=", so only the latest OnShow or OnHide is kept. Sprite
            // and collider changes wait until the animation reports its end.
            if (openMenu)
            {
                m_MenuBg.gameObject.SetActive(true);
                animation.OnShow =()=>
                {
                    m_btnOpenMenu.spriteName = "new/btn_menu_open";
                    openMenuCollider.enabled = true;
                };
                animation.Show();
            }
            else
            {
                animation.OnHide =()=>
                {
                    m_btnOpenMenu.spriteName = "new/btn_menu_close";
                    m_MenuBg.gameObject.SetActive(false);
                    openMenuCollider.enabled = true;
                };
                animation.Hide();
            }
            // Tells other listeners whether the menu is now expanded.
            Messenger<bool>.Broadcast("Str_RefeshWorldMenuBgShow", openMenu);
            
        }
        /// <summary>
        /// 获取按钮是否开启的数量
        /// </summary>
        /// <returns></returns>
        private int getIsOpenActivitiesCount()
        {
            int tep = 0;
            // Counts one whenever the world map view exists.
            if (AppInterface.GUIModule.WorldMapCtrl.View!=null)
            {
                tep++; //活动中心
            }
            if (CSingleton<ClientActivity>.Singleton.SpecialGiftIsOpen)
            {
                tep++;//特权礼包
            }
            if (CSingleton<ClientMysticShop>.Singleton.isOpen)
            {
                tep++;//神秘商店
            }
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BlindBox))
            {
                tep++;//宝箱
            }
            if (CSingleton<ClientActivity>.Singleton.IsOpenStarLight)
            {
                tep++; //星力大道
            }
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Meet))
            {
                tep++;// 点赞圆
            }
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Facebook))
            {
                tep++;//共鸣圆
            }
            if (CheckFestivalIsOpen())
            {
                tep++;  //偶像活动
            }
            if (CSingleton<ClientActivity>.Singleton.IsOpenFishExchange)
            {
                tep++;  //钓鱼
            }
            if (CSingleton<ClientActivity>.Singleton.IsOpenMagicMark)
            {
                tep++; //魔法契印
            }
            if (CSingleton<ClientMysticShop>.Singleton.isOpen)
            {
                tep++; //神秘商店
            }
            // These three are always counted.
            tep++; //幸运旋转
            tep++;//星剑光辉
            tep++;//充值
            // Counted from the button's own active state, not from a feature flag.
            if (m_BtnNewFlash.activeSelf)
            { tep++; }  // 最强势范
            return tep;
        }

        /// <summary>
        /// 检测七天大战是否开启
        /// </summary>
        private void IsShowSevenDays(bool isShow)
        {
            m_BtnSevenDaysBattle.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
        }

        /// <summary>
        /// 检测宝箱功能是否开启
        /// </summary>
        public void CheckBlindBoxIsopen()
        {
            m_BtnBlindBox.SetActive( CSingleton<ClientPlayer>.Singleton.isSystemOpen( EFunctionSwitch.EFunctionSWitch_BlindBox));
            m_UpBtnRootGrid.repositionNow = true;
        }

        /// <summary>
        /// 检测 新手礼包 是否开启
        /// </summary>
        private void CheckNewGift()
        {
            bool isOpen = Config_t_RechargeFirst.Singleton.Array[1].f_switch == 1 && !CSingleton<ClientVIP>.Singleton.HasGiftCharged;
            m_BtnNewGift.SetActive(isOpen);
            if (isOpen && !m_LoadNewGiftEffect)
            {
                m_LoadNewGiftEffect = true;
                if (m_NewGiftEffect==null)
                {  
                    // The callback sets the new effect to the openMenu value current when loading
                    // finishes.
                    GameHelper.LoadEffect(EffectAssetHelp.Subfolder_UI, "uifx_xinshoulibao_001", m_BtnNewGift.transform, true, Vector3.zero, (asset, obj) =>
                    {
                        m_NewGiftEffect = asset;
                        m_NewGiftEffectObj = obj;
                        m_NewGiftEffectObj.SetActive(openMenu);
                    });
                }
                else
                {
                    m_NewGiftEffectObj.SetActive(openMenu);
                }
               
            }
            m_UpBtnRootGrid.repositionNow = true;
        }

        /// <summary>
        /// A shown star light button also requests the star avenue info.
        /// </summary>
        private void IsShowStarLight( bool isShow )
        {
            m_BtnStarLight.SetActive(isShow);
            m_UpBtnRootGrid.repositionNow = true;
            if (isShow)
            {
                CSingleton<ClientActivity>.Singleton.GetStarAvenueInfo();
            }
        }

        /// <summary>
        /// Open when any of the drop, exchange or recycle flags is set. It also keeps the button
        /// and its icon in step, so the red point predicates and the count call it for that side
        /// effect as well.
        /// </summary>
        bool CheckFestivalIsOpen()
        {
            bool isopen = CSingleton<ClientActivity>.Singleton.IdolRoad_DropIsOpen||
                CSingleton<ClientActivity>.Singleton.IdolRoad_ExchangeIsOpen|| CSingleton<ClientActivity>.Singleton.IdolRoad_RecycleIsOpen;

            // Acts only when the state actually changes, which avoids a reposition and menu replay
            // on every red point poll.
            if (m_BtnIdolActivity.gameObject.activeSelf != isopen)
            {
                m_BtnIdolActivity.gameObject.SetActive(isopen);
                m_UpBtnRootGrid.repositionNow = true;
                ShowUpExtendBtn();
            }
            if (isopen)
            {
                // The icon asset is created once and reused. OnHideWnd destroys it and clears
                // the field, so a later show loads a new item.
                if (m_idolActivityAsset==null)
                {
                    // Builds the icon from the "Activity/Bg/" folder and the row 0 icon name, and
                    // assigns the texture when loading completes.
                    m_idolActivityAsset = new ImageAssetItem("Activity/Bg/", Config_t_activity_idolroad_constant.Singleton.Array[0].f_Activity_Icon);
                    m_idolActivityAsset.Load(() =>
                    {
                        m_BtnIdolActivity.mainTexture = m_idolActivityAsset.TexObject;
                    });
                }
                else
                {
                    m_BtnIdolActivity.mainTexture = m_idolActivityAsset.TexObject;
                }
            }
            return isopen;
        }

        /// <summary>
        /// The new gift depends on recharge state, so a recharge refresh simply re-runs that check.
        /// </summary>
        void RefreshRecharge()
        {
            CheckNewGift();
        }

        /// <summary>
        /// Returns true for the first exchange row with enough material, a nonzero PlayerPrefs flag
        /// and uses left. A limit of 0 means unlimited, and a row with no record is also treated as
        /// available. Example: limit 3 with 2 recorded returns true; with 3 recorded the row is
        /// skipped.
        /// </summary>
        bool CheckFestivalNeedShowRedLittlePoint()
        {
            if (!CSingleton<ClientActivity>.Singleton.IdolRoad_ExchangeIsOpen)
            {
                return false;
            }
            if (exchargeList == null)
            {
                exchargeList = Config_t_activity_exchange.Singleton.GetItemsByActivityType((uint)ActivityType.IdolExchangeActivity);
            }
            // Fetched again on every call, so the limits are checked against current server
            // records while the config list stays cached.
            activityExcharge = CSingleton<ClientActivity>.Singleton.GetActivityExchangeByType(ActivityType.IdolExchangeActivity);
            for (int i = 0, len = exchargeList.Count; i < len; i++)
            {
                if (CSingleton<ClientItem>.Singleton.GetItemAllCount(exchargeList[i].Material.m_nItemID) >= exchargeList[i].Material.m_nCount
                    && UnityEngine.PlayerPrefs.HasKey(exchargeList[i].PlayerPrefsKey)
                    && UnityEngine.PlayerPrefs.GetInt(exchargeList[i].PlayerPrefsKey) != 0)
                {
                    if (exchargeList[i].f_LimitNum == 0)
                    {
                        return true;
                    }
                    else if (!activityExcharge.m_mapRecord.ContainsKey((ushort)exchargeList[i].f_ID))
                    {
                        return true;
                    }
                    else if (activityExcharge.m_mapRecord[(ushort)exchargeList[i].f_ID] < exchargeList[i].f_LimitNum)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The argument is replaced by ClientActivity's own red point check, so callers cannot
        /// force the value.
        /// </summary>
        void OnStarLight(bool add)
        {
            add = CSingleton<ClientActivity>.Singleton.isNeedShowRedPoint();
            LittleRedPointManager.Singleton.Show(m_BtnStarLight.GetHashCode().ToString(), add);
        }

        /// <summary>
        /// A true argument forces the dot on; false falls back to ClientCheckIn.ShowRedPoint.
        /// </summary>
        void OnCheckInChange(bool add = false)
        {
            if (!add)
                add = CSingleton<ClientCheckIn>.Singleton.ShowRedPoint();
            LittleRedPointManager.Singleton.Show(m_BtnCheckIn.GetHashCode().ToString(), add);
        }

        /// <summary>
        /// The items are yielded lazily, in this order; the three Lua-driven entries exist only
        /// when Lua is on. showActivity is computed once during enumeration, and the menu predicate
        /// later reads that snapshot instead of calling the Lua function again.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.None, m_ComeAcrossBtn.GetComponent<UIWidget>(), new Vector3(30, 13), CSingleton<ClientCouple>.Singleton.ShowMeetRedPoint);
            bool showActivity = false;
            if (GameDefine.IsOpenLua)
            {
                XLua.LuaTable activityRedPoint = XLuaManager.Singleton.GetLuaTable("ActivityLittleRedPoint");
                Func<bool> showRedPoint_activity = activityRedPoint.Get<Func<bool>>("ShowRedPoint_Activity");
                UIWidget targetActivity = m_BtnActivity.transform.Find("Sprite").GetComponent<UIWidget>();
                yield return new LittleRedPoint(eFuncOpenKey.Activity, targetActivity, new Vector3(30, 13), showRedPoint_activity);
                showActivity = showRedPoint_activity();
                Func<bool> showRedPoint_MagicMark = activityRedPoint.Get<Func<bool>>("ShowRedPoint_MagicMark");
                UIWidget targetMagicMark = m_BtnMagicMark.transform.GetComponent<UIWidget>();
                yield return new LittleRedPoint(eFuncOpenKey.None, targetMagicMark, new Vector3(30, 13), showRedPoint_MagicMark);

                Func<bool> showRedPoint_Carnival = XLuaManager.Singleton.GetLuaTable("UI_Activity_CarnivalWnd").Get<Func<bool>>("HasRedPoint");
                UIWidget targetCarnival = m_BtnCarnivalActivity.transform.GetComponent<UIWidget>();
                yield return new LittleRedPoint(eFuncOpenKey.None, targetCarnival, new Vector3(36, 14), showRedPoint_Carnival);
            }

            // The toggle's dot shows when any tracked source wants attention, but only while the
            // menu is collapsed, because the individual buttons are visible when it is expanded.
            yield return new LittleRedPoint(eFuncOpenKey.None, m_btnOpenMenu.GetComponent<UISprite>(), new Vector3(30, 13),
                ()=>
                {
                    //刷新一下偶像活动
                    CheckFestivalIsOpen();
                    return (CSingleton<ClientCouple>.Singleton.ShowMeetRedPoint() ||
                    CSingleton<ClientCheckIn>.Singleton.ShowRedPoint() ||
                    CSingleton<ClientMysticShop>.Singleton.isNeedShowRedPoint() ||
                    CSingleton<ClientSevenDays>.Singleton.isNeedShowRedPoint() ||
                    CSingleton<ClientActivity>.Singleton.isNeedShowRedPoint() ||
                    (showActivity && FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.Activity))) && !openMenu;
                });
            // The idol button gets two entries: one from the exchange check and one from
            // CheckFestivalIsOpen through the overload taking a string.
            yield return new LittleRedPoint(eFuncOpenKey.None, m_BtnIdolActivity.GetComponent<UIWidget>(), new Vector3(30, 13), CheckFestivalNeedShowRedLittlePoint);
            yield return new LittleRedPoint(eFuncOpenKey.None, m_BtnIdolActivity.GetComponent<UIWidget>(), new Vector3(30, 13), "", CheckFestivalIsOpen);
            yield return new LittleRedPoint(eFuncOpenKey.None, m_BtnPinenutsShop.GetComponent<UIWidget>(), new Vector3(30, 13), "", ()=> { return CSingleton<ClientSongZiShop>.Singleton.isOpen && CSingleton<ClientSongZiShop>.Singleton.ShowRedPoint; });
            // The string key matches the Show calls in OnStarLight, so those calls drive this
            // entry.
            yield return new LittleRedPoint(eFuncOpenKey.None, m_BtnStarLight.GetComponent<UIWidget>(), new Vector3(30, 13), m_BtnStarLight.GetHashCode().ToString());
            // The same keyed form as star light, tied to the CheckIn function key and driven by
            // OnCheckInChange.
            yield return new LittleRedPoint(eFuncOpenKey.CheckIn, m_BtnCheckIn.GetComponent<UIWidget>(), new Vector3(30, 13), m_BtnCheckIn.GetHashCode().ToString());
        }

        /// <summary>
        /// 检测交友功能是否开启
        /// </summary>
        public void CheckMeetIsopen()
        {
            // The button follows the meet function switch.
            m_ComeAcrossBtn.SetActive(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Meet));
            m_UpBtnRootGrid.repositionNow = true;
        }

        /// <summary>
        /// 检测共振功能是否开启
        /// </summary>
        public void CheckFacebookIsopen()
        {
            // The button follows the Facebook function switch.
            m_BtnFacebook.gameObject.SetActive(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Facebook));
            m_UpBtnRootGrid.repositionNow = true;
        }

        /// <summary>
        /// 检测充值是否开启
        /// </summary>
        public void ChecChargeIsopen()
        {
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Recharge))
            {
                m_btnRecharge.gameObject.SetActive(true);
                Transform effectPoint = m_btnRecharge.transform.Find("Effect");
                if (effectPoint.childCount==0)
                {
                    GameHelper.LoadEffect(EffectAssetHelp.Subfolder_UI, "uifx_scanniu_001", effectPoint, true, Vector3.zero, (assest, effect) =>
                    {
                        m_RechargeEffectAsset = assest;
                        m_RechargeEffectObj = effect;
                        m_RechargeEffectObj.SetActive(true);
                    });
                }
                else
                {
                    m_RechargeEffectObj.SetActive(true);
                }
                m_UpBtnRootGrid.repositionNow = true;
            }
            else
            {
                m_btnRecharge.gameObject.SetActive(false);
                m_UpBtnRootGrid.repositionNow = true;
            }
        }

        /// <summary>
        /// Hides the window's root while the bless UI is shown and restores it afterwards.
        /// </summary>
        private void RefreshRootStatus(bool isShowBlessUI)
        {
            this.SetActiveByRoot(!isShowBlessUI);
        }

        /// <summary>
        /// Toggles the whole object, so turning it back on runs OnEnable, which expands the menu
        /// again.
        /// </summary>
        void RefresnFishStatus(bool isShowFishUI)
        {
            NGUITools.SetActive(gameObject, !isShowFishUI);
        } 
    }
}
