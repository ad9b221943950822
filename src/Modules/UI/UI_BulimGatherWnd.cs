/*
 * Drives a challenge hub window with three mode entries, a detail area with rule, daily box,
 * reward preview and exchange subpanels, and a match flow that builds a 3D scene under the
 * DanceRoot object before it starts a dance. OnShowWnd registers message listeners and runner
 * events and loads the entry textures, then a coroutine fills the entries. OnHideWnd removes those
 * same listeners and destroys the loaded assets, models, light and scene objects, then puts the
 * camera back. Matching is a chain of asynchronous loads: the scene, then the platforms, the light
 * and the player's own model, then the opponent, whose arrival starts the runners that lead to
 * EnterDanceRoom. Update refreshes the season countdown, recolours the match button, runs the
 * match countdown and ticks both 3D characters by hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common;
using Common.Messenger;
using ClientData.Define;
using UIAnimation.Actions;
using NewPlayer;
using Skill;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Window registered as ui_bulim_gather; through ILittleRedPointable it also reports two red
    /// points, one for the compete entry and one for the daily box button.
    /// </summary>
    public class UI_BulimGatherWnd : UIWndBase, ILittleRedPointable
    {
        //circlemove
        [SerializeField]
        private TweenCircleMove circleMove;
        //主页面动作
        [SerializeField]
        private ActionRunner mainRunner;

        //标题
        [SerializeField]
        private UILabel uiTitleLbl;
        //返回按钮
        [SerializeField]
        private GameObject goBackBtn;
        //升级部分
        [SerializeField]
        private GameObject upNode;

        /// <summary>
        /// Shows the UI character that ShowSelfUICharacter creates; OnHideWnd clears its target,
        /// and the subpanel handlers and HideDetailInfo turn its game object on and off.
        /// </summary>
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;
        /// <summary>
        /// Second view of the same UI character, assigned together with m_CharacterCtrl in
        /// ShowSelfUICharacter, so costume changes made while trying on exchange goods show here
        /// too.
        /// </summary>
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrlExchangeUI;

        //三板块
        [SerializeField]
        private MainItemCtrl[] mainItemArray;

        //背景
        [SerializeField]
        private UITexture bgTex;

        //主面板
        [SerializeField]
        private GameObject mainNode;
        //详情面板
        [SerializeField]
        private GameObject bulimNode;

        //规则说明按钮
        [SerializeField]
        private GameObject bulimRuleBtn;
        //规则说明节点
        [SerializeField]
        private GameObject ruleInfoNode;
        //关闭规则说明按钮
        [SerializeField]
        private GameObject closeRuleInfoBtn;
        //每日宝箱按钮
        [SerializeField]
        private GameObject openDailyBoxBtn;
        //每日情况节点
        [SerializeField]
        private GameObject dailyBoxInfoNode;
        //预览奖励按钮
        [SerializeField]
        private GameObject previewRewardBtn;
        //预览奖励节点
        [SerializeField]
        private GameObject rewardNode;
        //关闭预览奖励按钮
        [SerializeField]
        private GameObject closeRewardInfoBtn;
        //兑换按钮
        [SerializeField]
        private GameObject integrationBtn;
        //查看排行榜按钮
        [SerializeField]
        private GameObject rankIntegrationBtn;
        //兑换内容节点
        [SerializeField]
        private GameObject integrationInfoNode;
        //奖励滑动条
        [SerializeField]
        private UIScrollView reawrdScrollView;
        //奖励数据
        [SerializeField]
        private UIWrapContent rewardWrapContent;

        //主信息左界面 Tween
        [SerializeField]
        private TweenPosition mainInfoLeftTP;
        //主信息右界面 Tween
        [SerializeField]
        private TweenPosition mainInfoRightTP;
        //兑换界面 Tween
        [SerializeField]
        private TweenPosition exchangeUILeftTP;
        /// <summary>
        /// Right half of the exchange subpanel; SetIntegrationState always gives it the same delay
        /// as exchangeUILeftTP so both halves move together.
        /// </summary>
        [SerializeField]
        private TweenPosition exchangeUIRightTP;

        //倒计时
        [SerializeField]
        private UILabel countDowmTimeLbl;
        //赛季信息
        [SerializeField]
        private UILabel seasonTimeLbl;
        //图片
        [SerializeField]
        private UITexture iconTex;
        //等级文字
        [SerializeField]
        private UISprite nameSpr;
        //星星
        [SerializeField]
        private UISprite[] starSprArray;

        //匹配按钮
        [SerializeField]
        private UISprite matchBtnSpr;
        //匹配文字
        [SerializeField]
        private UILabel matchBtnLbl;
        //匹配节点
        [SerializeField]
        private GameObject matchNode;
        //取消按钮
        [SerializeField]
        private GameObject cancelMatchBtn;
        //倒计时
        [SerializeField]
        private UILabel matchTimeCoundDownLbl;

        //模式宝箱
        [SerializeField]
        private DailyTreasureItemCtrl[] treasureBoxArray;

        //时装展示部分

        //刷新商品按钮
        [SerializeField]
        private GameObject refreshGoodListBtn;
        //刷新需要的钻石数量
        [SerializeField]
        private UILabel needDiaCountLbl;
        //更换模型按钮
        [SerializeField]
        private GameObject resetClothBtn;
        //时装兑换 8 个兑换商品
        [SerializeField]
        private ExchangeGoodItemCtrl[] exchangeGoodArray;


        //单选 
        [SerializeField]
        private UICheckBox checkBoxSingle;
        //跟随
        [SerializeField]
        private UICheckBox checkBoxTeam;


        /// <summary>
        /// Run by LoadModleCallback once the opponent model has loaded; its finish event is wired
        /// to StartPlayRandomAni in OnShowWnd.
        /// </summary>
        [SerializeField]
        private ActionRunner randomRunner;          //节点随机跳动
        /// <summary>
        /// Run by SetRandomLbl after the difficulty stars are shown; its finish event calls
        /// StartGame, which enters the dance three seconds later.
        /// </summary>
        [SerializeField]
        private ActionRunner startRunnner;
        /// <summary>
        /// Holds the mode label, music label and difficulty stars that SetRandomLbl reveals one at
        /// a time; SetGameObjectStateBtMatch hides this node and OnClickCancelMatchBtn hides its
        /// parts.
        /// </summary>
        [SerializeField]
        private GameObject randomInfoNode;
        [SerializeField]
        private UILabel randomModeLbl;
        [SerializeField]
        private UILabel randomMusicLbl;
        /// <summary>
        /// Parent of the three difficulty star sprites, which SetRandomLbl sets to star1 or star2
        /// from the room's chosen level.
        /// </summary>
        [SerializeField]
        private GameObject diffLvNode;
        [SerializeField]
        private UISprite diffSpr_1;
        [SerializeField]
        private UISprite diffSpr_2;
        [SerializeField]
        private UISprite diffSpr_3;

        /// <summary>
        /// Seconds since the season countdown label was last refreshed. Starting at 0.99 means the
        /// first Update that adds at least 0.01 s reaches 1 and refreshes the label at once,
        /// instead of a full second after the window opens.
        /// </summary>
        private float tempVal = 0.99f;

        /// <summary>
        /// Background texture asset, created once by RefreshBG and reused on later shows until
        /// OnHideWnd destroys it.
        /// </summary>
        private ImageAssetItem itemAsset;
        private ImageAssetItem detailInfoAsset;
        /// <summary>
        /// Level icon asset; RefreshDanInfo destroys and rebuilds it each time, so it always
        /// matches the current icon name.
        /// </summary>
        private ImageAssetItem iconAsset;

        /// <summary>
        /// Match countdown pair. SetGameObjectStateBtMatch(true) resets them to 0.99 and 31, so the
        /// first tick in Update comes almost at once and shows 30; after about 30 more seconds the
        /// count reaches 0 and matching is cancelled.
        /// </summary>
        private float matchStartTime = 0.99f;
        private int totalCountDownTime = 31;
        /// <summary>
        /// UI preview character from ShowSelfUICharacter. SetIntegrationState,
        /// RefreshExchangeListInfo, OnClickResetClothBtn and ClickItem call it without a null
        /// check, so they need it to be loaded first.
        /// </summary>
        private UIPlayer selfUICharacter;
        /// <summary>
        /// These three entry textures are created in OnShowWnd and destroyed in OnHideWnd on every
        /// show cycle.
        /// </summary>
        private ImageAssetItem itemAssetIdolCompete;  //决战排行UI预制体贴图（观摩赛）

        private ImageAssetItem itemAssetDanceGather;       //舞力排行UI预制体贴图   （集结赛）

        private ImageAssetItem itemAssetDanceLobby;        //极限模式UI预制体贴图（巅峰赛）

        /// <summary>
        /// Mode to reopen, cast from the window data's ExData. ShowMainItem broadcasts it so the
        /// window goes straight to that mode's detail, and OnHideWnd resets it to None.
        /// </summary>
        private eChangeType backToType;
        /// <summary>
        /// Mode whose detail is open. None means the main entry list is showing, and ClickGoBack
        /// reads this to decide between closing the window and returning to the list.
        /// </summary>
        private eChangeType currChangeType;
        /// <summary>
        /// Reward rows for the preview list, filled by ShowPreviewReawrdInfo and read by
        /// UpdateRewardPreviewContentRowItem, so the list must be loaded before the wrap content is
        /// enabled.
        /// </summary>
        private List<BulimGatherRewardRowCell> allRewardList;
        /// <summary>
        /// True while the exchange subpanel is open; ClickGoBack tests it before the mode state, so
        /// back first closes the exchange.
        /// </summary>
        private bool isShowingIntegrationInfo = false;

        /// <summary>
        /// Update runs the match countdown only while this is set; SetGameObjectStateBtMatch and
        /// AutoMatchPlayerSuc change it.
        /// </summary>
        private bool isMatching = false; //是否正在匹配中

        //3D资源
        private ModelAssetItem sceneModelAssetItem;
        /// <summary>
        /// One prefab is instanced twice, as plateformLeft and plateformRight.
        /// </summary>
        private ModelAssetItem plateformAssetItem;
        private GameObject sceneObj;
        private GameObject plateformLeft;
        private GameObject plateformRight;

        /// <summary>
        /// These Player objects are not self-updating; Update calls their Update each frame while
        /// they exist.
        /// </summary>
        private Player selfCharacter;//自己角色
        private Player otherCharacter;//其他玩家角色

        /// <summary>
        /// LoadModleCallback picks its branch from this flag alone, so it describes whichever
        /// LoadChracter call ran last.
        /// </summary>
        private bool isLoadSelfModle;//是否加载自己

        /// <summary>
        /// Kept so SetMatchObjState can move the own model away and back without reloading it.
        /// </summary>
        private GameObject selfModleObj;//自己模型
        private GameObject otherModleObj;//其他玩家模型

        private Vector3 m_OriginalPos; //摄像机原始位置
        private Vector3 m_OriginalAngle; //摄像机原始角度
        private float m_OriginalView;//摄像机原始fov值
        /// <summary>
        /// Cached by SetCameraOriginState and set back to null by ResetCameraState, so the next
        /// match start saves the camera state again.
        /// </summary>
        private Camera m_Camera;

        private GameObject lightObj;//灯光

        /// <summary>
        /// Exchange item currently selected. SetIntegrationState resets it to 0, so the next
        /// ClickItem with a non-zero id counts as a change and refreshes every good's highlight.
        /// </summary>
        private uint selectExchangeID;

        /// <summary>
        /// Tracks which clothes are being tried on: InitData runs on show, CleanData on hide, and
        /// TryOnCloth on each item click.
        /// </summary>
        BagFittingClothesLogic m_FittingClothes;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_bulim_gather;
        }

        /// <summary>
        /// Wires the button handlers once, on Awake, so repeated shows do not add them again. The
        /// two safe-area anchors are found by hierarchy path, so renaming those nodes in the prefab
        /// breaks the lookups.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(goBackBtn).onClick = ClickGoBack;
            UIEventListener.Get(bulimRuleBtn).onClick = ClickRuleBtn;
            UIEventListener.Get(closeRuleInfoBtn).onClick = ClickCloseRuleInfoBtn;
            UIEventListener.Get(openDailyBoxBtn).onClick = ClickDailyBoxBtn;
            UIEventListener.Get(previewRewardBtn).onClick = ClickPreviewRewardBtn;
            UIEventListener.Get(closeRewardInfoBtn).onClick = ClickCloseRewardInfoBtn;
            UIEventListener.Get(integrationBtn).onClick = ClickIntegrationBtn;
            UIEventListener.Get(rankIntegrationBtn).onClick = ClickRankIntegrationBtn;
            UIEventListener.Get(matchBtnSpr.gameObject).onClick = OnClickMatchBtn;
            UIEventListener.Get(cancelMatchBtn).onClick = OnClickCancelMatchBtn;
            UIEventListener.Get(refreshGoodListBtn).onClick = OnClickRefreshGoodListBtn;
            UIEventListener.Get(resetClothBtn).onClick = OnClickResetClothBtn;


            // Created once per window instance; its data is reset on every show and hide instead
            // of creating a new object.
            m_FittingClothes = new BagFittingClothesLogic();

            //设置anchor
            SafeArea.AddComponent(
                  this.transform.Find("Panel_26/Anchor_TR"),
                  ESafeArea.Left);
            SafeArea.AddComponent(
                this.transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"),
               ESafeArea.Top, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
        }

        /// <summary>
        /// Shows or hides the root of the ui_world window, and does nothing when that window is not
        /// present.
        /// </summary>
        void SetWorldAvtive(bool state)
        {
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_world);
            if (wnd != null)
            {
                wnd.SetActiveByRoot(state);
            }
        }

        /// <summary>
        /// Undoes OnShowWnd. Every Messenger listener and runner event added there is removed here,
        /// so the two lists must be changed together or handlers pile up across shows.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<ClientData.eChangeType>.RemoveListener("ShowChallengeDetailInfo", ShowDetailInfoByType);
            Messenger.RemoveListener("msg_idolGetCompeteMessageFinish", this.OnGetCompeteMessageFinish);
            Messenger.RemoveListener("msg_idolGetCompeteMessageFailed", this.OnGetCompeteMessageFailed);
            randomRunner.OnFinishedAllActionsEvent -= this.StartPlayRandomAni;
            startRunnner.OnFinishedAllActionsEvent -= this.StartGame;
            ClearLevelIcon();
            if (itemAsset != null)
            {
                itemAsset.Destroy();
                itemAsset = null;
            }
            mainRunner.Stop();

            if (detailInfoAsset != null)
            {
                detailInfoAsset.Destroy();
                detailInfoAsset = null;
            }
            // The texture reference is dropped after its asset has been destroyed, so the widget
            // does not keep a destroyed texture.
            bgTex.mainTexture = null;

            if (mainItemArray != null)
            {
                for (int i = 0; i < mainItemArray.Length; i++)
                {
                    mainItemArray[i].Clear();
                }
            }
            backToType = eChangeType.None;
            if (selfUICharacter != null)
            {
                // The UI character is destroyed through the player manager by its number; the
                // field itself is left as is.
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfUICharacter.number);
            }
            m_CharacterCtrl.TargetPlayer = null;
            // Every reward row cell under the wrap content is hidden so the next preview starts
            // from blank rows.
            BulimRewardRowCellCtrl[] rewardCells = rewardWrapContent.gameObject.GetComponentsInChildren<BulimRewardRowCellCtrl>();
            if (rewardCells != null)
            {
                for (int i = 0; i < rewardCells.Length; i++)
                {
                    rewardCells[i].Hide();
                }
            }

            if (sceneModelAssetItem != null)
            {
                sceneModelAssetItem.Destroy();
                sceneModelAssetItem = null;
            }
            if (plateformAssetItem != null)
            {
                plateformAssetItem.Destroy();
                plateformAssetItem = null;
            }
            // These fields are not cleared after Destroy; later null checks such as the one in
            // ShowMatchSceneInfo rely on Unity's overloaded null test treating a destroyed object
            // as null.
            if (null != sceneObj)
            {
                GameObject.Destroy(sceneObj);
            }
            if (null != plateformLeft)
            {
                GameObject.Destroy(plateformLeft);
            }
            if (null != plateformRight)
            {
                GameObject.Destroy(plateformRight);
            }
            if (selfCharacter != null)
            {
                selfCharacter.Destroy();
                selfCharacter = null;
            }
            if (otherCharacter != null)
            {
                otherCharacter.Destroy();
                otherCharacter = null;
            }

            if (null != lightObj)
            {
                GameObject.Destroy(lightObj);
            }
            //清除贴图
            if (exchangeGoodArray != null)
            {
                for (int i = 0; i < exchangeGoodArray.Length; ++i)
                {
                    exchangeGoodArray[i].ClearTex();
                }
            }
            // Clears the try-on state so the next show starts from the equipped clothes.
            m_FittingClothes.CleanData();
            //重置摄像机
            ResetCameraState();

            // Each entry texture asset is destroyed and an entry slot cleared, so the next
            // OnShowWnd loads fresh textures.
            if (itemAssetIdolCompete != null)
            {
                itemAssetIdolCompete.Destroy();
                itemAssetIdolCompete = null;
                mainItemArray[0].Clear();
            }

            if (itemAssetDanceGather != null)
            {
                itemAssetDanceGather.Destroy();
                itemAssetDanceGather = null;
                mainItemArray[1].Clear();
            }

            if (itemAssetDanceLobby != null)
            {
                itemAssetDanceLobby.Destroy();
                itemAssetDanceLobby = null;
                mainItemArray[2].Clear();
            }
            // Tells any listeners that the arena view is gone; the null-conditional call does
            // nothing when there are none.
            CSingleton<ClientIdol>.Singleton.ArenaEvent?.Invoke(false);
        }

        /// <summary>
        /// Registers the listeners that OnHideWnd removes, starts the three entry texture loads and
        /// defers the rest of the setup to OnShowWndAsync.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<ClientData.eChangeType>.AddListener("ShowChallengeDetailInfo", ShowDetailInfoByType);
            Messenger.AddListener("msg_idolGetCompeteMessageFinish", this.OnGetCompeteMessageFinish);
            Messenger.AddListener("msg_idolGetCompeteMessageFailed", this.OnGetCompeteMessageFailed);
            randomRunner.OnFinishedAllActionsEvent += this.StartPlayRandomAni;
            startRunnner.OnFinishedAllActionsEvent += this.StartGame;

            m_FittingClothes.InitData();

            // Stays false until OnShowWndAsync has filled the entries.
            ReadyShow = false;

            // The loads finish asynchronously and their callbacks set textures straight into entry
            // slots, which may happen before or after the coroutine fills the entries.
            itemAssetIdolCompete = new ImageAssetItem("UI_BG/", eChangeType.IdolCompete.ToString(), true);
            itemAssetIdolCompete.Load(() => { mainItemArray[1].SetTextture(itemAssetIdolCompete.TexObject); });

            itemAssetDanceGather = new ImageAssetItem("UI_BG/", eChangeType.CasualBattle.ToString(), true);
            itemAssetDanceGather.Load(() => { mainItemArray[0].SetTextture(itemAssetDanceGather.TexObject); });

            itemAssetDanceLobby = new ImageAssetItem("UI_BG/", eChangeType.Qualifying.ToString(), true);
            itemAssetDanceLobby.Load(() => { mainItemArray[2].SetTextture(itemAssetDanceLobby.TexObject); });
            // ExData must hold an eChangeType; the unboxing cast throws for any other type.
            if (wndData != null && wndData.ExData != null)
            {
                backToType = (eChangeType)wndData.ExData;
            }

            // With no compete state yet, the sign-up window flag is set.
            if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.None)
            {
                CSingleton<ClientIdol>.Singleton.isEnterSignUpWnd = true;
            }
            // Runs on the shared UICoroutine host rather than on this window, so it keeps running
            // even if this window's game object is deactivated, as happens further down in the
            // coroutine itself.
            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
        }

        /// <summary>
        /// Creates the background asset on the first call only, and loads it on each call; the
        /// texture is set when the load finishes.
        /// </summary>
        void RefreshBG()
        {
            if (itemAsset == null)
            {
                itemAsset = new ImageAssetItem("UI_BG/", "BulimGather_BG");
            }
            if (itemAsset != null)
            {
                itemAsset.Load(() =>
                {
                    bgTex.mainTexture = itemAsset.TexObject;
                });
            }
        }

        /// <summary>
        /// Waits one frame, fills the entries behind a wait indicator, waits two more frames and
        /// then starts the entry animation.
        /// </summary>
        IEnumerator OnShowWndAsync()
        {
            yield return null;

            UIMessageMgr.ShowMsgWait(true, string.Empty);
            ShowMainItem();

            ReadyShow = true;
            UIMessageMgr.ShowMsgWait(false, string.Empty);

            yield return null;
            yield return null;
            mainRunner.Run();
            // When opened from the growth guide, the casual battle detail is opened at once
            // through the same message the entries use.
            if (PreUIID == UIFlag.ui_guide_growth)
            {
                Messenger<ClientData.eChangeType>.Broadcast("ShowChallengeDetailInfo", eChangeType.CasualBattle);
            }
            yield return new WaitForSeconds(1);
            // A second later, if an idol compete or playoff window exists, this window's game
            // object is hidden so that window stays in front.
            if(UIManager.GetUIWnd(UIFlag.ui_idol_compete) != null || UIManager.GetUIWnd(UIFlag.ui_idol_playoff) != null)
            {
                CachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Slot i gets the mode whose enum value is i + 1, for example slot 0 gets value 1. The
        /// second argument is the PVP switch state for slot 0, true for slot 1 and false for slot
        /// 2.
        /// </summary>
        void ShowMainItem()
        {
            if (mainItemArray != null)
            {
                for (int i = 0; i < mainItemArray.Length; i++)
                {
                    if (i == 0)
                    {
                        mainItemArray[i].InitInfo((eChangeType)i + 1, CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_PVP));
                    }
                    else
                    {
                        mainItemArray[i].InitInfo((eChangeType)i + 1, i == 2 ? false : true);
                    }
                }
            }
            // The detail panel is reset to the entry list before any back-to mode is broadcast, so
            // the broadcast opens its detail on top of a clean state.
            HideDetailInfo();
            RefreshBG();
            if (backToType != eChangeType.None)
            {
                Messenger<ClientData.eChangeType>.Broadcast("ShowChallengeDetailInfo", backToType);
            }
        }

        /// <summary>
        /// 观摩赛请求消息返回成功
        /// </summary>
        void OnGetCompeteMessageFinish()
        {
            // Refreshes the compete entry's time tip whether or not a window was waiting for this
            // reply.
            mainItemArray[1].SetIdolCompeteTimeTip();
            if (CSingleton<ClientIdol>.Singleton.isEnterCompeteWnd)
            {
                // The flag is used up here, so only the request that asked to open a compete
                // window opens one. A cancelled compete shows a tip; None, Compete and CompeteEnd
                // open the compete window; any other state opens the playoff window.
                CSingleton<ClientIdol>.Singleton.isEnterCompeteWnd = false;
                UIMessageMgr.ShowMsgWait(false, string.Empty);
                if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.CompeteCancel)
                {
                    UIMessageMgr.ShowMessageTipsById("IdolCompeteCancel");
                }
                else if (CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.None || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.Compete || CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.CompeteEnd)
                {
                    UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_compete, UIFlag.ui_bulim_gather);
                }
                else
                {
                    UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_playoff, UIFlag.ui_bulim_gather);
                }
            }
            else
            {
                // With no pending window request, a None compete state only marks the sign-up
                // window flag.
                if(CSingleton<ClientIdol>.Singleton.competeType == IdolCompeteType.None)
                {
                    CSingleton<ClientIdol>.Singleton.isEnterSignUpWnd = true;
                }
            }
        }

        /// <summary>
        /// 观摩赛请求消息返回失败
        /// </summary>
        void OnGetCompeteMessageFailed()
        {
            // On failure the time tip is still refreshed, and a waiting request is ended with an
            // error tip.
            mainItemArray[1].SetIdolCompeteTimeTip();
            if (CSingleton<ClientIdol>.Singleton.isEnterCompeteWnd)
            {
                CSingleton<ClientIdol>.Singleton.isEnterCompeteWnd = false;
                UIMessageMgr.ShowMsgWait(false, string.Empty);
                UIMessageMgr.ShowMessageTipsById("IdolGetCompeteMessageFailed");
            }
        }

        /// <summary>
        /// Back goes one level at a time, in this order: close the daily box info, then close the
        /// exchange subpanel, then leave the window if the entry list is showing, otherwise return
        /// from a mode detail to the list.
        /// </summary>
        void ClickGoBack(GameObject go)
        {
            m_CharacterCtrl.gameObject.SetActive(true);
            if (dailyBoxInfoNode.activeSelf)
            {
                SetDailyBoxInfoState(false);
            }
            else if (isShowingIntegrationInfo)
            {
                SetIntegrationState(false);
            }
            else if (currChangeType == eChangeType.None)
            {
                // Before closing, the window it was opened from is shown again.
                if (PreUIID == UIFlag.ui_guide_growth)
                {
                    UIManager.ShowUISync(UIFlag.ui_guide_growth ,null);
                }
                if(PreUIID == UIFlag.ui_idol_combination)
                {
                    UIManager.GetUIWnd(UIFlag.ui_idol_combination).SetActiveByRoot(true);
                }
                Close();
            }
            else
            {
                HideDetailInfo();
            }
        }

        /// <summary>
        /// Runs on the ShowChallengeDetailInfo message. Any mode hides the entry list and becomes
        /// currChangeType, but only CasualBattle opens a separate view, created with this window's
        /// id.
        /// </summary>
        void ShowDetailInfoByType(ClientData.eChangeType changeType)
        {
            mainNode.SetActive(false);
            mainRunner.Stop();
            currChangeType = changeType;
            if (eChangeType.CasualBattle == changeType)
            {
                UI_CasualBattleWnd.CreateView(UIFlag.none, m_UIID);
            }

        }

        /// <summary>
        /// Asks for a UI character in the player's equipped clothes and spirit, waits for the
        /// callback and then shows it in both character views.
        /// </summary>
        IEnumerator ShowSelfUICharacter()
        {
            UIMessageMgr.ShowMsgWait(true, string.Empty);

            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
            CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (UIPlayer result) =>
            {
                isLoad = true;
                selfUICharacter = result;
                selfUICharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = selfUICharacter;
            }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true, true);
            // The load reports back through a callback, so the coroutine checks the flag once per
            // frame until it is set.
            while (!isLoad)
            {
                yield return null;
            }

            m_CharacterCtrl.gameObject.SetActive(true);//设置展示对象装备
            m_CharacterCtrlExchangeUI.TargetPlayer = selfUICharacter;
            m_CharacterCtrlExchangeUI.gameObject.SetActive(true); //设置展示对象兑换装备

            UIMessageMgr.ShowMsgWait(false, string.Empty);
            // The circle move is played only if one is assigned.
            if (null != circleMove)
                circleMove.PlayForward();
        }

        /// <summary>
        /// Fills the season time label and then the rank stars, name sprite and icon.
        /// </summary>
        void SetBaseInfo()
        {
            seasonTimeLbl.text = CSingleton<ClientChallenge>.Singleton.GetSeasonTime();
            RefreshDanInfo();
        }

        void RefreshDanInfo()
        {
            // set star count
            if (starSprArray != null)
            {
                for (int i = 0; i < starSprArray.Length; i++)
                {
                    // Star i is lit when i is below CurrStarCount. For example, 3 stars over five
                    // sprites light indices 0 to 2 and show starbg on 3 and 4; a count of 0 lights
                    // none.
                    starSprArray[i].spriteName = i <= CSingleton<ClientChallenge>.Singleton.CurrStarCount - 1 ? "star" : "starbg";
                }
            }

            nameSpr.spriteName = CSingleton<ClientChallenge>.Singleton.GetLevelSprname;

            //change icon 切换图标

            string iconName = CSingleton<ClientChallenge>.Singleton.GetLevelIocnSprname;
            // ClearLevelIcon always leaves iconAsset null, so the next lines build a new asset for
            // the current icon name every time.
            ClearLevelIcon();
            if (iconAsset == null)
            {
                iconAsset = new ImageAssetItem("ChallengeIcon/", iconName);
            }
            iconAsset.Load(() =>
            {
                iconTex.mainTexture = iconAsset.TexObject;
            });
        }

        /// <summary>
        /// Destroys the icon asset and empties the icon texture; it does nothing when no icon has
        /// been loaded.
        /// </summary>
        void ClearLevelIcon()
        {
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                iconTex.mainTexture = null;
            }
        }

        /// <summary>
        /// Returns to the entry list: resets the title, hides the detail node, rewinds the circle
        /// move, restarts the entry animation, clears the current mode and hides the character
        /// view.
        /// </summary>
        void HideDetailInfo()
        {
            uiTitleLbl.text = Localization.Get("s_challenge");
            bulimNode.SetActive(false);
            mainNode.SetActive(true);
            circleMove.ResetToBeginning();
            mainRunner.Run();
            currChangeType = eChangeType.None;
            m_CharacterCtrl.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the detail node while a subpanel is open and shows it again when that subpanel
        /// closes.
        /// </summary>
        void SetDetailInfoBG(bool isShow, bool isReardInfo = false)
        {
            bulimNode.SetActive(!isShow);
        }

        /// <summary>
        /// While the rules are open, the back button is hidden, so they can only be closed with
        /// their own close button.
        /// </summary>
        void SetRuleInfo(bool isShow)
        {
            goBackBtn.SetActive(!isShow);
            ruleInfoNode.SetActive(isShow);
            SetDetailInfoBG(isShow);
        }

        void ClickRuleBtn(GameObject go)
        {
            m_CharacterCtrl.gameObject.SetActive(false);
            SetRuleInfo(true);
        }

        void ClickCloseRuleInfoBtn(GameObject go)
        {
            m_CharacterCtrl.gameObject.SetActive(true);
            SetRuleInfo(false);
        }

        /// <summary>
        /// Unlike the rule and reward panels, the back button stays visible here, and ClickGoBack
        /// closes this panel first.
        /// </summary>
        void SetDailyBoxInfoState(bool isShow)
        {
            dailyBoxInfoNode.SetActive(isShow);
            SetDetailInfoBG(isShow);
        }

        void ClickDailyBoxBtn(GameObject go)
        {
            m_CharacterCtrl.gameObject.SetActive(false);
            SetDailyBoxInfoState(true);
        }

        /// <summary>
        /// The character view and the back button are hidden while the reward preview is open and
        /// shown again when it closes.
        /// </summary>
        void SetRewardInfoState(bool isShow)
        {
            m_CharacterCtrl.gameObject.SetActive(!isShow);
            goBackBtn.SetActive(!isShow);
            rewardNode.SetActive(isShow);
            SetDetailInfoBG(isShow, true);
        }

        /// <summary>
        /// The list is filled before the panel is shown, so the rows already hold the right rewards
        /// when they appear.
        /// </summary>
        void ClickPreviewRewardBtn(GameObject go)
        {
            ShowPreviewReawrdInfo();
            SetRewardInfoState(true);
        }

        /// <summary>
        /// Puts the scroll view back at its fixed start position and zeroes the panel's clip
        /// offset, so each preview opens at the top of the list.
        /// </summary>
        void ResetRewardScrollViewPos()
        {
            reawrdScrollView.transform.localPosition = new Vector3(-81, 68, 0);
            UIPanel panel = reawrdScrollView.GetComponent<UIPanel>();
            if (null != panel)
            {
                panel.clipOffset = Vector2.zero;
            }
        }

        void ShowPreviewReawrdInfo()
        {
            ResetRewardScrollViewPos();
            // The wrap content is switched off while its limits change and switched back on when
            // they are set.
            rewardWrapContent.enabled = false;
            allRewardList = BulimData.GetBulimGatherReward();
            // The wrap content counts rows down from 0 to minIndex, and
            // UpdateRewardPreviewContentRowItem maps a row to the list with Mathf.Abs. For
            // example, 10 rewards give minIndex -9, so rows 0..-9 show list entries 0..9.
            rewardWrapContent.minIndex = -allRewardList.Count + 1;
            rewardWrapContent.maxIndex = 0;
            // The row callback is assigned only once; later previews reuse it with the new
            // allRewardList.
            if (rewardWrapContent.onInitializeItem == null)
            {
                rewardWrapContent.onInitializeItem = UpdateRewardPreviewContentRowItem;
            }
            rewardWrapContent.enabled = true;
        }

        /// <summary>
        /// Fills one reward row. realIndex is zero or negative, as the comment above explains, so
        /// Mathf.Abs turns it into a list index.
        /// </summary>
        void UpdateRewardPreviewContentRowItem(GameObject go, int index, int realIndex)
        {
            BulimRewardRowCellCtrl ctrl = go.GetComponent<BulimRewardRowCellCtrl>();
            if (null != ctrl)
            {
                ctrl.Init(allRewardList[Mathf.Abs(realIndex)]);
            }
        }

        void ClickCloseRewardInfoBtn(GameObject go)
        {
            SetRewardInfoState(false);
        }

        /// <summary>
        /// Opens or closes the exchange subpanel by sliding the main halves and the exchange halves
        /// in turn.
        /// </summary>
        void SetIntegrationState(bool isShow)
        {
            //清除兑换id
            selectExchangeID = 0;

            isShowingIntegrationInfo = isShow;
            integrationInfoNode.SetActive(true);
            SetDetailInfoBG(isShow);
            // The delays stagger the slides. Opening moves the main halves at 0 and the exchange
            // halves after 0.5 s; closing reverses the exchange halves at 0 and the main halves
            // after 0.5 s, so the two never move at once.
            mainInfoLeftTP.delay = isShow ? 0 : 0.5f;
            mainInfoRightTP.delay = isShow ? 0 : 0.5f;

            exchangeUILeftTP.delay = isShow ? 0.5f : 0;
            exchangeUIRightTP.delay = isShow ? 0.5f : 0;
            if (isShow)
            {
                RefreshExchangeListInfo();
                mainInfoLeftTP.PlayForward();
                mainInfoRightTP.PlayForward();

                exchangeUILeftTP.PlayForward();
                exchangeUIRightTP.PlayForward();
            }
            else
            {
                // Closing puts the equipped clothes back on the UI character, which undoes any
                // items tried on.
                selfUICharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());


                mainInfoLeftTP.PlayReverse();
                mainInfoRightTP.PlayReverse();

                exchangeUILeftTP.PlayReverse();
                exchangeUIRightTP.PlayReverse();
            }
        }

        void ClickIntegrationBtn(GameObject go)
        {
            SetIntegrationState(true);
        }

        /// <summary>
        /// Hides this window before showing the rank window.
        /// </summary>
        void ClickRankIntegrationBtn(GameObject go)
        {

            UIManager.HideUIWnd(UIID);
            UIManager.ShowUISync(UIFlag.ui_rank, true);

        }

        /// <summary>
        /// Runs every frame, using unscaled time so the timers keep going when the time scale
        /// changes.
        /// </summary>
        void Update()
        {
            tempVal += Time.unscaledDeltaTime;
            if (tempVal >= 1)
            {
                tempVal = 0;
                countDowmTimeLbl.text = CSingleton<ClientChallenge>.Singleton.GetStartTimeCountDownOrEndTimeCountDown();
            }

            // The match button is lit while matching is allowed and dimmed otherwise, every frame.
            if (CSingleton<ClientChallenge>.Singleton.isCanMatch)
            {
                matchBtnSpr.color = Color.white;
                matchBtnLbl.effectColor = new Color(128 / 255.0f, 78 / 255.0f, 0);
            }
            else
            {
                matchBtnSpr.color = Color.black;
                matchBtnLbl.effectColor = new Color(164 / 255.0f, 164 / 255.0f, 164 / 255.0f);
            }

            //匹配倒计时
            if (isMatching)
            {
                // If matching stops being allowed mid-match, the match is cancelled and a message
                // box explains why.
                if(!CSingleton<ClientChallenge>.Singleton.isCanMatch)
                {
                    OnClickCancelMatchBtn(this.gameObject);
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Challenge_MatchTimeEnd"));
                }

                // One count is removed each time a full second adds up, and the label shows what
                // is left.
                matchStartTime += Time.unscaledDeltaTime;
                if (matchStartTime >= 1)
                {
                    matchStartTime = 0;
                    totalCountDownTime--;
                    matchTimeCoundDownLbl.text = totalCountDownTime.ToString();
                }
                // At zero the match is cancelled, which also sets isMatching to false, so this
                // runs once and then the player is asked to match again.
                if (totalCountDownTime <= 0)
                {
                    SetGameObjectStateBtMatch(false);
                    UIMessageMgr.ShowMessageTips(Localization.Get("Challenge_MatchAgain"));
                }
            }

            // The 3D characters depend on these calls to animate.
            if (selfCharacter != null)
            {
                selfCharacter.Update();
            }
            if (otherCharacter != null)
            {
                otherCharacter.Update();
            }
        }

        /// <summary>
        /// Starts matching only while the challenge allows it; otherwise only a debug line is
        /// logged.
        /// </summary>
        void OnClickMatchBtn(GameObject go)
        {
            if (CSingleton<ClientChallenge>.Singleton.isCanMatch)
            {
                ShowMatchInfo();
            }
            else
            {
                UnityEngine.Debug.Log("时间截止， 不可匹配");
            }
        }

        /// <summary>
        /// 设置匹配状态下的内容显示
        /// </summary>
        /// <param name="isMatch"></param>
        void SetGameObjectStateBtMatch(bool isMatch)
        {
            // Starting resets the countdown, builds the match scene and sends the auto match
            // request. Stopping sends the cancel request.
            if (isMatch)
            {
                matchStartTime = 0.99f;
                totalCountDownTime = 31;
                ShowMatchSceneInfo();
                UnityEngine.Debug.Log("发送请求");
                CSingleton<ClientRoom>.Singleton.SendMsgAutoMatch();
            }
            else
            {
                UnityEngine.Debug.Log("取消请求");
                CSingleton<ClientRoom>.Singleton.SendMsgCancelAutoMatch();
            }

            // While matching, the background, back button group, upgrade part and detail node are
            // hidden and the match node shown; the random info node is hidden both ways until an
            // opponent is found.
            this.bgTex.cachedGameObject.SetActive(!isMatch);
            this.goBackBtn.transform.parent.gameObject.SetActive(!isMatch);
            this.upNode.SetActive(!isMatch);
            this.randomInfoNode.SetActive(false);
            this.bulimNode.SetActive(!isMatch);
            this.matchNode.SetActive(isMatch);
            SetMatchObjState(isMatch);
            // Set last, after the requests and visibility changes.
            isMatching = isMatch;
        }

        void ShowMatchInfo()
        {
            SetGameObjectStateBtMatch(true);
        }

        /// <summary>
        /// Cancelling also stops both runners and hides the revealed mode, music and difficulty
        /// parts, so a later match starts with them hidden.
        /// </summary>
        void OnClickCancelMatchBtn(GameObject go)
        {
            SetGameObjectStateBtMatch(false);
            randomRunner.Stop();
            startRunnner.Stop();
            randomModeLbl.cachedGameObject.SetActive(false);
            randomMusicLbl.cachedGameObject.SetActive(false);
            diffLvNode.SetActive(false);
        }

        /// <summary>
        /// Moves the camera into the match view, then loads the scene only if no scene object
        /// exists yet, so repeated match starts reuse the one already built.
        /// </summary>
        void ShowMatchSceneInfo()
        {
            SetCameraOriginState();

            if (sceneModelAssetItem == null)
            {
                sceneModelAssetItem = new ModelAssetItem(ModelAssetHelp.SubFolder_Rank, "RankScene");
            }
            if (sceneModelAssetItem != null && null == sceneObj)
            {
                sceneModelAssetItem.Load(LoadSceneCallback);
            }
        }

        /// <summary>
        /// Puts the scene at DanceRoot's origin, then starts the platform load, so the platforms
        /// always come after the scene.
        /// </summary>
        void LoadSceneCallback()
        {
            sceneObj = Instantiate(sceneModelAssetItem.Prefab) as GameObject;
            SetObjParent(sceneObj, Vector3.zero, Vector3.one);

            if (plateformAssetItem == null)
            {
                plateformAssetItem = new ModelAssetItem(ModelAssetHelp.SubFolder_Rank, "RankYuanTai");
            }
            if (plateformAssetItem != null)
            {
                plateformAssetItem.Load(LoadPlateformCallback);
            }
        }

        /// <summary>
        /// Each platform is instanced only if missing; the left one sits at x 1.8 and the right one
        /// at x -1.5 under DanceRoot.
        /// </summary>
        void LoadPlateformCallback()
        {
            if (null == plateformLeft)
            {
                plateformLeft = Instantiate(plateformAssetItem.Prefab) as GameObject;
                plateformLeft.name = "leftPlateform";
                SetObjParent(plateformLeft, new Vector3(1.8f, 0.3f, 0), Vector3.one);
            }
            if (null == plateformRight)
            {
                plateformRight = Instantiate(plateformAssetItem.Prefab) as GameObject;
                plateformRight.name = "rightPlateform";
                SetObjParent(plateformRight, new Vector3(-1.5f, 0.3f, 0), Vector3.one);
            }

            CreateLight();

            // The own model is loaded only the first time; later matches reuse it and
            // SetMatchObjState moves it back into view.
            if (selfCharacter == null)
            {
                uint modelID = CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID;
                List<uint> equips = new List<uint>();
                List<ClientItemData> currCloth = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth();
                // Null slots are skipped, so only worn items become equip ids.
                for (int i = 0, max = currCloth.Count; i < max; ++i)
                {
                    if (currCloth[i] != null)
                    {
                        equips.Add(currCloth[i].ItemID);

                    }
                }
                LoadChracter(modelID, equips);
            }
        }

        /// <summary>
        /// Turns the scene, platforms and light on or off for the match view.
        /// </summary>
        void SetMatchObjState(bool isShow)
        {
            if (null != sceneObj)
            {
                sceneObj.SetActive(isShow);
            }
            if (null != plateformLeft)
            {
                plateformLeft.SetActive(isShow);
            }
            if (null != plateformRight)
            {
                plateformRight.SetActive(isShow);
            }

            if (null != selfModleObj)
            {
                if (!isShow)
                {
                    // The own model is moved out to x 1000 when hidden and back to the spot
                    // LoadModleCallback uses when shown.
                    selfModleObj.transform.localPosition = new Vector3(1000, 0, 0);
                }
                else
                {
                    selfModleObj.transform.localPosition = new Vector3(1.7f, 0.1f, 0.07f);
                }
            }

            if (null != lightObj)
            {
                lightObj.SetActive(isShow);
            }
        }

        void SetCameraOriginState()
        {
            // The camera is found by hierarchy path at the first match start since it was last
            // restored. Its position and field of view are saved then so ResetCameraState can put
            // them back when the window hides.
            if (null == m_Camera)
            {
                m_Camera = GameObject.Find("DanceRoot/Main Camera").GetComponent<Camera>();
                m_OriginalPos = m_Camera.transform.localPosition;
                m_OriginalView = m_Camera.fieldOfView;
            }
            m_Camera.transform.localPosition = new Vector3(0, 2, 10);
            m_Camera.fieldOfView = 18;
        }

        void ResetCameraState()
        {
            if (null != m_Camera)
            {
                Debug.Log(m_OriginalPos);
                m_Camera.transform.localPosition = m_OriginalPos;
                m_Camera.fieldOfView = m_OriginalView;
                m_Camera = null;
            }
        }

        /// <summary>
        /// DanceRoot is found by name on every call; the position and scale are then set in
        /// DanceRoot's local space.
        /// </summary>
        void SetObjParent(GameObject chilldObj, Vector3 pos, Vector3 scale)
        {
            chilldObj.transform.parent = GameObject.Find("DanceRoot").transform;
            chilldObj.transform.localPosition = pos;
            chilldObj.transform.localScale = scale;
        }

        /// <summary>
        /// 随机匹配到对手
        /// </summary>
        void AutoMatchPlayerSuc()
        {
            // Matching ends here, so the countdown in Update stops.
            isMatching = false;

            matchNode.SetActive(false);

            // Loads the opponent from the matched player's model and equip list; with no matched
            // player nothing is loaded.
            RoomPlayerData rpd = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetMatchedPlayerData();
            if (rpd != null)
            {
                uint modelID = rpd.modelIndex;
                List<ClientItemData> currCloth = new List<ClientItemData>();
                List<uint> equips = rpd.equipIdList;
                LoadChracter(modelID, equips, false);
            }
        }

        /// <summary>
        /// Both characters load the same list of action names, and the load finishes in
        /// LoadModleCallback.
        /// </summary>
        void LoadChracter(uint modleID, List<uint> equips, bool isSelf = true)
        {
            List<string> acts = new List<string>();
            acts.Add("daiji");
            acts.Add("xiuxian_01");
            acts.Add("xiuxian_02");
            acts.Add("xiuxian_03");
            acts.Add("xiuxian_04");
            acts.Add("daiji_fly");

            // Set before the load starts so the callback knows which character finished.
            isLoadSelfModle = isSelf;
            if (isSelf)
            {
                selfCharacter = new Player(modleID, acts);
                selfCharacter.BeginLoad(LoadModleCallback, equips);
            }
            else
            {
                otherCharacter = new Player(modleID, acts);
                otherCharacter.BeginLoad(LoadModleCallback, equips);
            }
        }

        /// <summary>
        /// The own model faces -25 degrees and stands at x 1.7; the opponent faces 25 degrees at x
        /// -1.7. The rotation is set before parenting, and assigning Transform.parent keeps the
        /// world rotation.
        /// </summary>
        void LoadModleCallback()
        {
            if (isLoadSelfModle)
            {
                selfModleObj = selfCharacter.gameObject;
                selfModleObj.transform.localEulerAngles = new Vector3(0, -25, 0);
                SetObjParent(selfModleObj, new Vector3(1.7f, 0.1f, 0.07f), Vector3.one);

            }
            else
            {
                otherModleObj = otherCharacter.gameObject;
                otherModleObj.transform.localEulerAngles = new Vector3(0, 25, 0);
                SetObjParent(otherModleObj, new Vector3(-1.7f, 0.1f, 0.07f), Vector3.one);

                // Only the opponent's arrival shows the random info and starts randomRunner, which
                // leads on to the game start.
                randomInfoNode.SetActive(true);
                randomRunner.Run();
            }
        }

        void StartGame()
        {
            // Invoke finds the method by its name string, so renaming EnterDanceRoom means
            // changing this string too.
            Invoke("EnterDanceRoom", 3);
        }

        /// <summary>
        /// Builds the dance parameters from the current room's song, scene config, level, boss and
        /// dancers, stops the background music and starts the dance.
        /// </summary>
        void EnterDanceRoom()
        {

            ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            roomInfo.isEnterDance = true;

            roomInfo.ResetAllDancersWaiteState();

            Dance.DanceParameter danceData = new Dance.DanceParameter();
            danceData.MusicID = roomInfo.chooseSongId;
            danceData.DancePlayerDataList.Clear();
            Item_t_scene sceneConfig = Config_t_scene.Singleton.GetConfig((uint)roomInfo.chooseSceneId);
            danceData.StageName = sceneConfig.f_Resources;
            danceData.CameraEffects = sceneConfig.f_CameraEffects;
            // The chosen level is cast to a byte.
            danceData.difficulty = (byte)roomInfo.chooseGameLevel;
            danceData.BossId = roomInfo.bossId;
            danceData.gameType = Dance.eDanceGameType.DanceParty;

            danceData.DancePlayerDataList.Clear();
            List<RoomPlayerData> dancers = roomInfo.GetListDancer();
            for (int i = 0, max = dancers.Count; i < max; i++)
            {
                // Each dancer is cloned, so the dance gets its own copies instead of the room's
                // objects.
                RoomPlayerData rd = dancers[i].Clone() as RoomPlayerData;
                danceData.DancePlayerDataList.Add(rd);
            }
            AudioManager.Stop(eAudioChannel.BGM);

            CSingleton<ClientRoom>.Singleton.currDanceGameType = Dance.eDanceGameType.DanceParty;

            AppInterface.DanceModule.StartDance(roomInfo.chooseGameMode, danceData);
        }

        /// <summary>
        /// Creates the match light only once and reuses it on later matches.
        /// </summary>
        void CreateLight()
        {
            if (null == lightObj)
            {
                lightObj = new GameObject("Directional light");
                lightObj.transform.localPosition = new Vector3(0.46f, 1, 0);
                lightObj.transform.localEulerAngles = new Vector3(0, 145, 0);
                // SetObjParent moves the light to DanceRoot's origin; the rotation set above
                // survives because assigning the parent keeps the world rotation.
                SetObjParent(lightObj, Vector3.zero, Vector3.one);
                Light light = lightObj.AddComponent<Light>();
                light.type = LightType.Directional;
                light.intensity = 0.8f;
                light.color = new Color(1, 233 / 255.0f, 1);
            }
        }

        void OnClickRefreshGoodListBtn(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, string.Empty);
        }

        /// <summary>
        /// Called when the exchange subpanel opens: dresses the UI character in its equipped
        /// clothes and shows the diamond cost of a refresh.
        /// </summary>
        void RefreshExchangeListInfo()
        {
            selfUICharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            needDiaCountLbl.text = CSingleton<ClientChallenge>.Singleton.RefreshCost.ToString();
        }

        void OnClickResetClothBtn(GameObject go)
        {
            selfUICharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
        }

        /// <summary>
        /// Highlights the chosen exchange good in every slot when the selection changes, then tries
        /// an equippable item on or off the UI character as TryOnCloth decides. Other results and
        /// non-equip items change nothing on the character.
        /// </summary>
        public void ClickItem(uint exchangeId, ClientItemData data)
        {
            //设置当前选中的兑换物品
            if (selectExchangeID != exchangeId)
            {
                selectExchangeID = exchangeId;
                for (int i = 0, max = exchangeGoodArray.Length; i < max; ++i)
                {
                    exchangeGoodArray[i].RefreshSelected(selectExchangeID);
                }
            }

            if (data.IsEquip())
            {
                TryClothType result = m_FittingClothes.TryOnCloth(data);
                if (result == TryClothType.TryOn)
                {
                    selfUICharacter.PutOnOneCostumes(data);
                }
                else if (result == TryClothType.TryOff)
                {
                    selfUICharacter.PutOffOneCostumes(data);
                }
            }
        }

        void StartPlayRandomAni()
        {
        }

        /// <summary>
        /// Reveals one random result per call: 1 shows the game mode, 2 the music name and 3 the
        /// difficulty stars. Only step 3 starts startRunnner, which leads to StartGame.
        /// </summary>
        void SetRandomLbl(int typeindex)
        {
            ClientRoomInfo info = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            if (1 == typeindex)
            {
                if (info != null)
                {
                    randomModeLbl.text = Localization.Get(info.chooseGameMode.ToString());
                }
                randomModeLbl.cachedGameObject.SetActive(true);
            }
            else if (2 == typeindex)
            {
                if (info != null)
                {
                    Item_t_music musicConfig = Config_t_music.Singleton.GetConfigById(info.chooseSongId);
                    if (musicConfig != null)
                    {
                        randomMusicLbl.text = musicConfig.f_Name_old;
                    }
                }
                randomMusicLbl.cachedGameObject.SetActive(true);
            }
            else if (3 == typeindex)
            {
                if (info != null)
                {
                    // All three stars start unlit; Easy lights one, Normal two, Hard three, and
                    // any other level leaves all three unlit.
                    diffSpr_1.spriteName = "star2";
                    diffSpr_2.spriteName = "star2";
                    diffSpr_3.spriteName = "star2";

                    switch (info.chooseGameLevel)
                    {
                        case SongLevel.Easy:
                            diffSpr_1.spriteName = "star1";
                            break;
                        case SongLevel.Normal:
                            diffSpr_1.spriteName = "star1";
                            diffSpr_2.spriteName = "star1";
                            break;
                        case SongLevel.Hard:
                            diffSpr_1.spriteName = "star1";
                            diffSpr_2.spriteName = "star1";
                            diffSpr_3.spriteName = "star1";
                            break;
                    }
                }
                diffLvNode.SetActive(true);
                startRunnner.Run();
            }
        }

        /// <summary>
        /// Reports two red points: one on the second entry, shown while ClientIdol's compete red
        /// point is on, and one on the daily box button, shown while a reward is waiting.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            // 观摩赛红点
            yield return new LittleRedPoint(global::eFuncOpenKey.Arena, mainItemArray[1].RedPointParent, new Vector3(162, 162),
                CSingleton<ClientIdol>.Singleton.IsShowCompeteRedPoint);
            // 每日宝箱红点
            yield return new LittleRedPoint(global::eFuncOpenKey.Arena, openDailyBoxBtn.GetComponent<UIWidget>(), new Vector3(30, 30),
                CSingleton<ClientChallenge>.Singleton.HasRewardToReceive);
        }
    }
}
