/*
 * Runs the local player's common action bar in a room: ride, walk/run/fly motion, spirit skills,
 * baby carry and baby view, cloth awakening, and flight take-off and landing. InitWndOnAwake binds
 * every button to a click or press handler once. OnShowWnd resets the three extend panels and
 * refreshes every button state. RegisterMessage and RemoveMessage subscribe to Messenger events
 * that re-run those refreshes when room, flight, swim or cloth state changes. Click handlers check
 * guards (baby view, sitting, animation cards, spirit skills, vehicles) and then send requests
 * through ClientRoom, ClientSpirit or Messenger broadcasts. Shared fields such as curMotionType,
 * isUsingBabyView, canClickBtnRideOn, canClickBtnFly and currentFlightState carry the refresh
 * results into the click handlers, so a refresh must run before a click can act on the current
 * state.
 */
using System;
using Room;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// A window whose state is rebuilt from the ClientRoom, ClientPlayer, ClientSpirit and
    /// RoomModule singletons on each show and on each subscribed event. It keeps almost nothing
    /// beyond the shown fields.
    /// </summary>
    public class UI_RoomCommonWnd : UIWndBase
    {
        /// <summary>
        /// Hidden on every show. RefreshPlayerActionState shows it only while the local player has
        /// an animation card whose config f_anim_type is not 1. Clicking it stops that card.
        /// </summary>
        [SerializeField]
        UISprite btnRemove;

        /// <summary>
        /// Ride toggle. ActionRideOrWalkRes sets its sprite and its child "_@Label" text from the
        /// ride code 0, 1 or 3 built in SetRideBtnAndMotionBtnState.
        /// </summary>
        [SerializeField]
        UISprite btnRideSpr;

        /// <summary>
        /// When GameDefine.IsMotionOpen is set, this opens the motion extend panel. Otherwise it
        /// acts as a direct fly toggle, with the second icon and a fly label set in OnShowWnd.
        /// </summary>
        [SerializeField]
        UISprite btn_Motion;

        /// <summary>
        /// Opens the spirit skill extend panel. RefreshBtnOpenMove also uses its world x to anchor
        /// tpExtend.
        /// </summary>
        [SerializeField]
        UISprite btnSpiritSpr;

        /// <summary>
        /// OnShowWnd hides it when the baby switch is off, the couple state is Single, or the role
        /// level is below 15. The Baby_IsCanCarryInRoom event can show or hide it later.
        /// </summary>
        [SerializeField]
        UISprite btnBabySpr;

        /// <summary>
        /// Active only while m_FittingClothes reports an awakenable cloth. Its sprite is tinted
        /// black while an awaken request waits for OnClothAwakenEnd.
        /// </summary>
        [SerializeField]
        GameObject btn_ClothAwaken;

        // 技能
        [SerializeField]
        UISprite[] btnSpiritSkill;
        /// <summary>
        /// Opens the baby quick-carry window. It is tinted black while baby view is on.
        /// </summary>
        [SerializeField]
        UISprite btnBabyCarry;

        /// <summary>
        /// Toggles baby view. CheckBabyViewState swaps its sprite and label, and hides it in idol
        /// and meet rooms or when the baby-view switch is off.
        /// </summary>
        [SerializeField]
        UISprite btnBabyView;

        /// <summary>
        /// Opens the change-clothes window under the bag UI, unless that window is already open or
        /// baby view is on.
        /// </summary>
        [SerializeField]
        UISprite btnMagicChangeCloth;

        // 重叠面板遮罩
        [SerializeField]
        GameObject spiritExtendCollider;

        /// <summary>
        /// Opens the spirit quick-carry window after collapsing every extend panel.
        /// </summary>
        [SerializeField]
        GameObject btnQuickCarry;

        // extend
        [SerializeField]
        TweenAlpha taExtend;

        /// <summary>
        /// RefreshBtnOpenMove overwrites both from.x and to.x, so this tween only moves the panel
        /// vertically.
        /// </summary>
        [SerializeField]
        TweenPosition tpExtend;

        /// <summary>
        /// Fade for the baby list panel. It is reset and played the same way as taExtend.
        /// </summary>
        [SerializeField]
        TweenAlpha taBabyExtend;

        /// <summary>
        /// Slide for the baby list panel. Its x is re-anchored under btnBabySpr in
        /// RefreshBtnOpenMove.
        /// </summary>
        [SerializeField]
        TweenPosition tpBabyExtend;

        /// <summary>
        /// Fade for the motion panel that holds the btnStateChange buttons.
        /// </summary>
        [SerializeField]
        TweenAlpha taMotionExtend;

        /// <summary>
        /// Slide for the motion panel. Its x is re-anchored under btn_Motion.
        /// </summary>
        [SerializeField]
        TweenPosition tpMotionExtend;

        /// <summary>
        /// Shown or hidden by RefreshRootStatus. Any listener event that passes true (fishing, god
        /// bless, follow bone, SetRoomCommonWnd) hides the whole bar.
        /// </summary>
        [SerializeField]
        GameObject rootNode;

        /// <summary>
        /// Shared take-off, landing and activate button. Its click meaning follows
        /// currentFlightState.
        /// </summary>
        [SerializeField]
        private UISprite btnFlight;

        /// <summary>
        /// Shown with btnGoDown while flying or swimming. Holding it broadcasts an upward vertical
        /// move, and releasing it broadcasts None.
        /// </summary>
        [SerializeField]
        private GameObject btnGoUp;

        [SerializeField]
        private GameObject btnGoDown;

        /// <summary>
        /// Label of btnFlight. RefreshFlightUI sets its text together with the sprite and
        /// currentFlightState.
        /// </summary>
        [SerializeField]
        private UILabel lblFlight;

        /// <summary>
        /// Entries 0, 1 and 2 are walk, run and fly in the motion panel, and the last entry opens
        /// motion settings. Their sprites come from btnStateName.
        /// </summary>
        [SerializeField]
        private UISprite[] btnStateChange;

        /// <summary>
        /// Chosen by RefreshFlightUI and read by OnClickBtnFight. Activate opens the activation UI,
        /// TakeOff requests flight, and Landing requests a landing. Explicit numbering starts at 1,
        /// so TakeOff is 2 and Landing is 3.
        /// </summary>
        public enum UIFlightState : byte
        {
            Activate = 1,
            TakeOff,
            Landing
        }


        private bool isRide;

        private bool isFly;
        /// <summary>
        /// Flipped by OnClickOpenAll on each click of m_BtnAdd. The value before the flip picks the
        /// add or reduce sprite.
        /// </summary>
        private bool m_PlayTween;
        /// <summary>
        /// Button looks indexed by state: 0 is the idle look, 1 marks an unavailable action (code
        /// 3), and 2 marks an action that is active or has its panel open.
        /// </summary>
        string[] btnSprName = new string[3] { "s_bluebg", "s_graybg", "s_redbg" };

        /// <summary>
        /// Icon names for btn_Motion: entry 0 when the motion system is open, entry 1 when
        /// btn_Motion works as a fly toggle.
        /// </summary>
        string[] motionBtnIconDefine = new string[2] { "motion", "s_fly" };

        /// <summary>
        /// Looks for btnStateChange: 0 is selectable, 1 is unavailable, and 2 is the currently
        /// chosen state.
        /// </summary>
        string [] btnStateName = new string[3]{"bluebg2","state_unChoose","pinkbg"};

        //当前角色正在穿戴的角色显示装备
        public BagFittingClothesLogic m_FittingClothes = new BagFittingClothesLogic();

        
        bool forward = true;
        //----------------------------------------------精灵跟宝宝-------------------------------
        int curMotionType;
        /// <summary>
        /// Set by RefreshMotionIcon to true only when the ride code is 0 or 3. While riding (code
        /// 1), clicks on btn_Motion are ignored.
        /// </summary>
        bool canClickMotion = true;

        /// <summary>
        /// Last awakenable cloth found by CheckClothAwakenBtnandInfo. It is not reset when the
        /// button hides.
        /// </summary>
        ClientItemData m_colorAwakeCloth;

        /// <summary>
        /// Grid of the bar's buttons. RefreshBtnOpenMove repositions it and sizes m_BgBtn from its
        /// child count.
        /// </summary>
        [SerializeField]
        UIGrid m_Grids;
        [SerializeField]
        GameObject m_RootPanel;
        /// <summary>
        /// Toggle button that only flips its own sprite through OnClickOpenAll.
        /// </summary>
        [SerializeField]
        UISprite m_BtnAdd;
        [SerializeField]
        UISprite m_BgBtn;
        /// <summary>
        /// Width tween of the bar background. Its from value follows m_BgBtn.width after each
        /// RefreshBtnOpenMove.
        /// </summary>
        [SerializeField]
        TweenWidth m_TweenBg;

        /// <summary>
        /// Mirrors the server's baby-view flag for the local player. While it is true, ride,
        /// motion, spirit, remove, magic cloth, flight and skill use all return early.
        /// </summary>
        bool isUsingBabyView;
        /// <summary>
        /// Time.time of the last "no mount" or "no wings" tip. Those tips show at most once per
        /// second.
        /// </summary>
        float tipsTime;
        /// <summary>
        /// True while the motion panel is open. RefreshMotionIcon keeps btn_Motion in its open look
        /// instead of resetting it to idle.
        /// </summary>
        bool isShowMotion;
        /// <summary>
        /// {0} is the 1-based button index and {1} is 1 for idle or 2 for in use. For example, the
        /// third button with its skill in use gives "s_skill_3_2".
        /// </summary>
        const string skillSpriteName = "s_skill_{0}_{1}";

        /// <summary>
        /// Each of the three extend panels has its own flag, so OnClickBtnCloseExtendBtn closes
        /// only the ones actually open.
        /// </summary>
        bool isShowSkill;
        bool isShowBabyList;
        /// <summary>
        /// True from a sent awaken request until OnClothAwakenEnd reports the local role. Further
        /// awaken clicks are ignored meanwhile.
        /// </summary>
        bool isCoolDown;
        /// <summary>
        /// Set by ActionRideOrWalkRes. It is false only for ride code 3, meaning no vehicle is
        /// equipped.
        /// </summary>
        bool canClickBtnRideOn;
        /// <summary>
        /// Set by RefreshMotionIcon or ActionFlyOrLandRes. It is false only for fly code 3, meaning
        /// the player cannot fly.
        /// </summary>
        bool canClickBtnFly;
        /// <summary>
        /// Out value of IsCanFlighting, reset to 0 on each flight refresh. OnClickBtnFight uses it
        /// to look up the fly config or to open activation.
        /// </summary>
        uint flightItemID;
        /// <summary>
        /// Starts at Activate. It only changes when RefreshFlightUI gets past its early returns.
        /// </summary>
        UIFlightState currentFlightState = UIFlightState.Activate;

        /// <summary>
        /// Identifies this window to UIManager as ui_room_common. Child windows opened here pass
        /// this flag as their parent.
        /// </summary>
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_room_common;
        }

        /// <summary>
        /// Binds all handlers once on awake. btnSpiritSkill needs at least four entries: 0 to 3 go
        /// to the HeTi, LingQi, HuanHua and HuaShen handlers.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnRemove.cachedGameObject).onClick = OnClickRemoveBtn;
            UIEventListener.Get(btnRideSpr.cachedGameObject).onClick = OnClickBtnRide;
            UIEventListener.Get(btnSpiritSpr.cachedGameObject).onClick = OnClickBtnSpirit;
            UIEventListener.Get(btn_Motion.cachedGameObject).onClick = OnClickBtnMotion;
            UIEventListener.Get(btnSpiritSkill[0].cachedGameObject).onClick = OnClickSpiritSkillHeTi;
            UIEventListener.Get(btnSpiritSkill[1].cachedGameObject).onClick = OnClickSpiritSkillLingQi;
            UIEventListener.Get(btnSpiritSkill[2].cachedGameObject).onClick = OnClickSpiritSkillHuanHua;
            UIEventListener.Get(btnSpiritSkill[3].cachedGameObject).onClick = OnClickSpiritSkillHuaShen;
            UIEventListener.Get(spiritExtendCollider).onClick = OnClickBtnCloseExtendBtn;
            UIEventListener.Get(btnQuickCarry).onClick = OnClickOpenQuickCarry;

            UIEventListener.Get(btnBabySpr.cachedGameObject).onClick = OnClickBtnBaby;
            UIEventListener.Get(btnBabyCarry.cachedGameObject).onClick = OnClickOpenBabyCarry;
            UIEventListener.Get(btnBabyView.cachedGameObject).onClick = OnClickBtnBabyView;

            UIEventListener.Get(btnMagicChangeCloth.cachedGameObject).onClick = OnClickBtnMagicCloth;

            UIEventListener.Get(btnFlight.cachedGameObject).onClick = OnClickBtnFight;
            // Up and down use onPress rather than onClick, so vertical movement lasts only while
            // the button is held.
            UIEventListener.Get(btnGoUp).onPress = OnPressBtnGoUp;
            UIEventListener.Get(btnGoDown).onPress = OnPressBtnGoDown;

            UIEventListener.Get(m_BtnAdd.gameObject).onClick = OnClickOpenAll;

            // The settings handler is bound before the three state handlers.
            UIEventListener.Get(btnStateChange[btnStateChange.Length-1].cachedGameObject).onClick = OnClickMotionSetting;
            UIEventListener.Get(btnStateChange[0].cachedGameObject).onClick = OnClickChangeToWalk;
            UIEventListener.Get(btnStateChange[1].cachedGameObject).onClick = OnClickChangeToRun;
            UIEventListener.Get(btnStateChange[2].cachedGameObject).onClick = OnClickChangeToFly;
            UIEventListener.Get(btn_ClothAwaken).onClick = OnClickClothAwaken;
        }

        /// <summary>
        /// Resets every part of the bar to its closed, idle look and then rebuilds state from the
        /// room data. It runs each time the window is shown.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            btn_Motion.spriteName = btnSprName[0];
            // With the motion system off, btn_Motion is relabelled as a fly button and its click
            // goes straight to OnClickChangeToFly.
            if (GameDefine.IsMotionOpen)
            {
                btn_Motion.transform.Find("Icon").GetComponent<UISprite>().spriteName = motionBtnIconDefine[0];
            }
            else
            {
                btn_Motion.transform.Find("Icon").GetComponent<UISprite>().spriteName = motionBtnIconDefine[1];
                btn_Motion.transform.Find("Label").GetComponent<UILabel>().text = Localization.Get("飞行");
            }
            btnRemove.cachedGameObject.SetActive(false);
            RefreshPlayerActionState();
            // Reapplies the saved move type to ClientSetting and the run flag, except while
            // driving a car or riding a vehicle. Those states keep their own movement.
            if (GameDefine.IsMotionOpen)
            {
                ClientData.RoomPlayerData data = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo;
                if ((data.moveType != ClientData.RoomRoleMoveType.DriveCar) && !Common.AppInterface.RoomModule.GetRoom().LocalPlayer.player.IsRideVehicle)
                {
                    setMotion((byte)data.moveType);
                }
            }
            // Snaps all three extend tweens to their from values with tweenFactor 0. A later
            // PlayForward then starts from closed, and no panel stays half open after a re-show.
            this.spiritExtendCollider.SetActive(false);
            this.taExtend.enabled = false;
            this.taExtend.tweenFactor = 0;
            this.taExtend.value = this.taExtend.from;
            this.tpExtend.enabled = false;
            this.tpExtend.tweenFactor = 0;
            this.tpExtend.value = this.tpExtend.from;

            this.btnSpiritSpr.spriteName = this.btnSprName[0];
            this.taBabyExtend.enabled = false;
            this.taBabyExtend.tweenFactor = 0;
            this.taBabyExtend.value = this.taBabyExtend.from;
            this.tpBabyExtend.enabled = false;
            this.tpBabyExtend.tweenFactor = 0;
            this.tpBabyExtend.value = this.tpBabyExtend.from;

            this.btnBabySpr.spriteName = this.btnSprName[0];

            this.taMotionExtend.enabled = false;
            this.taMotionExtend.tweenFactor = 0;
            this.taMotionExtend.value = this.taMotionExtend.from;
            this.tpMotionExtend.enabled = false;
            this.tpMotionExtend.tweenFactor = 0;
            this.tpMotionExtend.value = this.tpMotionExtend.from;

            // Each panel opener shows the root panel again, and OnClickBtnCloseExtendBtn hides it.
            ShowRootPanel(false);
            // This only ever hides the baby button. It is shown again only through
            // RefreshBabyCarryStatus.
            if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Baby) ||
                CSingleton<ClientCouple>.Singleton.Single ||
                CSingleton<ClientPlayer>.Singleton.RoleInfo.Level < 15)
            {
                btnBabySpr.cachedGameObject.SetActive(false);
            }
            // CheckBabyViewState must run before the final RefreshFlightUI, because it sets
            // isUsingBabyView, and RefreshFlightUI hides the flight controls while that flag is
            // true.
            CheckBabyViewState();
            CheckClothAwakenBtnandInfo();
            RefreshFlightUI();
        }

        /// <summary>
        /// Syncs the baby-view button and isUsingBabyView with meInfo.IsBabyView. In idol, playoff
        /// and meet rooms, or with the baby-view switch off, it only hides the button and returns,
        /// leaving isUsingBabyView unchanged.
        /// </summary>
        void CheckBabyViewState()
        {
            switch (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType)
            {
                case CreateRoomType.IdolCompeteRoom:
                case CreateRoomType.IdolNoticeRoom:
                case CreateRoomType.IdolPlayoffRoom:
                case CreateRoomType.Meet:
                    {
                        btnBabyView.cachedGameObject.SetActive(false);
                        return;
                    }
                default:
                    {
                        if (!CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_BabyView))
                        {
                            btnBabyView.cachedGameObject.SetActive(false);
                            return;
                        }
                        break;
                    }
            }
            // In baby view the other action buttons turn black to show they are blocked. Their
            // handlers enforce this through isUsingBabyView.
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.IsBabyView)
            {
                btnBabyView.spriteName = "sp_playerView";
                btnBabyView.MakePixelPerfect();
                btnBabyView.cachedGameObject.GetComponentInChildren<UILabel>().text = Localization.Get("成人视角");
                btnBabyCarry.color = Color.black;
                btnRemove.color = Color.black;
                btn_Motion.color = Color.black;
                btnSpiritSpr.color = Color.black;
                btnRideSpr.color = Color.black;
                btnMagicChangeCloth.color = Color.black;
                isUsingBabyView = true;
            }
            else
            {
                btnBabyView.spriteName = "sp_babyView";
                btnBabyView.MakePixelPerfect();
                btnBabyView.cachedGameObject.GetComponentInChildren<UILabel>().text = Localization.Get("宝宝视角");
                btnBabyCarry.color = Color.white;
                btnRemove.color = Color.white;
                btn_Motion.color = Color.white;
                btnSpiritSpr.color = Color.white;
                btnRideSpr.color = Color.white;
                btnMagicChangeCloth.color = Color.white;
                isUsingBabyView = false;
            }
            // Reached only when the button stays visible. Flight controls depend on
            // isUsingBabyView, so they are refreshed right after it changes.
            RefreshFlightUI();
        }

        /// <summary>
        /// Re-lays out the button grid once the window is ready, when button visibility has
        /// settled.
        /// </summary>
        public override void OnReadShow()
        {
            base.OnReadShow();
            RefreshBtnOpenMove();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        /// <summary>
        /// Every AddListener here has a matching RemoveListener in RemoveMessage with the same name
        /// and handler. Changing one without the other leaves a stale subscription on the hidden
        /// window.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("RefreshPlayerActionState", RefreshPlayerActionState);
            // Four different events share RefreshRootStatus. Whichever fires last decides whether
            // rootNode is visible.
            Messenger<bool>.AddListener("IsShowGodBlessUI", RefreshRootStatus);
            Messenger<bool>.AddListener(MessengerEventDef.Baby_IsCanCarryInRoom, RefreshBabyCarryStatus);
            Messenger<uint, bool>.AddListener(ClientRoom.str_ChangeCarriedBabyView, ChangeCarriedBabyView);
            Messenger<bool>.AddListener(ClientRoom.str_ChangeFlightStateUI, OnChangePlayerFlightState);
            Messenger.AddListener("RefreshFlightState", RefreshFlightUI);
            Messenger.AddListener("RefreshSwimmingState", RefreshSwimmingState);
            Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnRefreshPlayerCloth);
            Messenger<bool, List<uint>>.AddListener("SelectClothGroupRes", OnSelectClothGroup);
            Messenger<bool>.AddListener("ChangeFollowTargetBone", RefreshRootStatus);
            Messenger<bool>.AddListener("IsShowFishUI", RefreshRootStatus);
            Messenger<bool>.AddListener("SetRoomCommonWnd", RefreshRootStatus);
            Messenger<uint>.AddListener("OnClothAwakenEnd", ResetCoolDown);
          Messenger.AddListener("CheckClothAwakenBtn", CheckClothAwakenBtnandInfo);
    }


        /// <summary>
        /// Mirrors RegisterMessage one for one.
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("RefreshPlayerActionState", RefreshPlayerActionState);
            Messenger<bool>.RemoveListener("IsShowGodBlessUI", RefreshRootStatus);
            Messenger<bool>.RemoveListener(MessengerEventDef.Baby_IsCanCarryInRoom, RefreshBabyCarryStatus);
            Messenger<uint, bool>.RemoveListener(ClientRoom.str_ChangeCarriedBabyView, ChangeCarriedBabyView);
            Messenger<bool>.RemoveListener(ClientRoom.str_ChangeFlightStateUI, OnChangePlayerFlightState);
            Messenger.RemoveListener("RefreshFlightState", RefreshFlightUI);
            Messenger.RemoveListener("RefreshSwimmingState", RefreshSwimmingState);
            Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnRefreshPlayerCloth);
            Messenger<bool, List<uint>>.RemoveListener("SelectClothGroupRes", OnSelectClothGroup);
            Messenger<bool>.RemoveListener("ChangeFollowTargetBone", RefreshRootStatus);
            Messenger<bool>.RemoveListener("IsShowFishUI", RefreshRootStatus);
            Messenger<bool>.RemoveListener("SetRoomCommonWnd", RefreshRootStatus);
            Messenger<uint>.RemoveListener("OnClothAwakenEnd", ResetCoolDown);
            Messenger.RemoveListener("CheckClothAwakenBtn", CheckClothAwakenBtnandInfo);
        }

        /// <summary>
        /// When the root becomes active again, a stored fly state (curMotionType 2) is re-sent
        /// through RefreshFlyState and the layout is refreshed.
        /// </summary>
        public override void SetActiveByRoot(bool state)
        {
            base.SetActiveByRoot(state);
            if (state)
            {
                RefreshFlyState();
            }
        }

        /// <summary>
        /// Stops the local player's animation card. With the motion system on, it also resets the
        /// motion to 0 so the run flag clears.
        /// </summary>
        void OnClickRemoveBtn(GameObject go)
        {
            if (isUsingBabyView)
            {
                return;
            }
            CSingleton<ClientRoom>.Singleton.ReqStopAniCard();

            if (GameDefine.IsMotionOpen)
            {
                setMotion(0);
            }
        }

        /// <summary>
        /// Toggles between driving a car and walking. Guards run in order: baby view, sitting, no
        /// vehicle equipped, SpiritMount or Avatar skill active, shared vehicle, partner card, then
        /// a non-Once card.
        /// </summary>
        void OnClickBtnRide(GameObject go)
        {
            if (isUsingBabyView)
            {
                return;
            }
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return;
            }
            // Tips are throttled. If the last tip was at 10.0s, a click at 10.6s is ignored
            // silently and a click at 11.2s shows the tip again.
            if (!canClickBtnRideOn)
            {
                if (Time.time - tipsTime > 1)
                {
                    tipsTime = Time.time;
                    global::UIMessageMgr.ShowMessageTips(Localization.Get("您还没有坐骑，去“许愿池”许愿有机会获得坐骑哦~"));
                }
                return;
            }
            if (CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.SpiritMount))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您现在处于灵骑状态，使用坐骑请先解除灵骑状态!"));
                return;
            }
            if (CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.Avatar))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您现在处于化身状态，使用坐骑请先解除化身状态!"));
                return;
            }
      
            // Leaving the vehicle is refused while someone rides along or this player is a
            // passenger.
            if (AppInterface.RoomModule.RoomPlayer.player.IsRideVehicle) // 骑乘
            {
                if (AppInterface.RoomModule.RoomPlayer.player.HasPassenger || AppInterface.RoomModule.RoomPlayer.player.IsPassenger)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnVehicle"));
                    return;
                }
            }

            // 动作驾驶逻辑互斥操作
            if (AppInterface.RoomModule.RoomPlayer.player.IsPlayingAnimCard && AppInterface.RoomModule.RoomPlayer.player.HasCardPartner)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnAction"));
                return;
            }

            // A solo card blocks the switch unless its AnimType is Once. An allowed Once card
            // falls through without any broadcast.
            if (AppInterface.RoomModule.RoomPlayer.player.IsPlayingAnimCard)
            {
                if (AppInterface.RoomModule.RoomPlayer.player.PlayingCard.AnimType != Dance.eCardAnimType.Once)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnAction"));
                    return;
                }
            }
            else
            {
                // 某个结伴动作正在使用
                if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.IsUseAnimCard(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID))
                {
                    return;
                }

                // The car state comes from meInfo.moveType. Leaving the car goes back to Walk, and
                // with the motion system on, clickMotionStateCheck also syncs curMotionType and
                // the panel sprites.
                if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.moveType == RoomRoleMoveType.DriveCar)
                {
                    Messenger<ClientData.RoomRoleMoveType>.Broadcast("RoomLocalPlayerRideStatusChange", RoomRoleMoveType.Walk);
                    if (GameDefine.IsMotionOpen)
                    {
                        clickMotionStateCheck(RoomRoleMoveType.Walk);
                    }
                }
                else
                {
                    Messenger<ClientData.RoomRoleMoveType>.Broadcast("RoomLocalPlayerRideStatusChange", RoomRoleMoveType.DriveCar);
                }
            }
        }

        /// <summary>
        /// Guard used before any fly change. It returns true only when no check fails and no
        /// animation card is playing. Unlike OnClickBtnRide, a playing Once card returns false
        /// without a message.
        /// </summary>
        bool OnClickBtnFly()
        {
            bool value = false;
            if (isUsingBabyView)
            {
                return value;
            }
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return value;
            }
            if (!canClickBtnFly)
            {
                if (Time.time - tipsTime > 1)
                {
                    tipsTime = Time.time;
                    global::UIMessageMgr.ShowMessageTips(Localization.Get("您还没有翅膀，去“许愿池”许愿有机会获得翅膀哦~"));
                }
                return value;
            }
            #region 会飞的精灵技能
            if (CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.SpiritMount))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您现在处于灵骑状态，使用翅膀请先解除灵骑状态!"));
                return value;
            }
            if (CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.Avatar))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您现在处于化身状态，使用翅膀请先解除化身状态!"));
                return value;
            }
            #endregion
            if (AppInterface.RoomModule.RoomPlayer.player.IsRideVehicle) // 骑乘
            {
                if (AppInterface.RoomModule.RoomPlayer.player.HasPassenger || AppInterface.RoomModule.RoomPlayer.player.IsPassenger)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnVehicle"));
                    return value;
                }
            }
            // 动作驾驶逻辑互斥操作
            if (AppInterface.RoomModule.RoomPlayer.player.IsPlayingAnimCard && AppInterface.RoomModule.RoomPlayer.player.HasCardPartner)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnAction"));
            }
            else if (AppInterface.RoomModule.RoomPlayer.player.IsPlayingAnimCard)
            {
                if (AppInterface.RoomModule.RoomPlayer.player.PlayingCard.AnimType != Dance.eCardAnimType.Once)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnAction"));
                }
            }
            else
            {
                value = true;
            }
            return value;
        }


        /// <summary>
        /// Stores num even when the motion system is closed. Only then is the value pushed to
        /// ClientSetting and to the run flag, which is true only for 7.
        /// </summary>
        void setMotion(int num)
        {
            curMotionType = num;
            if (!GameDefine.IsMotionOpen)
            {
                return;
            }
            CSingleton<ClientSetting>.Singleton.SetMotionType(curMotionType);
            Common.AppInterface.RoomModule.GetRoom().GetRoomPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID).SetPlayerRun(curMotionType == 7);
        }
        /// <summary>
        /// Ignored while riding (canClickMotion false). Without the motion system it toggles flying
        /// directly. Otherwise it opens the motion panel and refreshes the panel's buttons.
        /// </summary>
        void OnClickBtnMotion(GameObject go)
        {
            if (!canClickMotion)
            {
                return;
            }
            if (!GameDefine.IsMotionOpen)
            {
                OnClickChangeToFly(go);
                SetRideBtnAndMotionBtnState();
                return;
            }
            ShowRootPanel(true);
            isShowMotion = true;
            // Resetting tweenFactor before PlayForward restarts the tween from closed, even if a
            // previous open left it at the end.
            taMotionExtend.tweenFactor = 0;
            taMotionExtend.PlayForward();
            tpMotionExtend.tweenFactor = 0;
            tpMotionExtend.PlayForward();

            btn_Motion.spriteName = btnSprName[2];
            this.spiritExtendCollider.SetActive(true);
            SetRideBtnAndMotionBtnState();
        }

        /// <summary>
        /// Closes all panels first, so the quick-motion window does not open over an expanded
        /// panel.
        /// </summary>
        private void OnClickMotionSetting(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            UIManager.ShowUISync(UIFlag.ui_room_common,UIFlag.ui_motion_quick);
        }

        private void OnClickChangeToWalk(GameObject go)
        {
            clickMotionStateCheck(RoomRoleMoveType.Walk);
        }

        private void OnClickChangeToRun(GameObject go)
        {
            clickMotionStateCheck(RoomRoleMoveType.Run);
        }

        /// <summary>
        /// Flying passes the OnClickBtnFly guards first. Walk and run go straight to
        /// clickMotionStateCheck.
        /// </summary>
        private void OnClickChangeToFly(GameObject go)
        {
            if (!OnClickBtnFly())
            {
                return;
            }
            clickMotionStateCheck(RoomRoleMoveType.Fly);
        }

        /// <summary>
        /// Turns a state click into a curMotionType change, broadcasts it as
        /// RoomLocalPlayerRideStatusChange, and refreshes the buttons. A non-Once animation card
        /// blocks every state change here.
        /// </summary>
        private void clickMotionStateCheck(RoomRoleMoveType state)
        {
            if (AppInterface.RoomModule.RoomPlayer.player.IsPlayingAnimCard && AppInterface.RoomModule.RoomPlayer.player.PlayingCard.AnimType != Dance.eCardAnimType.Once)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("ChangeRoomStatusFaildOnAction"));
                SetRideBtnAndMotionBtnState();
                return;
            }
            // Clicking the state already held toggles it off, except Walk, which stays. For
            // example, with the motion system on and curMotionType 2, clicking fly gives 7 if the
            // room CanRun and 0 otherwise.
            if (curMotionType == (byte)state)
            {
                if (state!=RoomRoleMoveType.Walk)
                {
                    if (GameDefine.IsMotionOpen)
                    {
                        if (AppInterface.RoomModule.GetRoom().CanRun)
                        {
                            curMotionType = 7;
                        }
                        else
                        {
                            curMotionType = 0;
                        }
                    }
                    else
                    {
                        // Without the motion system, setMotion(0) only stores 0 and returns early.
                        setMotion(0);
                    }
                }
            }
            else
            {
                // Fly is stored as 2 without setMotion. ClientSetting and the run flag keep their
                // previous values while flying.
                if (state == RoomRoleMoveType.Fly)
                {
                    curMotionType = 2;
                }
                else
                {
                    setMotion((byte) state);
                }
            }

            // The broadcast needs room info and meInfo. The sprite refresh below runs either way.
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo != null && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo != null)
            {
                Messenger<ClientData.RoomRoleMoveType>.Broadcast("RoomLocalPlayerRideStatusChange", (RoomRoleMoveType)curMotionType);
            }
            SetRideBtnAndMotionBtnState();
        }

        /// <summary>
        /// Paints btn_Motion and the state buttons from the fly code (0 ground, 1 flying, 3 cannot
        /// fly) and the ride code (0 on foot, 1 riding, 3 no vehicle). Other codes leave the
        /// sprites unchanged.
        /// </summary>
        void RefreshMotionIcon(byte flyValue, byte rideValue)
        {
            if (!GameDefine.IsMotionOpen)
            {
                // In fly-toggle mode only the fly code matters. canClickBtnFly is reset to true
                // first and cleared only for code 3.
                canClickBtnFly = true;
                if (flyValue == 0)
                {
                    btn_Motion.spriteName = btnSprName[0];
                }
                else if (1 == flyValue) //飞行
                {
                    btn_Motion.spriteName = btnSprName[2];
                }
                else if (3 == flyValue)
                {
                    btn_Motion.spriteName = btnSprName[1];
                    canClickBtnFly = false;
                }
                return;
            }
            // With the motion system on, the panel stays usable on foot (code 0) and with no
            // vehicle (code 3). Riding (code 1) shows btn_Motion as unavailable.
            canClickMotion = (rideValue == 0 || rideValue == 3);
            if (canClickMotion)
            {
                bool isSLevel = AppInterface.RoomModule.GetRoom().LocalPlayer.player.IsSLevelItem;
                if (!isShowMotion)
                {
                    btn_Motion.spriteName = btnSprName[0];
                }
                // While the player's item is S-level, walk and run are both shown unavailable.
                // Otherwise the one matching curMotionType 0 or 7 is highlighted.
                if (isSLevel)
                {
                    btnStateChange[0].spriteName = btnStateName[1];
                    btnStateChange[1].spriteName = btnStateName[1];
                }
                else
                {
                    btnStateChange[0].spriteName = curMotionType == 0 ? btnStateName[2] : btnStateName[0];
                    btnStateChange[1].spriteName = curMotionType == 7 ? btnStateName[2] : btnStateName[0];
                }
                // The fly button's look and canClickBtnFly come from ActionFlyOrLandRes. That call
                // can reset curMotionType from 2 to 0 when flying is impossible.
                ActionFlyOrLandRes(flyValue);
            }
            else
            {
                btn_Motion.spriteName = btnSprName[1];
            }
        }

        // 点击精灵
        private void OnClickBtnSpirit(GameObject go)
        {
            // Opening the spirit panel is blocked in baby view. The skill buttons are repainted on
            // every open, so each open reflects the leading spirit's current skills.
            if (isUsingBabyView)
            {
                return;
            }
            ShowRootPanel(true);
            isShowSkill = true;
            taExtend.tweenFactor = 0;
            taExtend.PlayForward();
            tpExtend.tweenFactor = 0;
            tpExtend.PlayForward();

            btnSpiritSpr.spriteName = btnSprName[2];
            this.spiritExtendCollider.SetActive(true);
            UpdateSpiritSkillBtn();
        }
        // 关闭技能菜单
        private void OnClickBtnCloseExtendBtn(GameObject go)
        {
            // Closing snaps each open panel's tweens to their from values with no animation. The
            // shared collider is hidden whichever panel was open.
            if (isShowSkill)
            {
                isShowSkill = false;
                this.taExtend.enabled = false;
                this.taExtend.value = this.taExtend.from;
                this.tpExtend.enabled = false;
                this.tpExtend.value = this.tpExtend.from;
                this.btnSpiritSpr.spriteName = this.btnSprName[0];
                this.spiritExtendCollider.SetActive(false);
            }


            // Each flag is checked on its own, so several open panels all close in one call.
            if (isShowBabyList)
            {
                isShowBabyList = false;
                this.taBabyExtend.enabled = false;
                this.taBabyExtend.value = this.taBabyExtend.from;
                this.tpBabyExtend.enabled = false;
                this.tpBabyExtend.value = this.tpBabyExtend.from;
                this.btnBabySpr.spriteName = this.btnSprName[0];
                this.spiritExtendCollider.SetActive(false);
            }

            if (isShowMotion)
            {
                isShowMotion = false;
                this.taMotionExtend.enabled = false;
                this.taMotionExtend.value = this.taMotionExtend.from;
                this.tpMotionExtend.enabled = false;
                this.tpMotionExtend.value = this.tpMotionExtend.from;
                this.btn_Motion.spriteName = this.btnSprName[0];
                this.spiritExtendCollider.SetActive(false);
            }
            // Always hides the root panel, even when no extend panel was open.
            ShowRootPanel(false);
        }

        // 更新技能面板-引导精灵
        private void UpdateSpiritSkillBtn()
        {
            // Button i stands for eSpiritSkillType (i + 1). Buttons stay black when there is no
            // leading spirit or the skill is incomplete.
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            if (spirit != null)
            {
                for (int i = 0; i < btnSpiritSkill.Length; i++)
                {
                    // For example, i = 0 checks skill type 1 and gets "s_skill_1_1" when idle or
                    // "s_skill_1_2" when in use.
                    eSpiritSkillType skillType = (eSpiritSkillType)(i + 1);
                    if (spirit.WhetherHasFullSkill(skillType))
                    {
                        btnSpiritSkill[i].color = Color.white;
                        if (spirit.IsUseSkillByType(skillType))
                        {
                            btnSpiritSkill[i].spriteName = string.Format(skillSpriteName, i + 1, 2);
                        }
                        else
                        {
                            btnSpiritSkill[i].spriteName = string.Format(skillSpriteName, i + 1, 1);
                        }
                    }
                    else
                    {
                        btnSpiritSkill[i].color = Color.black;
                    }
                }
                return;
            }
            else
            {
                for (int i = 0; i < btnSpiritSkill.Length; i++)
                {
                    btnSpiritSkill[i].color = Color.black;
                }
            }
        }

        /// <summary>
        /// Unlike the spirit panel, the baby panel opens even in baby view. Its own buttons check
        /// isUsingBabyView themselves.
        /// </summary>
        private void OnClickBtnBaby(GameObject go)
        {
            ShowRootPanel(true);
            isShowBabyList = true;
            taBabyExtend.tweenFactor = 0;
            taBabyExtend.PlayForward();
            tpBabyExtend.tweenFactor = 0;
            tpBabyExtend.PlayForward();

            btnBabySpr.spriteName = btnSprName[2];

            this.spiritExtendCollider.SetActive(true);
        }

        /// <summary>
        /// InitData is called before each query, so the answer reflects the clothes worn now. The
        /// layout is refreshed because the button's visibility may have changed the grid's child
        /// count.
        /// </summary>
        private void CheckClothAwakenBtnandInfo()
        {

            m_FittingClothes.InitData();
            if (m_FittingClothes.CurrentClothCanAwake() != null)
            {
                btn_ClothAwaken.SetActive(true);
                m_colorAwakeCloth = m_FittingClothes.CurrentClothCanAwake();
            }
            else
            {
                btn_ClothAwaken.SetActive(false);
            }
            RefreshBtnOpenMove();

        }
        /// <summary>
        /// Only the local role's awaken-end event lifts the cooldown and restores the white tint.
        /// Events for other players in the room are ignored.
        /// </summary>
        private void ResetCoolDown(uint askerID)
        {
            if (askerID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                isCoolDown = false;
                btn_ClothAwaken.transform.GetComponent<UISprite>().color = Color.white;
            }
        }
        /// <summary>
        /// Sends one awaken request per cooldown. Without a room or a local room player it only
        /// logs an error and returns.
        /// </summary>
        private void OnClickClothAwaken(GameObject go)
        {
            RoomBase currentRoom = Common.AppInterface.RoomModule.GetRoom();
            if (currentRoom == null)
            {
                Debug.LogError("currentRoom is null");
                return;
            }
            RoomPlayer player = currentRoom.GetRoomPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
            if (player == null)
            {
                Debug.LogError("player is null cannot clothcolor");
                return;
            }

            // Blocked while the sit-down action is in progress, and the button state stays
            // unchanged.
            if (player.player.IsSitDownIng)
            {
                global::UIMessageMgr.ShowMessageTips("当前正在动作中无法使用!");
                return;
            }
            // The awakenable cloth is checked again at click time, since clothes may have changed
            // since the button was shown.
            if(m_FittingClothes.CurrentClothCanAwake() == null)
                {
                return;
            }
            if (!isCoolDown)
            {
                Item_t_equip awakeItem = player.player.GetClothAwake();
                if (awakeItem != null)
                {
                    // The awaken model is searched as a direct child named by f_Model. If it has a
                    // ClothColor, the next color state is requested. Otherwise RedAwake is
                    // requested.
                    Transform curModelRoot = player.player.gameObject.transform.Find(awakeItem.f_Model);
                    if (curModelRoot != null)
                    {
                        ClothColor clothColor = curModelRoot.GetComponent<ClothColor>();
                        if (clothColor != null)
                        {
                            CSingleton<ClientRoom>.Singleton.SendMsgAwake((byte)clothColor.GetNextColorSate());
                        }
                        else
                        {
                            CSingleton<ClientRoom>.Singleton.SendMsgAwake((byte)ClothColor.ColorState.RedAwake);
                        }
                    }
                    else //买衣服的时候可能持续化身服饰实例和预览实例没来得及同步，预览实例按钮也显示出来了
                    {
                        CSingleton<ClientRoom>.Singleton.SendMsgAwake((byte)ClothColor.ColorState.RedAwake);
                    }
                }
                else
                {
                    CSingleton<ClientRoom>.Singleton.SendMsgAwake((byte)ClothColor.ColorState.RedAwake);
                }

                // Set only after a request is sent. Any click before OnClothAwakenEnd for this
                // role does nothing.
                isCoolDown = true;
                btn_ClothAwaken.transform.GetComponent<UISprite>().color = Color.black;
            }
        }
        /// <summary>
        /// Requests the Zoarium skill after closing the panel and checking that the leading spirit
        /// has it in full.
        /// </summary>
        private void OnClickSpiritSkillHeTi(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            if (spirit == null || !spirit.WhetherHasFullSkill(eSpiritSkillType.Zoarium))
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前未携带可合体的精灵，无法使用合体技能。"));
                return;
            }
            JudgeUseSkill(eSpiritSkillType.Zoarium);
        }
        /// <summary>
        /// Requests the Illusion skill with the same panel-close and full-skill checks.
        /// </summary>
        private void OnClickSpiritSkillHuanHua(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            if (spirit == null || !spirit.WhetherHasFullSkill(eSpiritSkillType.Illusion))
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前未携带可幻化的精灵，无法使用幻化技能。"));
                return;
            }
            JudgeUseSkill(eSpiritSkillType.Illusion);
        }
        /// <summary>
        /// Requests the SpiritMount skill. It is refused while sitting, before the spirit check.
        /// </summary>
        private void OnClickSpiritSkillLingQi(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return;
            }
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            if (spirit == null || !spirit.WhetherHasFullSkill(eSpiritSkillType.SpiritMount))
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前未携带可灵骑的精灵，无法使用灵骑技能。"));
                return;
            }
            JudgeUseSkill(eSpiritSkillType.SpiritMount);
        }
        /// <summary>
        /// Requests the Avatar skill with the same sit-down check as LingQi.
        /// </summary>
        private void OnClickSpiritSkillHuaShen(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return;
            }
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            if (spirit == null || !spirit.WhetherHasFullSkill(eSpiritSkillType.Avatar))
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前未携带可化身的精灵，无法使用幻化技能。"));
                return;
            }
            JudgeUseSkill(eSpiritSkillType.Avatar);
        }

        // -----------------------------------------技能调用
        public void JudgeUseSkill(eSpiritSkillType skillType)
        {
            // Toggles the given skill for the leading spirit. It turns the skill on when no skill
            // or another skill is active (after the guards), and off when this same skill is in
            // use.
            if (isUsingBabyView)
            {
                return;
            }
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            RoomPlayer roomPlayer = AppInterface.RoomModule.RoomPlayer;
            if (spirit == null)
            {
                return;
            }
            // Every skill needs a three-star spirit, even to turn one off.
            if (spirit.StarLevel != eSpiritStarLevel.Level3)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("精灵进化至三星才能学会该技能哦~"));
                return;
            }
            // Only one spirit skill can be active at a time. A different active skill must be
            // cancelled first.
            if (spirit.GetUsedSkillType() != skillType && spirit.GetUsedSkillType() != eSpiritSkillType.None)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先取消已使用的精灵技能!"));
                return;
            }
            // Turning a skill on starts here. The else branch handles turning off the skill that
            // is already in use.
            if (!spirit.isUseSkill || spirit.GetUsedSkillType() != skillType)
            {
                if (skillType == eSpiritSkillType.SpiritMount)
                {
                    if (roomPlayer.player.IsPlayingAnimCard)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先停止交互动作!"));
                        return;
                    }
                    if (roomPlayer.player.IsRideVehicle) // 骑乘
                    {
                        if (roomPlayer.player.HasPassenger)
                        {
                            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先停止共同骑乘!"));
                            return;
                        }
                        // Switching from a vehicle waits for the OK button.
                        // OnMsgBoxOKUseSpiritMount then sends the skill, and this call returns
                        // without sending.
                        UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("您现在处于坐骑状态，使用灵骑技解除坐骑状态，是否确定使用灵骑？"), OnMsgBoxOKUseSpiritMount);
                        return;
                    }
                    // SpiritMount changes the move type to Sprite on the server before the skill
                    // message below.
                    CSingleton<ClientRoom>.Singleton.SendMsgChangeRoleMoveType(RoomRoleMoveType.Sprite);
                }
                else if (skillType == eSpiritSkillType.Avatar)
                {
                    if (roomPlayer.player.IsPlayingAnimCard)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先停止交互动作!"));
                        return;
                    }
                    if (roomPlayer.player.IsRideVehicle) //乘搭
                    {
                        if (roomPlayer.player.HasPassenger)
                        {
                            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先停止共同骑乘!"));
                            return;
                        }
                        UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("您现在处于坐骑状态，使用幻化将解除动作状态，是否确定使用化身？"), OnMsgBoxOKUseAvatar);
                        return;
                    }
                    // Avatar changes the move type locally to Walk and clears the run flag before
                    // the skill message.
                    AppInterface.RoomModule.RoomPlayer.ChangeMoveType(RoomRoleMoveType.Walk);
                    AppInterface.RoomModule.RoomPlayer.SetPlayerRun(false);

                }
                CSingleton<ClientSpirit>.Singleton.SendMsgUseSpiritSkill(true, skillType);
            }
            else
            {
                // Turning off SpiritMount is refused while carrying a passenger. Otherwise the
                // player is sent back to Walk first.
                if (skillType == eSpiritSkillType.SpiritMount)
                {
                    if (roomPlayer.player.HasPassenger)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("请先停止共同骑乘!"));
                        return;
                    }
                    CSingleton<ClientRoom>.Singleton.SendMsgChangeRoleMoveType(RoomRoleMoveType.Walk);
                }
                // Turning off always sends None instead of the skill type.
                CSingleton<ClientSpirit>.Singleton.SendMsgUseSpiritSkill(false, eSpiritSkillType.None);

            }
        }
        /// <summary>
        /// OK callback from JudgeUseSkill. It enables SpiritMount and switches the local move type
        /// to Sprite.
        /// </summary>
        void OnMsgBoxOKUseSpiritMount()
        {
            CSingleton<ClientSpirit>.Singleton.SendMsgUseSpiritSkill(true, eSpiritSkillType.SpiritMount);
            AppInterface.RoomModule.RoomPlayer.ChangeMoveType(RoomRoleMoveType.Sprite);
        }
        /// <summary>
        /// OK callback for Avatar. It matches the direct Avatar path: enable the skill, walk, stop
        /// running.
        /// </summary>
        void OnMsgBoxOKUseAvatar()
        {
            CSingleton<ClientSpirit>.Singleton.SendMsgUseSpiritSkill(true, eSpiritSkillType.Avatar);
            AppInterface.RoomModule.RoomPlayer.ChangeMoveType(RoomRoleMoveType.Walk);
            AppInterface.RoomModule.RoomPlayer.SetPlayerRun(false);
        }

        /// <summary>
        /// Builds the ride code: 3 when no vehicle is equipped, 1 when driving a car or riding a
        /// vehicle, otherwise 0. It then paints the ride button and the motion icons.
        /// </summary>
        private void SetRideBtnAndMotionBtnState()
        {
            byte rideValue = 0;
            if (!CSingleton<ClientItem>.Singleton.IsEquipCurrTypeEquip(ItemCloth_3rdType.Vehicle))
            {
                rideValue = 3;
            }
            else if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.moveType == RoomRoleMoveType.DriveCar || AppInterface.RoomModule.GetRoom().LocalPlayer.player.IsRideVehicle)
            {
                rideValue = 1;
            }
            else
            {
                rideValue = 0;
            }
            ActionRideOrWalkRes(rideValue);
            // SetFly must run before RefreshMotionIcon, because it can set curMotionType to 2,
            // which the walk and run highlights below depend on.
            byte flyvalue = SetFly();
            RefreshMotionIcon(flyvalue, rideValue);
        }

        /// <summary>
        /// Returns fly code 3 when the player cannot fly and 1 while flying, which also stores
        /// curMotionType 2. It returns 0 when grounded or when there is no RoomPlayer.
        /// </summary>
        byte SetFly()
        {
            byte flyValue = 0;
            if (AppInterface.RoomModule.RoomPlayer != null)
            {
                if (!AppInterface.RoomModule.RoomPlayer.player.IsCanFly)
                {
                    flyValue = 3;
                }
                else
                {
                    flyValue = (byte)(AppInterface.RoomModule.RoomPlayer.player.IsFly ? 1 : 0);
                    if (flyValue==1)
                    {
                        curMotionType = 2;
                    }
                }
            }
            return flyValue;
        }

        /// <summary>
        /// Main refresh for movement state. It runs on show and on RefreshPlayerActionState and
        /// flight-state events, and updates ride and motion looks, the remove-card button, the
        /// flight controls and the layout.
        /// </summary>
        private void RefreshPlayerActionState()
        {
            SetRideBtnAndMotionBtnState();

            uint cardID = 0;
            // The remove button tracks whether meInfo currently has an animation card.
            bool show = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayAnimCardID(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.roleId, out cardID);
            this.btnRemove.cachedGameObject.SetActive(show);
            if (show)
            {
                Item_t_animation_card cardCfg = Config_t_animation_card.Singleton.GetConfig(cardID);
                // Cards whose config f_anim_type is 1 keep the remove button hidden even while
                // playing.
                if (cardCfg != null && cardCfg.f_anim_type == 1)
                {
                    this.btnRemove.cachedGameObject.SetActive(false);
                }
            }
            // The layout comes last, because the flight and remove buttons may have changed
            // visibility in the grid.
            RefreshFlightUI();
            RefreshBtnOpenMove();
        }

        /// <summary>
        /// canClickBtnRideOn is reset to true first and becomes false only for code 3. Code 1 shows
        /// the active look, and both 1 and 3 use the ActionWalk label.
        /// </summary>
        void ActionRideOrWalkRes(byte value)
        {
            UILabel btnRideRes = btnRideSpr.transform.Find("_@Label").gameObject.GetComponent<UILabel>();
            canClickBtnRideOn = true;
            if (value == 0)
            {
                btnRideSpr.spriteName = btnSprName[0];
                btnRideRes.text = Localization.Get("ActionRide");
            }
            else if (1 == value)
            {
                btnRideSpr.spriteName = btnSprName[2];
                btnRideRes.text = Localization.Get("ActionWalk");
            }
            else if (3 == value)
            {
                btnRideSpr.spriteName = btnSprName[1];
                btnRideRes.text = Localization.Get("ActionWalk");
                canClickBtnRideOn = false;
            }
        }
        /// <summary>
        /// The fly state button uses btnStateName. Code 3 also drops a stored fly motion (2) back
        /// to 0, so no fly state is re-sent later.
        /// </summary>
        void ActionFlyOrLandRes(byte value)
        {
            canClickBtnFly = true;
            if (value == 0)
            {
                btnStateChange[2].spriteName = btnStateName[0];
            }
            else if (1 == value)  //飞行
            {
                btnStateChange[2].spriteName = btnStateName[2];
            }
            else if (3 == value)
            {
                btnStateChange[2].spriteName = btnStateName[1];
                canClickBtnFly = false;
                if (curMotionType == 2)
                {
                    curMotionType = 0;
                }
            }
        }

        /// <summary>
        /// Opens the spirit quick-carry window under this window.
        /// </summary>
        void OnClickOpenQuickCarry(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            UIManager.ShowUISync(UIFlag.ui_room_common, UIFlag.ui_spirit_quick_carry);
        }
        /// <summary>
        /// The panels close before the baby-view check, so in baby view the click only closes them.
        /// </summary>
        void OnClickOpenBabyCarry(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            if(isUsingBabyView)
            {
                return;
            }
            UIManager.ShowUISync(UIFlag.ui_room_common, UIFlag.ui_baby_quick_carry);
        }
        /// <summary>
        /// Requests a flip of baby view. Guards run in order: active spirit skill, animation card,
        /// vehicle (shared or not), sitting, no carried baby, then baby phase not 2.
        /// </summary>
        void OnClickBtnBabyView(GameObject go)
        {
            OnClickBtnCloseExtendBtn(null);
            ClientSpiritData spirit = CSingleton<ClientSpirit>.Singleton.LeadingSpirit;
            RoomPlayer roomPlayer = AppInterface.RoomModule.RoomPlayer;
            if (spirit != null  && spirit.GetUsedSkillType() != eSpiritSkillType.None)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请先取消已使用的精灵技能!"));
                return;
            }
            if(roomPlayer.player.IsPlayingAnimCard)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请先停止交互动作!"));
                return;
            }
            if(roomPlayer.player.IsRideVehicle) // 骑乘
            {
                if(roomPlayer.player.HasPassenger)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("请先停止共同骑乘!"));
                    return;
                }
                UIMessageMgr.ShowMessageTips(Localization.Get("请先停止骑乘!"));
                return;
            }
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return;
            }
            if(roomPlayer.roomPlayer.roomBaby == null || !roomPlayer.roomPlayer.roomBaby.IsCarried)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您没有携带宝宝!"));
                return;
            }
            // Only a carried baby whose initial config has f_Phase 2 allows baby view.
            if (Config_t_baby_initial.Singleton.GetConfig(roomPlayer.roomPlayer.roomBaby.m_nModelID).f_Phase != 2)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("只有儿童宝宝才能切换宝宝视角"));
                return;
            }
            // Only the request is sent here. The UI changes when ChangeCarriedBabyView reports the
            // local role and CheckBabyViewState reads the new flag.
            CSingleton<ClientRoom>.Singleton.SendMsgChangeCarriedBabyView(!roomPlayer.roomPlayer.IsBabyView);
        }
        /// <summary>
        /// Blocked in baby view.
        /// </summary>
        private void OnClickBtnMagicCloth(GameObject go)
        {
            if (isUsingBabyView)
            {
                return;
            }
            // GetUIWnd returning null means the window is not open, so one click cannot open a
            // second copy.
            if (UIManager.GetUIWnd(UIFlag.ui_change_clothes) == null)
            {
                UIManager.ShowUISync(UIFlag.ui_bag,UIFlag.ui_change_clothes);
            }
            
        }
        /// <summary>
        /// Whatever event calls this, true hides the whole bar and false shows it.
        /// </summary>
        void RefreshRootStatus(bool isFishing)
        {
            NGUITools.SetActive(rootNode, !isFishing);
        }
        void RefreshBabyCarryStatus(bool isShow)
        {
            btnBabySpr.cachedGameObject.SetActive(isShow);
        }
        /// <summary>
        /// Other players' view changes are ignored. The local one re-syncs the dimming and flight
        /// controls.
        /// </summary>
        void ChangeCarriedBabyView(uint roleId, bool isUsing)
        {
            if (roleId == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                CheckBabyViewState();
            }
        }
        /// <summary>
        /// A successful cloth change can change the usable flight item, so flight controls are
        /// rebuilt.
        /// </summary>
        void OnRefreshPlayerCloth(bool res)
        {
            if (res)
            {
                RefreshFlightUI();
            }
        }
        void OnSelectClothGroup(bool res, List<uint> list)
        {
            if (res)
            {
                RefreshFlightUI();
            }
        }
        /// <summary>
        /// Chooses which flight controls to show and sets currentFlightState. Swimming shows only
        /// up and down. Anything blocking flight hides all of them. Otherwise the button shows
        /// Landing, TakeOff or Activate.
        /// </summary>
        void RefreshFlightUI()
        {
            bool isFlyable = true;
            RoomPlayer mePlayer = Common.AppInterface.RoomModule.RoomPlayer;
            // Swimming outside wedding-day and birthday rooms replaces flight with up and down
            // swimming controls.
            if (mePlayer != null && mePlayer.IsSwimming && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType != CreateRoomType.WeddingDay && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType != CreateRoomType.Birthday)
            {
                SetUpDownBtn(true);
                btnFlight.cachedGameObject.SetActive(false);
                return;
            }
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight))
            {
                // With the flight switch on, an animation card can still block flight. Being the
                // card's receiver always blocks it.
                RoomPlayerAniCardInfo sendAniCardInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetAnimCardInfo(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
                if (sendAniCardInfo != null)
                {
                    if (sendAniCardInfo.RecvID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
                    {
                        isFlyable = false;
                    }
                    else
                    {
                        Item_t_animation_card animCardCfg = Config_t_animation_card.Singleton.GetConfig(sendAniCardInfo.CardID);
                        // As sender, only partner-type cards, down-partner cards or the
                        // double-flight card allow flight.
                        if (animCardCfg.f_type != (byte)AnimationCardType.AnimationCardType_Partner && animCardCfg.f_type != (byte)AnimationCardType.AnimationCardType_DownPartner && sendAniCardInfo.CardID != Dance.AnimationCard.DoubleFlightCardID)
                        {
                            isFlyable = false;
                        }
                    }
                }
                // An active Avatar skill blocks flight even when the cards allow it.
                if (isFlyable && CSingleton<ClientSpirit>.Singleton.SpriteIsUseSkillByType(eSpiritSkillType.Avatar))
                {
                    isFlyable = false;
                }
            }
            else
            {
                isFlyable = false;
            }

            // The room must allow flight and baby view must be off. In either failing case
            // flightItemID keeps its old value.
            if (!isFlyable || !CSingleton<ClientRoom>.Singleton.IsCanFlightInRoom || isUsingBabyView)
            {
                SetUpDownBtn(false);
                btnFlight.cachedGameObject.SetActive(false);
                return;
            }
            flightItemID = 0;
            // Already airborne by either flag, the button switches to Landing and the up and down
            // buttons appear.
            if (mePlayer.player.IsInFlight || mePlayer.roomPlayer.IsFlight)
            {
                SetUpDownBtn(true);
                btnFlight.cachedGameObject.SetActive(true);
                btnFlight.spriteName = "s_flight_3";
                lblFlight.text = Localization.Get("降落");
                currentFlightState = UIFlightState.Landing;
            }
            else
            {
                SetUpDownBtn(false);
                btnFlight.cachedGameObject.SetActive(false);
                // On the ground the button shows only when IsCanFlighting finds a flight item. An
                // activated item gives TakeOff, otherwise Activate.
                if (mePlayer.player.IsCanFlighting(out flightItemID))
                {
                    btnFlight.cachedGameObject.SetActive(true);
                    if (CSingleton<ClientPlayer>.Singleton.isActivatedFlyItem(flightItemID))
                    {
                        lblFlight.text = Localization.Get("起飞");
                        btnFlight.spriteName = "s_flight_2";
                        currentFlightState = UIFlightState.TakeOff;
                    }
                    else
                    {
                        lblFlight.text = Localization.Get("激活");
                        btnFlight.spriteName = "s_flight_1";
                        currentFlightState = UIFlightState.Activate;
                    }
                }
            }
        }

        /// <summary>
        /// The flag is ignored, and all movement state is refreshed.
        /// </summary>
        void OnChangePlayerFlightState(bool isFlight)
        {
            RefreshPlayerActionState();
        }


        /// <summary>
        /// Every show or hide of the up and down buttons also broadcasts a reset of the vertical
        /// move type, so a held direction does not persist after the buttons change.
        /// </summary>
        void SetUpDownBtn(bool isShow)
        {
            btnGoUp.SetActive(isShow);
            btnGoDown.SetActive(isShow);
            Messenger.Broadcast(ClientRoom.m_StringCallBackResetPlayerVerticalMoveType);
        }
        /// <summary>
        /// While swimming, only up and down are shown. After leaving the water, flight controls are
        /// rebuilt and a stored fly motion is re-sent.
        /// </summary>
        void RefreshSwimmingState()
        {
            if (AppInterface.RoomModule.RoomPlayer.IsSwimming)
            {
                SetUpDownBtn(true);
                btnFlight.cachedGameObject.SetActive(false);
            }
            else
            {
                RefreshFlightUI();
                RefreshFlyState();
            }
        }
        /// <summary>
        /// Re-sends a stored fly motion. curMotionType 2 is set to 7 so that
        /// clickMotionStateCheck(Fly) takes the change path, sets 2 again and broadcasts Fly.
        /// </summary>
        void RefreshFlyState()
        {
            if (curMotionType == 2)
            {
                curMotionType = 7;
                clickMotionStateCheck(RoomRoleMoveType.Fly);
            }
            RefreshBtnOpenMove();
        }

        /// <summary>
        /// Acts on the state RefreshFlightUI last chose, and is blocked while sitting. A TakeOff
        /// whose flightItemID has no config does nothing.
        /// </summary>
        private void OnClickBtnFight(GameObject go)
        {
            if (CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isSitDown)
            {
                global::UIMessageMgr.ShowMessageTips(Localization.Get("您当前的状态无法执行此操作，请先切换至站立状态再试。"));
                return;
            }
            if (currentFlightState == UIFlightState.TakeOff)
            {
                Item_t_activateflying flyItem = Config_t_activateflying.Singleton.GetConfig(flightItemID);
                if (flyItem != null)
                {
                    RoomRoleMoveType moveType = RoomRoleMoveType.Flight;
                    // The flight item type picks the airborne move type: Vehicle gives
                    // DriveFlight, Sprite gives SpriteFlight, anything else gives Flight.
                    FlightItemType mountType = (FlightItemType)flyItem.f_Type;
                    if (mountType == FlightItemType.Vehicle)
                    {
                        moveType = RoomRoleMoveType.DriveFlight;
                    }
                    else if (mountType == FlightItemType.Sprite)
                    {
                        moveType = RoomRoleMoveType.SpriteFlight;
                    }
                    else
                    {
                        moveType = RoomRoleMoveType.Flight;
                    }
                    // Take-off starts from the player's current local position.
                    CSingleton<ClientRoom>.Singleton.ChangeFlightState(moveType, AppInterface.RoomModule.RoomPlayer.player.transform.localPosition);
                }
            }
            else if (currentFlightState == UIFlightState.Landing)
            {
                Vector3 landingPos;
                RoomPlayer player = AppInterface.RoomModule.RoomPlayer;
                // CanLanding supplies a world landing point, which is converted into RoomRoot
                // local space before being sent.
                if (player.CanLanding(out landingPos))
                {
                    RoomPlayerAniCardInfo aniCardInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetAnimCardInfo(player.roleId);
                    // Under the double-flight card with a partner, landing means moving to the
                    // point and stopping the card, with no flight-state change.
                    if (aniCardInfo != null && CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetUseAnimCardRecvID(player.roleId) != 0 && aniCardInfo.CardID == Dance.AnimationCard.DoubleFlightCardID)
                    {
                        CSingleton<ClientRoom>.Singleton.ReqPlayerMoveTo(Common.AppInterface.RoomModule.GetRoom().RoomRoot.InverseTransformPoint(landingPos));
                        CSingleton<ClientRoom>.Singleton.ReqStopAniCard();
                        return;
                    }
                    // Landing maps each flight move type back to its ground type: Flight to Walk,
                    // DriveFlight to DriveCar, SpriteFlight to Sprite, any other to Walk.
                    if (player.roomPlayer.IsFlight)
                    {
                        RoomRoleMoveType moveType = RoomRoleMoveType.Walk;
                        if (player.roomPlayer.moveType == RoomRoleMoveType.Flight)
                        {
                            moveType = RoomRoleMoveType.Walk;
                        }
                        else if (player.roomPlayer.moveType == RoomRoleMoveType.DriveFlight)
                        {
                            moveType = RoomRoleMoveType.DriveCar;
                        }
                        else if (player.roomPlayer.moveType == RoomRoleMoveType.SpriteFlight)
                        {
                            moveType = RoomRoleMoveType.Sprite;
                        }
                        CSingleton<ClientRoom>.Singleton.ChangeFlightState(moveType, Common.AppInterface.RoomModule.GetRoom().RoomRoot.InverseTransformPoint(landingPos));
                    }
                }
                else
                {
                    global::UIMessageMgr.ShowMessageTips(Localization.Get("不可降落在此处!"));
                }
            }
            else if (currentFlightState == UIFlightState.Activate)
            {
                // Activate opens the activation UI for the item IsCanFlighting found.
                UI_ActivateFlight.CreateUI(flightItemID);
            }
        }

        /// <summary>
        /// Press sends Up and release sends None, so the player climbs only while the button is
        /// held.
        /// </summary>
        private void OnPressBtnGoUp(GameObject go, bool isPress)
        {
            Messenger<RoomBase.eVerticalMoveType>.Broadcast("ChangePlayerVerticalMoveType", isPress ? RoomBase.eVerticalMoveType.Up : RoomBase.eVerticalMoveType.None);
        }

        /// <summary>
        /// Same pattern as going up, with Down on press.
        /// </summary>
        private void OnPressBtnGoDown(GameObject go, bool isPress)
        {
            Messenger<RoomBase.eVerticalMoveType>.Broadcast("ChangePlayerVerticalMoveType", isPress ? RoomBase.eVerticalMoveType.Down : RoomBase.eVerticalMoveType.None);
        }

        /// <summary>
        /// Unlike RefreshRootStatus, this toggles the whole window's GameObject.
        /// </summary>
        public void FishingState(bool isFishing)
        {
            CachedGameObject.SetActive(!isFishing);
        }

        /// <summary>
        /// Shown by each panel opener and hidden by OnClickBtnCloseExtendBtn.
        /// </summary>
        private void ShowRootPanel(bool value)
        {
            m_RootPanel.SetActive(value);
        }

        /// <summary>
        /// The sprite is chosen from the flag before it flips. The first click (flag false) shows
        /// btn_add, then sets the flag true.
        /// </summary>
        private void OnClickOpenAll(GameObject go)
        {
            m_BtnAdd.spriteName = !m_PlayTween ? "btn_add" : "btn_reduce";
            m_PlayTween = !m_PlayTween;
        }

        /// <summary>
        /// Re-lays the grid and sizes the background to 40 plus the children's width. For example,
        /// 5 children with cellWidth 80 give 40 + 400 = 440, which also becomes m_TweenBg.from.
        /// </summary>
        private void RefreshBtnOpenMove()
        {
            m_Grids.Reposition();
            int num = m_Grids.GetChildList().Count;
            m_BgBtn.width = 40 + (int)(num * m_Grids.cellWidth);
            m_TweenBg.from = m_BgBtn.width;
            // Each extend panel is moved under its button in world x, and that local x becomes
            // both tween from.x and to.x, so the slide stays vertical after buttons shift.
            float x = btnSpiritSpr.transform.position.x;
            tpExtend.transform.position = new Vector3(x, tpExtend.transform.position.y);
            tpExtend.to.x = tpExtend.from.x = tpExtend.transform.localPosition.x;
            x = btnBabySpr.transform.position.x;
            tpBabyExtend.transform.position = new Vector3(x, tpBabyExtend.transform.position.y);
            tpBabyExtend.to.x = tpBabyExtend.from.x = tpBabyExtend.transform.localPosition.x;

            x = btn_Motion.transform.position.x;
            tpMotionExtend.transform.position = new Vector3(x, tpMotionExtend.transform.position.y);
            tpMotionExtend.to.x = tpMotionExtend.from.x = tpMotionExtend.transform.localPosition.x;
        }
    }
}
