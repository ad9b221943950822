/*
 * Runs the main window of the spirit city room. It wires buttons to sub-windows and keeps a
 * scrolling list of the room's players, plus a second list of world guide entries filtered by the
 * current stage. It also counts down to the next spirit refresh, floats area labels over the
 * room's jump points and queues incoming ride invitations. The lifecycle order matters:
 * InitWndOnAwake binds click handlers once, RegisterMessage and RemoveMessage add and drop the
 * same Messenger listeners as a pair, OnShowWnd builds the cell pools, starts the repeating
 * countdown and caches the jump point map, and OnHideWnd undoes the task event, the countdown and
 * the red point drive. Every way out of the room sends a quit request first, and QuitRoomSuc then
 * either runs a stored battle callback or tears the room down.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using UnityGMClient.Network.Utility;
using ClientData;
using Room;
using System;
using Configuration;
using static Common.AppInterface;
using UnityGMClient;
using System.Text;
using Modules.Update;
using Device;
using Common;

namespace Modules.UI
{    
    /// <summary>
    /// Implements ILittleRedPointable, so the red point badges for its buttons come from the
    /// GetLittleRedPoint iterator further down.
    /// </summary>
    public sealed class UI_SpiritWnd : UIWndBase, ILittleRedPointable
    {
        [SerializeField]
        private GameObject btnClose; //关闭按钮
        [SerializeField]
        private GameObject btnFeed; //饲养
        [SerializeField]
        private GameObject btnIncubate; //孵蛋
        [SerializeField]
        private GameObject btnArrayDeployment; //阵法布置
        [SerializeField]
        private GameObject m_Btn_Exchange; //精灵星光兑换
        [SerializeField]
        private GameObject m_Btn_Trainer;  //宠物训练师
        [SerializeField]
        private GameObject btnQuickEnterCtrl;
        [SerializeField]
        private GameObject btnRightCtrl; //展开精灵功能列表
        /// <summary>
        /// The tweenFactor of this alpha tween also serves as the state of the right-hand function
        /// list. OnClickRightCtrl plays forward only from 0 and backward only from 1, and the red
        /// point predicates read the same value.
        /// </summary>
        [SerializeField]
        private TweenAlpha ta_RightCtrl;
        [SerializeField]
        private TweenPosition tp_RightCtrl;

        [SerializeField]
        private UIWrapContentHelper m_CellContent;
        [SerializeField]
        private GameObject cellPlayerPrefab; //玩家列表
        /// <summary>
        /// OnShowWnd snaps this panel to its from position. OnClickBtnOpenPlayerPanel then moves it
        /// by tweening forward or in reverse.
        /// </summary>
        [SerializeField]
        private TweenPosition tp_PlayerPanel;
        [SerializeField]
        private UISprite btnOpenPlayerPanelSpr;
        /// <summary>
        /// Shares its click handler with the arrow sprite, so clicking either one flips
        /// isOpenPanel. OnShowWnd hides it each time the window is shown.
        /// </summary>
        [SerializeField]
        private GameObject playerPanelCollider; //点击其他地方关闭玩家列表时的碰撞体
        [SerializeField]
        private GameObject btnChangeRoom; //切换房间按钮
        [SerializeField]
        private UILabel lblRoomID;


        [SerializeField]
        private UILabel lblNextRfTime;
        [SerializeField]
        private UILabel lblNextRfContent;

        [SerializeField]
        private GameObject BtnHelp;

        [SerializeField]
        private GameObject BtnShowTips;

        [SerializeField]
        private GameObject m_ObjEffect; //进入场景的效果

        [SerializeField]
        private UIWrapContentHelper m_ShopCellContent;
        [SerializeField]
        private GameObject cellShopPrefab;//Npc商店列表

        [SerializeField]
        private GameObject m_Obj_Panel;
        [SerializeField]
        private GameObject m_Obj_Currency;

        [SerializeField]
        private UIToggle m_CheckPlayer;
        [SerializeField]
        private UIToggle m_CheckMap;
        [SerializeField] 
        private UISprite m_SpritePlayer;
        [SerializeField]
        private GameObject m_PlayerRoot;
        [SerializeField]
        private GameObject m_MapRoot;
        [SerializeField]
        private GameObject m_Btn_Map;
        [SerializeField]
        private GameObject m_Btn_SpiritTask;
        [SerializeField]
        private GameObject m_Root_JumpPoint;
        [SerializeField]
        private UILabel m_Label_JumpTopUIPre;

        [SerializeField]
        private GameObject m_BtnBattle;//进入精灵战斗区域
        [SerializeField]
        private GameObject redPoint_SpiritBag;

        /// <summary>
        /// Pooled player cells, in the order PrepareCell returned them, so a wrapIndex from the
        /// wrap helper indexes this list directly.
        /// </summary>
        private List<UI_Cell_RoomPlayerInfo> m_ListCell = new List<UI_Cell_RoomPlayerInfo>();
        private List<UI_Cell_NPCInfo> m_ListCellNpc = new List<UI_Cell_NPCInfo>();//npc商店list cell
        private List<RoomPlayerData> listPlayer = new List<RoomPlayerData>();
        /// <summary>
        /// Player count taken at the last RefreshPlayerPanel. OnInitializeItem uses it as the upper
        /// bound for data indexes.
        /// </summary>
        private int playerCount;
        /// <summary>
        /// Rebuilt on every OnShowWnd from the world guide config, keeping only open entries whose
        /// scene matches the current stage.
        /// </summary>
        private List<Item_t_world_guide> npcConfigList = new List<Item_t_world_guide>();

        private SpiritCityRoom spiritCityRoom;

        /// <summary>
        /// Pending ride invitations. Only the head entry is shown in the message box at a time.
        /// </summary>
        private Queue<ActionAskTipStruct> askQueue = new Queue<ActionAskTipStruct>();
        /// <summary>
        /// Seconds each shown invitation gets before Update declines it on the player's behalf.
        /// currDue holds what is left for the head entry.
        /// </summary>
        private float timeDue = 10;

        /// <summary>
        /// One-shot callback set by GoToBattle and consumed by QuitRoomSuc in place of the normal
        /// room teardown.
        /// </summary>
        private System.Action goToBattleAct = null;

        private bool isOpenPanel = false;

        private float currDue;

        /// <summary>
        /// Jump point objects taken from the room, keyed by a byte area id. jumpTopUI holds the
        /// floating label created for each of those keys, built lazily and then reused.
        /// </summary>
        private Dictionary<byte,GameObject> jumpObjs;
        private Dictionary<byte, GameObject> jumpTopUI = new Dictionary<byte, GameObject>();
        
        /// <summary>
        /// Remaining time to the next spirit refresh, shown as hours, minutes and seconds through
        /// formatTime. The StringBuilder is cleared and reused on every tick.
        /// </summary>
        private TimeSpan nextRefreshTs;
        private TimeSpan oneSecondTs = new TimeSpan(0,0,1);
        private StringBuilder sbTime = new StringBuilder();
        private string formatTime = "{0}:{1}:{2}";

        #region 重载父接口        
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_spirit;
        }

        /// <summary>
        /// Runs once per window instance. Assigning onClick with = replaces any handler already on
        /// those objects, so repeating the call would not stack handlers.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(this.btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(this.btnFeed).onClick = OnClickBtnFeed;
            UIEventListener.Get(this.btnIncubate).onClick = OnClickBtnIncubate;
            UIEventListener.Get(this.btnArrayDeployment).onClick = OnClickBtnMagicArray;
            UIEventListener.Get(this.btnRightCtrl).onClick = OnClickRightCtrl;
            UIEventListener.Get(this.btnQuickEnterCtrl).onClick = OnClickQuickEnterCtrl;

            m_CellContent.onInitItem = OnInitializeItem;
            m_ShopCellContent.onInitItem = OnShopInitializeItem;
            UIEventListener.Get(this.btnOpenPlayerPanelSpr.cachedGameObject).onClick = OnClickBtnOpenPlayerPanel;
            UIEventListener.Get(this.playerPanelCollider).onClick = OnClickBtnOpenPlayerPanel;                        
            UIEventListener.Get(this.btnChangeRoom).onClick = OnClickChangeRoom;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            UIEventListener.Get(BtnShowTips).onClick = OnClickBtnShowTips;
            UIEventListener.Get(this.m_Btn_Map).onClick = OnClickMap;
            UIEventListener.Get(this.m_Btn_SpiritTask).onClick = OnClickSpiritTask;

            // The exchange window is opened with ui_spirit as its owner and UIFlag.none as the
            // second flag.
            UIEventListener.Get(this.m_Btn_Exchange).onClick = delegate(GameObject x)
            {
                UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_exchange, UIFlag.none, false);
            };
            UIEventListener.Get(this.m_Btn_Trainer).onClick = OnClickTrainer;

            // EventDelegate.Set replaces the toggle's change callbacks rather than adding to them.
            EventDelegate.Set(this.m_CheckPlayer.onChange, OnTogglePlayerList);
            EventDelegate.Set(this.m_CheckMap.onChange, OnToggleMapList);

            UIEventListener.Get(this.m_BtnBattle).onClick = delegate
            {
                UI_Spirit_Fight_AreaWnd.Create();
            }; 

            // Each anchor group gets a safe-area component for its side, so edge-docked content
            // clears screen insets. The top-right currency group also passes one child path.
            SafeArea.AddComponent(this.transform.Find("Panel_2/Anchor_CL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(this.transform.Find("Panel_2/Anchor_BR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_1/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" }, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_1/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
        }

        /// <summary>
        /// Every listener added here has a matching RemoveListener in RemoveMessage with the same
        /// key and delegate. A listener added to one method without the other would outlive the
        /// window.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<Item_t_animation_card, uint>.AddListener("Action_ReveciveDoAcion", ReveciveDoAcion);
            Messenger<RoomPlayerData>.AddListener(ClientRoom.str_NotifyEnterPlayer, OnRoomEnterPlayer);
            Messenger<uint>.AddListener(ClientRoom.str_NotifyQuitPlayerSuc, OnRoomQuitPlayer);
            Messenger.AddListener(ClientRoom.QuitRoomFun, QuitSpritCityRoom);
            Messenger<UnityGMClient.GameMsg_S2C_QuitRoomSuc>.AddListener(ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<UnityGMClient.EQuitRoomRes>.AddListener(ClientRoom.str_CallbackQuitRoomFail, QuitRoomFailed);
            Messenger<uint>.AddListener("RefreshOtherPlayerTopUI", OnRefreshPlayerInfo);
            Messenger<GameObject>.AddListener("OnSpeakToJapanNPC", OnSpeakToNPC);
            Messenger.AddListener("LocalPlayerGoToFishSuc", PlayerGoToFishSuc);
            Messenger.AddListener("LocalPlayerCancelFish", PlayerCancelFish);
            Messenger<bool>.AddListener("IsShowFishUI", RefresnFishStatus);
            Messenger<bool, bool>.AddListener("Str_SetSpriteMainUIShow", SetMainUIShow);
            Messenger.AddListener("Str_CheckSpiritBagRedPointState", CheckSpiritBagRedPointState);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<Item_t_animation_card, uint>.RemoveListener("Action_ReveciveDoAcion", ReveciveDoAcion);
            Messenger<RoomPlayerData>.RemoveListener(ClientRoom.str_NotifyEnterPlayer, OnRoomEnterPlayer);
            Messenger<uint>.RemoveListener(ClientRoom.str_NotifyQuitPlayerSuc, OnRoomQuitPlayer);
            Messenger.RemoveListener(ClientRoom.QuitRoomFun, QuitSpritCityRoom);
            Messenger<UnityGMClient.GameMsg_S2C_QuitRoomSuc>.RemoveListener(ClientRoom.str_NotifyQuitRoomSucHandle, QuitRoomSuc);
            Messenger<UnityGMClient.EQuitRoomRes>.RemoveListener(ClientRoom.str_CallbackQuitRoomFail, QuitRoomFailed);
            Messenger<uint>.RemoveListener("RefreshOtherPlayerTopUI", OnRefreshPlayerInfo);
            Messenger<GameObject>.RemoveListener("OnSpeakToJapanNPC", OnSpeakToNPC);  
            Messenger.RemoveListener("LocalPlayerGoToFishSuc", PlayerGoToFishSuc);
            Messenger.RemoveListener("LocalPlayerCancelFish", PlayerCancelFish);
            Messenger<bool>.RemoveListener("IsShowFishUI", RefresnFishStatus);
            Messenger<bool, bool>.RemoveListener("Str_SetSpriteMainUIShow", SetMainUIShow);
            Messenger.RemoveListener("Str_CheckSpiritBagRedPointState", CheckSpiritBagRedPointState);
        }        

        private void OnSpeakToNPC(GameObject npc)
        {
        }

        /// <summary>
        /// Propagates visibility to the chat, top button, joystick and room common windows, and to
        /// the billboard root. This happens only once ReadyShow is true, and each window lookup may
        /// return null and is skipped then.
        /// </summary>
        public override void SetActiveByRoot(bool state)
        {
            base.SetActiveByRoot(state);
            if (ReadyShow)
            {
                UIWndBase wnd;
                wnd = UIManager.GetUIWnd(UIFlag.ui_world_chat_ctrl);
                if (wnd != null)
                {
                    wnd.SetActiveByRoot(state);
                }

                wnd = UIManager.GetUIWnd(UIFlag.ui_world_up_button);
                if (wnd != null)
                {
                    wnd.SetActiveByRoot(state);
                }

                wnd = UIManager.GetUIWnd(UIFlag.ui_joy_stick);
                if (wnd != null)
                {
                    wnd.SetActiveByRoot(state);
                }


                wnd = UIManager.GetUIWnd(UIFlag.ui_room_common);
                if (wnd != null)
                {
                    wnd.SetActiveByRoot(state);
                }


                GUIModule.BillboardUI.SetParentRootActive(state);
            }

        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Subscribed on every show and unsubscribed in OnHideWnd, which keeps the pair
            // balanced across show and hide cycles.
            CSingleton<ClientTask>.Singleton.TaskChangeEvent += OnSpiritTaskChange;

            CheckSpiritBagRedPointState();
            
            CSingleton<ClientActivity>.Singleton.GetActivitySpriteHatchPool();//Mono层 聚灵剂的次数
            this.lblRoomID.text = string.Format(Localization.Get("精灵城{0}"), CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomNum.ToString());
            this.playerPanelCollider.SetActive(false);

            // Puts both right-list tweens back at their from values with factor 0. The first
            // OnClickRightCtrl then takes the PlayForward branch, and the red points read the
            // collapsed state.
            this.ta_RightCtrl.enabled = false;
            this.ta_RightCtrl.value = ta_RightCtrl.from;
            ta_RightCtrl.tweenFactor = 0;
            this.tp_RightCtrl.enabled = false;
            this.tp_RightCtrl.value = tp_RightCtrl.from;
            tp_RightCtrl.tweenFactor = 0;

            this.tp_PlayerPanel.cachedTransform.localPosition = this.tp_PlayerPanel.from;
            this.tp_PlayerPanel.enabled = false;

            // The top button bar is created with isWorld false and absolute 0, owned by ui_world.
            UI_WorldUpButtonWnd.CreateUI(new WorldUpButtomCreateParam() { isWorld = false,absolute = 0 }, UIFlag.ui_world);
            ChatCtrlExtend chatCtrlParam = new ChatCtrlExtend();
            chatCtrlParam.isOpenVoice = true;
            chatCtrlParam.isOpenOptimize = true;
            chatCtrlParam.isOpenHideBtn = true;

            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_world_chat_ctrl, UIFlag.ui_world,false,chatCtrlParam);

            // Cells are prepared only the first time, so m_ListCell is not refilled on later
            // shows.
            if (!m_CellContent.WasInitPrefab)
            {
                List<GameObject> cells = m_CellContent.PrepareCell(cellPlayerPrefab);
                for (int i = 0, count = cells.Count; i < count; i++)
                {
                    UI_Cell_RoomPlayerInfo cell = cells[i].GetComponent<UI_Cell_RoomPlayerInfo>();
                    this.m_ListCell.Add(cell);
                }                            
            }

            this.tp_PlayerPanel.cachedTransform.localPosition = this.tp_PlayerPanel.from;
            this.tp_PlayerPanel.enabled = false;
            // Passes true so the list both takes the current player count and resets its scroll to
            // the start.
            this.RefreshPlayerPanel(true);

            //npc商店初始化
            if (!m_ShopCellContent.WasInitPrefab)
            {
                List<GameObject> celllist = m_ShopCellContent.PrepareCell(cellShopPrefab);
                for (int i = 0; i < celllist.Count; i++)
                {
                    UI_Cell_NPCInfo cell = celllist[i].GetComponent<UI_Cell_NPCInfo>();
                    m_ListCellNpc.Add(cell);
                }
            }

            // Keeps config rows whose f_SceneID equals the room's stage id and whose f_open is 1.
            // For example, rows for other scenes or with f_open 0 are dropped, and SetItemRange
            // gets the count of the rest.
            uint sceneID = RoomModule.GetRoom().RoomParam.m_StageID;
            npcConfigList.Clear();
            for (int i = 0; i < Config_t_world_guide.Singleton.Array.Length; i++)
            {
                if (Config_t_world_guide.Singleton.Array[i].f_SceneID == sceneID && Config_t_world_guide.Singleton.Array[i].f_open == 1)
                {
                    npcConfigList.Add(Config_t_world_guide.Singleton.Array[i]);
                }
            }
            m_ShopCellContent.SetItemRange(npcConfigList.Count);
            m_ShopCellContent.ResetPanelAndClildPos();

            // Must run before the repeating call, because its first tick at time 0 subtracts one
            // second at once. If CheckRefreshTimePoint yields 00:05:00, Init stores 00:05:01 and
            // the first tick shows 00:05:00.
            InitNextRefreshTips();
            // Starts the per-second countdown at once; OnHideWnd cancels it.
            InvokeRepeating("RefreshRefreshTipsLabel", 0, 1);

            // ShowJumpPointTopUI reads spiritCityRoom and jumpObjs every frame and does nothing
            // while either is null.
            spiritCityRoom = RoomModule.GetRoom() as SpiritCityRoom;
            jumpObjs = spiritCityRoom.JumpingPointObj;

            // Narrows the room camera's field of view to 28 on mid-level devices and 26 on
            // high-end ones. Other levels keep whatever the camera already has.
            if (SystemLevel.Level() == Device.SystemLevel.SysLevel.Midding)
            {
                RoomModule.RoomCamera.fieldOfView = 28;
            }
            else if (SystemLevel.Level() == SystemLevel.SysLevel.Highend)
            {
                RoomModule.RoomCamera.fieldOfView = 26;
            }
        }

        /// <summary>
        /// Re-reads the room's player list and count, then sets the wrap range. With true, the
        /// scroll resets to the top; with false, the cells are only repositioned. Show uses true,
        /// while join and leave events use false.
        /// </summary>
        private void RefreshPlayerPanel(bool isResetPanel)
        {
            listPlayer = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer;
            playerCount = listPlayer.Count;
            this.m_CellContent.SetItemRange(this.playerCount);
            if (isResetPanel)
            {
                this.m_CellContent.ResetPanelAndClildPos();
            }
            else
            {
                this.m_CellContent.ResetChildPositions();
            }
        }

        /// <summary>
        /// Hides every pooled player cell and stops the countdown. It also removes the red point
        /// drive registered under the task button's hash key, which is the same key
        /// GetLittleRedPoint and OnSpiritTaskChange use.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            for (int i = 0; i < m_ListCell.Count; i++)
            {
                m_ListCell[i].Hide();
            }

            CSingleton<ClientTask>.Singleton.TaskChangeEvent -= OnSpiritTaskChange;
            CancelInvoke("RefreshRefreshTipsLabel");
            LittleRedPointManager.Singleton.RemoveEventDrive(this.m_Btn_SpiritTask.GetHashCode().ToString());
        }

        /// <summary>
        /// Acts only when the tween rests at an end. A click while the factor is between 0 and 1
        /// matches neither branch and is ignored.
        /// </summary>
        private void OnClickRightCtrl(GameObject go)
        {
            if (ta_RightCtrl.tweenFactor == 0)
            {
                ta_RightCtrl.tweenFactor = 0;
                ta_RightCtrl.PlayForward();
                tp_RightCtrl.tweenFactor = 0;
                tp_RightCtrl.PlayForward();
            }
            else if (ta_RightCtrl.tweenFactor == 1)
            {
                ta_RightCtrl.tweenFactor = 1;
                ta_RightCtrl.PlayReverse();
                tp_RightCtrl.tweenFactor = 1;
                tp_RightCtrl.PlayReverse();
            }
        }
        #endregion

        /// <summary>
        /// Stores the callback before sending the quit request. If the quit succeeds, QuitRoomSuc
        /// runs the callback instead of QuitRoom.
        /// </summary>
        public void GoToBattle(System.Action goToBattleAct = null)
        {
            this.goToBattleAct = goToBattleAct;
            QuitSpritCityRoom();
        }

        #region 退出房间
        //请求退出房间
        private void QuitSpritCityRoom()
        {
            CSingleton<ClientRoom>.Singleton.SendMsgQuitRoom();
        }
        //退出成功
        private void QuitRoomSuc(UnityGMClient.GameMsg_S2C_QuitRoomSuc msg)
        {
            // The field is cleared before the call, so a later quit success without a new
            // GoToBattle falls back to the normal QuitRoom path.
            if (this.goToBattleAct != null)
            {
                System.Action act = this.goToBattleAct;
                this.goToBattleAct = null;
                act();
                return;
            }

            QuitRoom(msg);
        }

        //退出房间
        private void QuitRoom(UnityGMClient.GameMsg_S2C_QuitRoomSuc msg)
        {
            // Any quit type other than normal shows a message box whose localization key is the
            // enum value's name.
            if (msg.m_nQuitType != UnityGMClient.EQuitRoomType.m_c_quit_room_type_normal)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nQuitType.ToString()));
            }

            // Leaves the room module first, then loads the world UI.
            RoomModule.QuitRoom();
            CSingleton<GameLogic>.Singleton.LoadWorldUI(true);
        }

        /// <summary>
        /// Closes the wait indicator first, then shows the failure reason, localized by the enum
        /// name.
        /// </summary>
        private void QuitRoomFailed(UnityGMClient.EQuitRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
        }
        #endregion

        #region Button点击事件
        /// <summary>
        /// Closing the window is a room quit, and it takes the same request and response path as
        /// GoToBattle without a callback.
        /// </summary>
        private void OnClickBtnClose(GameObject go)
        {
            QuitSpritCityRoom();
        }

        private void OnClickBtnFeed(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_cultivate, UIFlag.ui_spirit);
        }

        private void OnClickBtnIncubate(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_hatch_eggs, UIFlag.ui_spirit);
        }

        private void OnClickBtnMagicArray(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_magic_array, UIFlag.ui_spirit);
        }

        private void OnClickQuickEnterCtrl(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_quick_enter, new Vector3(120, 0, 0));
        }

        /// <summary>
        /// Each click flips isOpenPanel. Opening swaps the arrow sprite and plays the panel and
        /// arrow position tweens forward, and closing plays them in reverse.
        /// </summary>
        private void OnClickBtnOpenPlayerPanel(GameObject go)
        {
            isOpenPanel = !isOpenPanel;

            if (isOpenPanel)
            {
                btnOpenPlayerPanelSpr.spriteName = "s_jiantou1";
                this.tp_PlayerPanel.PlayForward();
                this.btnOpenPlayerPanelSpr.GetComponent<TweenPosition>().PlayForward();
            }
            else
            {
                btnOpenPlayerPanelSpr.spriteName = "s_jiantou2";
                this.tp_PlayerPanel.PlayReverse();
                this.btnOpenPlayerPanelSpr.GetComponent<TweenPosition>().PlayReverse();
            }
        }
        private void OnClickChangeRoom(GameObject go)
        {
            UI_ChangeRoomWnd.Create();
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.ElvesCity);
        }

        private void OnClickMap(GameObject go)
        {
            UI_SpiritCityMapWnd.Create();
        }

        private void OnClickSpiritTask(GameObject go)
        {
            UI_Spirit_Task.Create();
        }

        private void OnClickTrainer(GameObject go)
        {
            UI_Spirit_Trainer.Create();
        }

        /// <summary>
        /// Opens the same help page as OnHelpClick.
        /// </summary>
        private void OnClickBtnShowTips(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.ElvesCity);
        }

        #endregion

        #region 坐骑邀请乘坐
        /// <summary>
        /// Appends the invitation, then resets currDue to the full timeDue and shows the queue's
        /// head. A new invite therefore restarts the head's timer: a head with 3 seconds left gets
        /// 10 again, and the box still shows the head, not the new entry.
        /// </summary>
        private void ReveciveDoAcion(Item_t_animation_card config, UInt32 inviteRoleId)
        {
            ActionAskTipStruct item = new ActionAskTipStruct();
            item.config = config;
            item.inviteRoleId = inviteRoleId;
            askQueue.Enqueue(item);
            currDue = timeDue;
            ShowAskPanel(askQueue.Peek());
        }

        /// <summary>
        /// Runs every frame. It places the jump labels first, and the invitation timer only counts
        /// while the queue has entries.
        /// </summary>
        void Update()
        {
            ShowJumpPointTopUI();

            if (askQueue.Count <= 0)
                return;

            currDue -= Time.deltaTime;
            if (currDue <= 0)
            {
                CancelHandle();
            }
        }

        /// <summary>
        /// 显示精灵城跳点状态的文字
        /// </summary>
        private void ShowJumpPointTopUI()
        {
            // Creates a label for any new jump point key, then projects a point 2.5 units above
            // the object through the main camera. That screen point is mapped into the NGUI
            // camera's world space, and the cast to Vector2 drops z. A frame with no current UI
            // camera leaves the labels where they were.
            if (spiritCityRoom != null && jumpObjs != null)
            {
                foreach (KeyValuePair<byte, GameObject> item in jumpObjs)
                {
                    if (!jumpTopUI.ContainsKey(item.Key))
                        CreateJumpPointTopUI(item.Key);

                    Vector3 screenPos = Camera.main.WorldToScreenPoint(item.Value.transform.position + Vector3.up * 2.5f);
                    if (UICamera.currentCamera != null)
                    {
                        jumpTopUI[item.Key].transform.position = (Vector2)UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                    }
                }
            }
        }

        /// <summary>
        /// Clones the label template under the jump point root and sets its text to the area name
        /// for the byte id, cast to the area enum.
        /// </summary>
        private void CreateJumpPointTopUI(byte id)
        {
            GameObject go = GameObject.Instantiate(m_Label_JumpTopUIPre.gameObject, m_Root_JumpPoint.transform);
            go.transform.GetComponent<UILabel>().text = CSingleton<ClientSpirit>.Singleton.GetSpiritAreaNameByArea((ClientSpirit.eSpiritCityJumpArea)id);
            go.SetActive(true);
            jumpTopUI[id] = go;
        }

        /// <summary>
        /// Serves both the Update timeout and the message box's cancel button. It declines the head
        /// invitation with a response of false and restarts the timer. It then hides the box if the
        /// queue is empty, otherwise it shows the next head.
        /// </summary>
        private void CancelHandle()
        {
            currDue = timeDue;
            ActionAskTipStruct oneAsk = askQueue.Dequeue();
            CSingleton<ClientRoom>.Singleton.RespAniCardInvite(oneAsk.config.f_id, oneAsk.inviteRoleId, false);
            if (askQueue.Count <= 0)
            {
                UIMessageMgr.HideMessageBoxImmediate();
                return;
            }

            ShowAskPanel(askQueue.Peek());
        }

        /// <summary>
        /// If the inviter is not found in the current room, nothing is shown. The entry stays
        /// queued and Update still declines it when currDue runs out.
        /// </summary>
        private void ShowAskPanel(ActionAskTipStruct data)
        {
            if (data == null)
                return;

            RoomPlayerData playerData = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(data.inviteRoleId);
            if (playerData != null)
            {
                // The player's name is wrapped in one of two localized color markups chosen by the
                // sex field. The message key depends on whether the card's type is Drive.
                string roleNameStr = string.Format(Localization.Get(playerData.sextype == (byte)GMDP.Protocol.Sex.male ? "[0071e4]{0}[-]" : "[ff28c5]{0}[-]"), playerData.roleName);
                Item_t_item item = Config_t_item.Singleton.GetConfig(data.config.f_item);
                string message = null;
                if (data.config.f_type != (byte)RideMountType.Drive)
                {
                    message = string.Format(Localization.Get("IsAchieveInviteActionByVehicle"), roleNameStr, item.f_Name); //玩家的邀请信息
                }
                else
                {          
                    message = string.Format(Localization.Get("IsAchieveInviteAction"), roleNameStr, item.f_Name); //玩家的邀请信息
                }
                // Accepting sends true for this invitation and clears the whole queue, so the
                // remaining entries get no decline and Update stops counting.
                UIMessageMgr.ShowMessageBoxOKCancel(message, delegate()
                {
                    //同意操作确认
                    CSingleton<ClientRoom>.Singleton.RespAniCardInvite(data.config.f_id, data.inviteRoleId, true);
                    askQueue.Clear();

                }, CancelHandle);
            }
        }

        #endregion

        /// <summary>
        /// minIndex is the data index for the cell at wrapIndex. Indexes at or past playerCount
        /// hide that cell instead of showing stale data.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (minIndex >= playerCount)
            {
                m_ListCell[wrapIndex].Hide();
                return;
            }

            UI_Cell_RoomPlayerInfo cell = m_ListCell[wrapIndex];
            cell.Show(this.listPlayer[minIndex]);
        }

        /// <summary>
        /// Same mapping for the guide list: cells past the end of npcConfigList are switched off,
        /// and the others are reset with their config row.
        /// </summary>
        private void OnShopInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
             UI_Cell_NPCInfo cell = m_ListCellNpc[wrapIndex];
             if (minIndex >= this.npcConfigList.Count)
             {
                 cell.Show = false;
                 return;
             }
             cell.Show = true;
             cell.Reset(this.npcConfigList[minIndex], false);
        }

        #region 玩家列表数据
        /// <summary>
        /// A join refreshes the list without scrolling back to the top.
        /// </summary>
        private void OnRoomEnterPlayer(RoomPlayerData player)
        {
            RefreshPlayerPanel(false);
        }

        /// <summary>
        /// Passes the role id to every pooled cell, and each cell's RefreshPlayerInfo receives it.
        /// </summary>
        private void OnRefreshPlayerInfo(uint roleID)
        {
            for (int i = 0; i < m_ListCell.Count; i++)
            {
                m_ListCell[i].RefreshPlayerInfo(roleID);
            }
        }

        /// <summary>
        /// Besides refreshing the list, it tells an open quick action window that this role left.
        /// </summary>
        private void OnRoomQuitPlayer(uint roleID)
        {
            this.RefreshPlayerPanel(false);

            var wnd = UIManager.GetUIWnd(UIFlag.ui_quick_action) as UI_QucikActionWnd;
            if (null != wnd)
            {
                wnd.QuitPlayerIsHideQuickWndByPos(roleID);
            }
        }
        #endregion

        #region 小地图
        /// <summary>
        /// Both toggles fire on change. Each handler acts only when its own toggle becomes on, so
        /// the one turning off does nothing.
        /// </summary>
        private void OnTogglePlayerList()
        {
            if (m_CheckPlayer.value)
            {
                m_PlayerRoot.SetActive(true);
                m_MapRoot.SetActive(false);
            }
        }
        private void OnToggleMapList()
        {
            if (m_CheckMap.value)
            {
                m_PlayerRoot.SetActive(false);
                m_MapRoot.SetActive(true);
            }
        }
        #endregion

        /// <summary>
        /// An iterator, so each badge is built only as the consumer enumerates. OnSpiritTaskChange
        /// at the end runs only after the fifth item has been requested. The array deployment badge
        /// needs the right list at factor 0, the right control badge needs factor 1, and the task
        /// badge is driven by a hash-string key.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.Spirit, this.btnArrayDeployment.GetComponent<UIWidget>(), new Vector3(18, 18), () =>
                        this.ta_RightCtrl.tweenFactor == 0 && CSingleton<ClientSpirit>.Singleton.AnyArrayDeploymentCanStart()
                );

            //孵蛋红点
            yield return new LittleRedPoint(eFuncOpenKey.Spirit, this.btnIncubate.GetComponent<UIWidget>(), new Vector3(18, 18), () =>
                CSingleton<ClientData.ClientActivity>.Singleton.CheckIsHatchRewardCanReceive()
                );

            yield return new LittleRedPoint(eFuncOpenKey.Spirit, this.btnRightCtrl.GetComponent<UIWidget>(), new Vector3(32, 32), () =>
                       this.ta_RightCtrl.tweenFactor == 1 &&  CSingleton<ClientSpirit>.Singleton.ShowRedPoint_Spirit()
                );

            //左下快捷按钮
            yield return new LittleRedPoint(eFuncOpenKey.Spirit, this.btnQuickEnterCtrl.GetComponent<UIWidget>(), new Vector3(32, 32), LittleRedPointHelper.ShowRedPoint_QuickEnterButton_ExpectSpirit);

            yield return new LittleRedPoint(eFuncOpenKey.Spirit, this.m_Btn_SpiritTask.GetComponent<UIWidget>(), new Vector3(20, 25), this.m_Btn_SpiritTask.GetHashCode().ToString());
            
            OnSpiritTaskChange(true);
        }

        /// <summary>
        /// Ignores the incoming flag and recomputes task completion. It then shows or hides the
        /// badge keyed by the task button's hash string.
        /// </summary>
        private void OnSpiritTaskChange(bool add)
        {
            add = LittleRedPointHelper.SpiritCityTaskHaskComplete();
            LittleRedPointManager.Singleton.Show(this.m_Btn_SpiritTask.GetHashCode().ToString(), add);
        }

        /// <summary>
        /// CheckRefreshTimePoint fills nextRefreshTs through ref and returns whether the gala
        /// period is active, which picks the caption. The extra second offsets the immediate first
        /// subtraction in RefreshRefreshTipsLabel.
        /// </summary>
        public void InitNextRefreshTips()
        {
            bool isSpiritGala = CSingleton<ClientSpirit>.Singleton.CheckRefreshTimePoint(ref nextRefreshTs);
            nextRefreshTs = nextRefreshTs.Add(oneSecondTs);
            if (isSpiritGala)
            {
                lblNextRfContent.text = Localization.Get("现在是精灵狂欢时间");
            }
            else
            {
                lblNextRfContent.text = Localization.Get("后将迎来一大波精灵");
            }
        }

        /// <summary>
        /// Called once per second by InvokeRepeating. Only the Hours component is printed, so a
        /// span of a day or more loses its days. Once a tick reaches zero or below, for example
        /// 00:00:01 going to 00:00:00, the label shows that value and Init fetches the next refresh
        /// point.
        /// </summary>
        private void RefreshRefreshTipsLabel()
        {
            nextRefreshTs = nextRefreshTs.Subtract(oneSecondTs);
            sbTime.Remove(0, sbTime.Length);
            lblNextRfTime.text = this.sbTime.AppendFormat(formatTime, nextRefreshTs.Hours.ToString("D2"), nextRefreshTs.Minutes.ToString("D2"), nextRefreshTs.Seconds.ToString("D2")).ToString();
            if (nextRefreshTs.Ticks <= 0)
            {
                InitNextRefreshTips();
            }
        }

        #region 钓鱼
        /// <summary>
        /// The broadcast reaches this window's own RefresnFishStatus and hides it. The fishing
        /// window is then created with this window's UIID.
        /// </summary>
        public void PlayerGoToFishSuc()
        {
            Messenger<bool>.Broadcast("IsShowFishUI", true);
            UI_FishingCommonWnd.Create(UIID);
        }

        public void PlayerCancelFish()
        {
            Messenger<bool>.Broadcast("IsShowFishUI", false);
            // Broadcasts that the fishing UI is gone, so this window reappears, and clears the
            // fishing data.
            CSingleton<ClientData.ClientFish>.Singleton.ClearFishingData();
        }

        /// <summary>
        /// Deactivates the whole window while the fishing UI is shown, and reactivates it when that
        /// UI is dismissed.
        /// </summary>
        void RefresnFishStatus(bool isShowFishUI)
        {
            NGUITools.SetActive(this.gameObject, !isShowFishUI);
        }
        #endregion

        /// <summary>
        /// Lets other code show or hide the main panel and the currency bar separately.
        /// </summary>
        void SetMainUIShow(bool panel, bool curr)
        {
            m_Obj_Panel.SetActive(panel);
            m_Obj_Currency.SetActive(curr);
        }

        void ShowSpiritCatchHead()
        {
        }

        /// <summary>
        /// The bag badge is lit if either of the two spirit checks is true. It is evaluated on show
        /// and whenever the matching message arrives.
        /// </summary>
        void CheckSpiritBagRedPointState()
        {
            bool active = CSingleton<ClientSpirit>.Singleton.IsBtnShowSpiritClipRedPoint() || CSingleton<ClientSpirit>.Singleton.IsBtnShowSpiritRedPoint();
            this.redPoint_SpiritBag.SetActive(active);
        }
    }
}
