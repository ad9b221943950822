using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using Common;
using Common.Messenger;
using Config;
using Dance;
using UnityGMClient;

#region debug macro

#if UNITY_EDITOR
    using UnityEditor;
#endif

#endregion

namespace Modules.UI
{
    public class UI_SelectRoomWnd : UIWndBase, IRoomFun
    {
        [SerializeField] private UITexture m_BG;
        [SerializeField] private UITextureEx m_TexLeft;
        #region Hide item
        [SerializeField] private GameObject m_CloseBtn;
        [SerializeField] private GameObject m_CreateRoomBtn;
        [SerializeField] private GameObject m_DanceBallCreateRoomBtn;
        [SerializeField] private GameObject m_FindBtn;
        [SerializeField] private GameObject m_QuickJoin;
        [SerializeField] private GameObject m_PreviewBtn;
        [SerializeField] private GameObject m_MyInviteBtn;
        [SerializeField] private GameObject m_RedPoint;
        [SerializeField] private GameObject m_MyRoomBtn;
        [SerializeField] private GameObject m_DragScrollViewBg;

        [SerializeField] private UIToggle m_AllModeBtn;
        [SerializeField] private UILabel m_AllModeContent;
        [SerializeField] private UIToggle m_AllStarBtn;
        [SerializeField] private UILabel m_AllStarContent;
        [SerializeField] private GameObject[] m_SimpAllModeArray;
        [SerializeField] private GameObject[] m_StarAllModeArray;
        [SerializeField] private GameObject m_AllMode;
        [SerializeField] private GameObject m_StarAllMode;

        [SerializeField] private UIScrollView m_SimpScrollView;
        [SerializeField] private UIScrollView m_YachtScrollView;
        [SerializeField] private UI_SelectRoomItem[] m_SimpRoomItemArray;
        [SerializeField] private UI_YachtRoomItemManager[] m_YachtRoomItemArray;
        [SerializeField] private GameObject chooseNullRoom;
        [SerializeField] private UICheckBox emptyRooms;
        [SerializeField] private UIGrid tagGrid;

        [SerializeField] private UI_EnterRoomPwd m_UIRoomPwd;
        [SerializeField] private UI_Select_Search searchRoomCtrl;
        [SerializeField] private GameObject m_SimpScrollObj;
        [SerializeField] private GameObject m_YachtScrollObj;

        #endregion
        #region DanceBall

        [SerializeField] private GameObject danceBallRightObj;
        [SerializeField] private GameObject danceBallGiftBtn;
        [SerializeField] private GameObject danceBallRankBtn;
        [SerializeField] private GameObject danceBallCenterObj;
        [SerializeField] private UILabel danceBallTitle;
        [SerializeField] private UITextureEx danceBallState;
        [SerializeField] private GameObject danceBallCurTimeObj;
        [SerializeField] private UILabel danceBallCurTime;
        [SerializeField] private UILabel danceBallNexTime;
        [SerializeField] private GameObject danceBallModelRoot;
        [SerializeField] private GameObject danceBallModel;

        #endregion DanceBall
        
        [SerializeField] private UIGrid m_SimpleGrid;
        [SerializeField] private UIGrid m_YachtGrid;

        [SerializeField] private Transform[] m_SimpRoomTransArray;
        [SerializeField] private Transform[] m_YachtRoomTransArray;

        [SerializeField] private UI_TagManager tagManager;

        [SerializeField] private GameObject BtnHelp;
        //游艇按钮
        [SerializeField] private GameObject YachtGrideBtn;
        //游艇引导界面
        [SerializeField] private UI_YachtGride yachtGridePanel;
        [SerializeField] private GameObject fx_root;
        [SerializeField] private GameObject obj1;
        [SerializeField] private GameObject obj2;

        private EffectAssetItem m_SlidingAsset;
        private GameObject m_SlidingEffect;

        private EffectAssetItem m_SlidingAsset1;
        private GameObject m_SlidingEffect1;

        private ESelectRoomType selectRoomtype = ESelectRoomType.Heart;
        private RoomExtendData extendData;
        private bool autoCreate;

        private CreateRoomType curRoomType = CreateRoomType.Normal;

        private ImageAssetItem[] starItemAssetArray = new ImageAssetItem[12];

        public RoomExtendData SetExtendData
        {
            set { extendData = value; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_UIRoomPwd.m_LobbyWnd = this;
            searchRoomCtrl.selectWnd = this;

            UIEventListener.Get(m_CloseBtn).onClick = ClickGoBack;
            UIEventListener.Get(m_CreateRoomBtn).onClick = ClickCreateRoom;
            UIEventListener.Get(m_DanceBallCreateRoomBtn).onClick = ClickCreateRoom;
            UIEventListener.Get(m_FindBtn).onClick = OnClickFindBtn;
            UIEventListener.Get(m_PreviewBtn).onClick = OnClickDropPreviewBtn;
            UIEventListener.Get(m_QuickJoin).onClick = OnClickQuickJoin;
            UIEventListener.Get(m_MyInviteBtn).onClick = OnClickMyInvite;
            UIEventListener.Get(m_MyRoomBtn).onClick = OnClickMyRoom;

            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            UIEventListener.Get(YachtGrideBtn).onClick = OnClickYachtGride;

            UIEventListener.Get(danceBallGiftBtn).onClick = OnClickDanceBallGift;
            UIEventListener.Get(danceBallRankBtn).onClick = OnClickDanceBallRank;

            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_L"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_R"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>
            {
                "CurrencyRoot/Sprite_TopCurrencyBG"
            });
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);

            tagManager.onChooseHandle += OnChangeManager;

            if (m_SimpAllModeArray != null)
            {
                for (int i = 0; i < m_SimpAllModeArray.Length; i++)
                {
                    UIEventListener.Get(m_SimpAllModeArray[i]).onClick = OnClickSelectMode;
                }
            }

            if (m_StarAllModeArray != null)
            {
                for (int i = 0; i < m_StarAllModeArray.Length; i++)
                {
                    UIEventListener.Get(m_StarAllModeArray[i]).onClick = OnClickStarMode;
                }
            }

            emptyRooms.onChange = OnFindEmptyRoom;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger<GameMsg_S2C_GetRoomListRes>.AddListener(ClientRoom.m_StringResponceQuestLobby,
                RequestRoomListRes);
            Messenger<GameMsg_S2C_Party_ListRes>.AddListener(ClientParty.str_CallBackUpdatePartyRoomList,
                RequestPartyListRes);
            Messenger<GameMsg_S2C_Party_SearchRes>.AddListener(ClientParty.str_CallBackSearchParty,
                RequestSearchPartyRes);
            Messenger<GameMsg_S2C_Party_InviteListRes>.AddListener(ClientParty.str_CallBackMyInviteList,
                GetPartyInviteRes);
            Messenger<GameMsg_S2C_Party_QuickEnterRes>.AddListener(ClientParty.str_CallBackQuickJoinParty,
                RequestQuickJoinPartyRes);

            Messenger<EEnterRoomRes>.AddListener(ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
            Messenger<EQuickEnterRoomRes>.AddListener(ClientRoom.str_CallbackQuickEnterRoomFail,
                QuickEnterRoomFailHandle);

            Messenger<int, string, string, string, string>.AddListener("Str_RefreshNextOpenTime",
                RefreshDanceBallNextOpenTime);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<GameMsg_S2C_GetRoomListRes>.RemoveListener(ClientRoom.m_StringResponceQuestLobby,
                RequestRoomListRes);
            Messenger<GameMsg_S2C_Party_ListRes>.RemoveListener(ClientParty.str_CallBackUpdatePartyRoomList,
                RequestPartyListRes);
            Messenger<GameMsg_S2C_Party_SearchRes>.RemoveListener(ClientParty.str_CallBackSearchParty,
                RequestSearchPartyRes);
            Messenger<GameMsg_S2C_Party_InviteListRes>.RemoveListener(ClientParty.str_CallBackMyInviteList,
                GetPartyInviteRes);
            Messenger<GameMsg_S2C_Party_QuickEnterRes>.RemoveListener(ClientParty.str_CallBackQuickJoinParty,
                RequestQuickJoinPartyRes);

            Messenger<EEnterRoomRes>.RemoveListener(ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
            Messenger<EQuickEnterRoomRes>.RemoveListener(ClientRoom.str_CallbackQuickEnterRoomFail,
                QuickEnterRoomFailHandle);

            Messenger<int, string, string, string, string>.RemoveListener("Str_RefreshNextOpenTime",
                RefreshDanceBallNextOpenTime);
        }

        public override void ResetUIData()
        {
            UIManager.HideUIWnd(m_UIID, UIFlag.ui_create_room);
        }

        //------------------刷新----------------------------//
        private float refreshTimeInterval;
        
        void Update()
        {
            refreshTimeInterval -= Time.deltaTime;
            if (refreshTimeInterval < 0)
            {
                refreshTimeInterval = 15f;
                if (curRoomType == CreateRoomType.Normal || curRoomType == CreateRoomType.StarSignRoom)
                {
                    RequestRoomList();
                }
                else if (curRoomType == CreateRoomType.Birthday || curRoomType == CreateRoomType.WeddingDay)
                {
                    RequestPartyList();
                }
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_TexLeft.SetMainTexture("PartyRoom", "bg_left");
            
            starArray = Config_t_star_sign.Singleton.Array;

            m_SimpScrollView.onDragStarted = OnDragSimpScrollStart;
            m_SimpScrollView.onDragFinished = OnDragSimpScroll;
            m_YachtScrollView.onDragStarted = OnDragYachtScrollStart;
            m_YachtScrollView.onDragFinished = OnDragYachtScroll;
          
            bool danceBallShow = ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_DanceBall);
            IsShowDanceBallUI(danceBallShow);
          
            autoCreate = false;
            if (wndData != null && wndData.ExData != null)
            {
                extendData = (RoomExtendData) wndData.ExData;
                selectRoomtype = extendData.roomType;
                autoCreate = extendData.autoCreate;
            }

            switch (selectRoomtype)
            {
                case ESelectRoomType.Heart:
                    tagManager.SetSelectedIndex(0);
                    OnChangeManager(0);
                    break;
                case ESelectRoomType.Star:
                    tagManager.SetSelectedIndex(1);
                    OnChangeManager(1);
                    break;
                case ESelectRoomType.Yacht:
                    tagManager.SetSelectedIndex(2);
                    OnChangeManager(2);
                    break;
                case ESelectRoomType.DanceBall:
                    if (!danceBallShow)
                    {
                        tagManager.SetSelectedIndex(0);
                        OnChangeManager(0);
                    }
                    else
                    {
                        tagManager.SetSelectedIndex(3);
                        OnChangeManager(3);
                    }
                    break;
                case ESelectRoomType.None:
                    break;
            }

            if (extendData != null && extendData.isInviteEnter)
            {
                EnterRoom(extendData.roomID, extendData.roomPwd, extendData.hostRoleId,
                    extendData.roomBaseType == ERoomType.ERoomType_HomeRoom);
            }

            SetStarChooseBtn();
            
            ClientParty.Singleton.SendSearchMyInvite(new GameMsg_C2S_Party_InviteList());
            ReserveLuxFix();

            if (autoCreate)
            {
                ClickCreateRoom(null);
            }

            danceBallModel.SetActive(true);
            tagGrid.Reposition();
        }

        public void ShowEffect()
        {
            if (m_SlidingAsset == null)
            {
                m_SlidingAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_003");
                m_SlidingAsset.Load(() =>
                {
                    m_SlidingEffect = Instantiate(m_SlidingAsset.Prefab) as GameObject;
                    m_SlidingEffect.transform.parent = obj1.transform;
                    m_SlidingEffect.transform.localPosition = Vector3.zero;
                    m_SlidingEffect.transform.localRotation = Quaternion.identity;
                    m_SlidingEffect.transform.localScale = Vector3.one;
                    m_SlidingEffect.AddComponent<UIParticlesEffectAutoSort>();
                    m_SlidingEffect.SetActive(true);
                });
            }

            if (m_SlidingAsset1 == null)
            {
                m_SlidingAsset1 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_004");
                m_SlidingAsset1.Load(() =>
                {
                    m_SlidingEffect1 = Instantiate(m_SlidingAsset1.Prefab) as GameObject;
                    m_SlidingEffect1.transform.parent = obj2.transform;
                    m_SlidingEffect1.transform.localPosition = Vector3.zero;
                    m_SlidingEffect1.transform.localRotation = Quaternion.identity;
                    m_SlidingEffect1.transform.localScale = Vector3.one;
                    m_SlidingEffect1.AddComponent<UIParticlesEffectAutoSort>();
                    m_SlidingEffect1.SetActive(true);
                });
            }
        }

        /// <summary>
        /// 重置特殊需求逻辑
        /// </summary>
        public void ReserveLuxFix()
        {
            extendData = null;
        }

        /// <summary>
        /// 设置星座选择按钮
        /// </summary>
        private void SetStarChooseBtn()
        {
            for (int j = 1; j < m_StarAllModeArray.Length; j++)
            {
                var index = j;
                var itemAsset = starItemAssetArray[j - 1];
                itemAsset = new ImageAssetItem("StarSignImage/", "starsign_s_" + j, true, false);
                starItemAssetArray[j - 1] = itemAsset;
                itemAsset.Load(() =>
                {
                    m_StarAllModeArray[index].GetComponent<UITexture>().mainTexture =
                        itemAsset.TexObject;
                });
            }
        }

        /// <summary>
        /// 移除星座选择按钮
        /// </summary>
        private void RemoveStarChooseBtn()
        {
            for (int i = 0; i < starItemAssetArray.Length; i++)
            {
                if (starItemAssetArray[i] != null)
                {
                    starItemAssetArray[i].Destroy();
                }
            }
        }

        private bool isFindEmptyRoom;

        private void OnFindEmptyRoom(UICheckBox checkBox)
        {
            isFindEmptyRoom = checkBox.value;

            if (curRoomType == CreateRoomType.Normal || curRoomType == CreateRoomType.StarSignRoom)
            {
                RequestRoomList();
            }
            else if (curRoomType == CreateRoomType.Birthday || curRoomType == CreateRoomType.WeddingDay)
            {
                RequestPartyList();
            }
        }
        
        /// <summary>
        /// 切换房间类型
        /// </summary>
        /// <param name="index"></param>
        private void OnChangeManager(int index)
        {
            ShowRoomListInfo(index);
        }

        /// <summary>
        /// 展示具体房间类型
        /// </summary>
        /// <param name="index"></param>
        private void ShowRoomListInfo(int index)
        {
            this.currPage = 0;
            this.nowPage = 0;
            switch (index)
            {
                case 0: // 普通房间
                    OnClickSelectMode(m_SimpAllModeArray[0]);
                    curRoomType = CreateRoomType.Normal;
                    SetScrollViewShow();
                    ShowNormalRoomInfo();
                    RequestRoomList();
                    break;
                case 1: // 星座房间
                    OnClickStarMode(m_StarAllModeArray[0]);
                    curRoomType = CreateRoomType.StarSignRoom;
                    SetScrollViewShow();
                    ShowStarRoomInfo();
                    RequestRoomList();
                    break;
                case 2: // 生日快乐
                    curRoomType = CreateRoomType.Birthday;
                    SetScrollViewShow();
                    ShowYachtRoomInfo();
                    RequestPartyList();
                    break;

                 case 3: // DanceBall
                    curRoomType = CreateRoomType.DanceBall;
                    SetScrollViewShow();
                    ShowBallInfo();
                    break;
            }
        }

        private void SetScrollViewShow()
        {
            bool isYachtScrollView = curRoomType == CreateRoomType.Birthday || curRoomType == CreateRoomType.WeddingDay;
            bool isBallScrollView = curRoomType == CreateRoomType.DanceBall;
            bool isSimpScrollView = curRoomType == CreateRoomType.Normal || curRoomType == CreateRoomType.StarSignRoom;
            m_SimpScrollObj.SetActive(isSimpScrollView);
            m_YachtScrollObj.SetActive(isYachtScrollView);
            m_AllMode.SetActive(curRoomType == CreateRoomType.Normal);
            m_StarAllMode.SetActive(curRoomType == CreateRoomType.StarSignRoom);
            m_PreviewBtn.SetActive(curRoomType == CreateRoomType.StarSignRoom);
            m_MyInviteBtn.SetActive(isYachtScrollView);
            m_MyRoomBtn.SetActive(isYachtScrollView);
            m_CreateRoomBtn.SetActive(!isBallScrollView);
            m_FindBtn.SetActive(!isBallScrollView);
            m_QuickJoin.SetActive(!isBallScrollView);
            chooseNullRoom.SetActive(!isBallScrollView);

            danceBallRightObj.SetActive(isBallScrollView);
            danceBallRightObj.SetActive(isBallScrollView);
            danceBallCenterObj.SetActive(isBallScrollView);
            m_DanceBallCreateRoomBtn.SetActive(isBallScrollView);

            SetYachtTipShow(isYachtScrollView);
        }

        void SetYachtTipShow(bool isShow)
        {
            BtnHelp.SetActive(!isShow);
            YachtGrideBtn.SetActive(isShow);
            if (isShow && PlayerPrefs.GetString("IsFristEnterYacht", "true") == "true")
            {
                if (fx != null)
                {
                    Destroy(fx);
                }
                if (effAssetItem != null)
                    effAssetItem.Destroy();
                effAssetItem = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_youtingzhinan_001");
                effAssetItem.Load(() =>
                {
                    fx = NGUITools.AddChild(fx_root, effAssetItem.Prefab as GameObject);
                    fx.AddComponent<UIParticlesEffectAutoSort>();
                    fx.SetActive(true);
                });
            }
        }

        private ImageAssetItem iMage_BG;
        private string texBgName;

        private void ChangeBgTex(string fileName)
        {
            if (string.Compare(texBgName, fileName) != 0)
            {
                if (iMage_BG != null)
                {
                    iMage_BG.Destroy();
                }

                iMage_BG = new ImageAssetItem("PartyRoom", fileName);
                iMage_BG.Load(() => { m_BG.mainTexture = this.iMage_BG.TexObject; });
                texBgName = fileName;
            }
        }

        private int currPage;
        private int totalPage;

        private void ShowNormalRoomInfo()
        {
            ChangeBgTex("BG_YachtRoom");
            ClientRoom.Singleton.SendMsgEnterLobby(curRoomType);
        }

        private void ShowYachtRoomInfo()
        {
            ChangeBgTex("BG_YachtRoom");
            ClientRoom.Singleton.SendMsgEnterLobby(curRoomType);
        }

        private void ShowStarRoomInfo()
        {
            ChangeBgTex("BG_YachtRoom");
            ClientRoom.Singleton.SendMsgEnterLobby(curRoomType);
        }
        
        #region DanceBall

        DateTime openStart;
        DateTime openEnd;
        DateTime nextStart;
        DateTime nextEnd;

        private void ShowBallInfo()
        {
            ChangeBgTex("BG_YachtRoom_Ball");
            ClientRoom.Singleton.SendMsgEnterLobby(curRoomType);
            ClientDanceBall.Singleton.SendMsgInfo();
            RefreshBallInfo();
        }

        void RefreshBallInfo()
        {
            bool isOpenNow = ClientDanceBall.Singleton.IsCurOpenTime;
            
            if (isOpenNow)
            {
                // 获取当前开启时间
                ClientDanceBall.Singleton.GetOpenTime(false, out openStart, out openEnd);
                danceBallCurTime.text = string.Format("{0}~{1}", openStart.ToString("HH:mm:ss"),
                    openEnd.ToString("HH:mm:ss")); // 当前时间
            }

            danceBallTitle.text = ClientDanceBall.Singleton.StrTitle;
            danceBallState.SetMainTexture("DanceBall/", isOpenNow ? "dance_ball_start" : "dance_ball_end", true, true, false);
            danceBallCurTimeObj.SetActive(isOpenNow);
            m_DanceBallCreateRoomBtn.SetActive(isOpenNow && curRoomType == CreateRoomType.DanceBall);
            
            // 获取下次开放时间
            ClientDanceBall.Singleton.GetOpenTime(true, out nextStart, out nextEnd);
            danceBallNexTime.text = string.Format("{0}~{1}", nextStart.ToString("HH:mm:ss"), nextEnd.ToString("HH:mm:ss")); // 下次时间
        }

        /// <summary>
        /// 刷新下次开放时间
        /// </summary>
        void RefreshDanceBallNextOpenTime(int isOpen, string openStart, string openEnd, string nextStart, string nextEnd)
        {
            this.openStart = DateTime.Parse(openStart);
            this.openEnd = DateTime.Parse(openEnd);
            this.nextStart = DateTime.Parse(nextStart);
            this.nextEnd = DateTime.Parse(nextEnd);
            RefreshBallInfo();
        }
        #endregion
        
        EffectAssetItem effAssetItem;
        GameObject fx;
        void OnClickYachtGride(GameObject go)
        {
            yachtGridePanel.gameObject.SetActive(true);
            PlayerPrefs.SetString("IsFristEnterYacht", "false");
            if (fx != null)
            {
               Destroy(fx);
            }
            if(effAssetItem!=null)
                effAssetItem.Destroy();
        }
        /// <summary>
        /// 点击快速加入
        /// </summary>
        private void OnClickQuickJoin(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true);
            if (curRoomType == CreateRoomType.StarSignRoom || curRoomType == CreateRoomType.Normal)
            {
                ClientRoom.Singleton.SendMsgQuickEnterRoom();
            }
            else
            {
                ClientParty.Singleton.SendQuickJoinParty();
            }
        }

        /// <summary>
        /// 点击掉落预览按钮
        /// </summary>
        private void OnClickDropPreviewBtn(GameObject go)
        {
            if (curRoomType == CreateRoomType.StarSignRoom)
            {
                uint bossId = starItem != null ? starItem.f_BossID : 0;
                if (bossId == 0)
                {
                    bossId = ClientStarSign.Singleton.CurrStarSignID;
                }

                ClientStarSignData data = ClientStarSign.Singleton.GetStarSignData(bossId);
                var sex = ClientPlayer.Singleton.RoleInfo.RoleSex;

                var bossConfig = Config_t_star_sign_boss.Singleton.GetConfig(data.Config.f_BossID);
                string dropIDStr = sex == Sex_Type.Boy ? bossConfig.f_Fight_Boss_DropID_M : bossConfig.f_Fight_Boss_DropID_F;

                UI_ItemRewardPreviewWnd.Create(
                    GameHelper.ParseItemList(Config_t_drop.Singleton
                        .GetConfig(uint.Parse(dropIDStr.Split('|')[0])).f_ItemId, false).ToArray());
            }
        }

        private List<PartyInviteInfo> myPartyInviteList = new List<PartyInviteInfo>();

        /// <summary>
        /// 点击我的邀请
        /// </summary>
        /// <param name="go"></param>
        private void OnClickMyInvite(GameObject go)
        {
            SetRedPoint(false);
            isClickMyInvite = true;
            ClientParty.Singleton.SendSearchMyInvite(new GameMsg_C2S_Party_InviteList());
        }

        private PartyInfo partyInfo;
        private bool isMyRoom;

        /// <summary>
        /// 点击房间列表按钮
        /// </summary>
        private void OnClickMyRoom(GameObject go)
        {
            if (isMyRoom)
            {
                isMyRoom = false;
                RequestPartyList();
            }
            else
            {
                partyInfo = ClientParty.Singleton.myPartyInfo;
                if (partyInfo.m_nPartyID == 0)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您还没有房间，快去创建一个吧"));
                    return;
                }

                isMyRoom = true;
                RequestPartyList();
            }
        }

        /// <summary>
        /// 点击模式选择按钮
        /// </summary>
        private void OnClickSelectMode(GameObject go)
        {
            m_AllModeBtn.Set(false);
            showGameRoomModeList = (eDanceGameMode) int.Parse(go.name);
            m_AllModeContent.text =
                ClientRoom.Singleton.GetModeNameByMode(showGameRoomModeList);
            ShowModeRoomsInfo();
        }

        /// <summary>
        /// 展示模式房间信息
        /// </summary>
        private void ShowModeRoomsInfo()
        {
            this.currPage = 0;
            refreshTimeInterval = 0;
        }


        private int starClickBoxId = -1;
        private eDanceGameMode showGameRoomModeList;
        private Item_t_star_sign[] starArray;
        private Item_t_star_sign starItem;

        // 选择星座
        void OnClickStarMode(GameObject go)
        {
            m_AllStarBtn.Set(false);
            //在前端显示上 0代表全部星座
            int clickBoxId = int.Parse(go.name);
            if (starClickBoxId == clickBoxId)
            {
                return;
            }

            starClickBoxId = clickBoxId;
            if (starClickBoxId > starArray.Length)
            {
                return;
            }

            if (starClickBoxId == 0)
            {
                starItem = null;
                m_AllStarContent.text = Localization.Get("全部星座");
            }
            else
            {
                starItem = starArray[starClickBoxId - 1];
                m_AllStarContent.text = starItem.f_StarSignName;
            }

            RequestRoomList();
        }

        private bool canMoveRedious = false, canMoveAdd = false;
        private float tempY = 0;

        private void OnDragYachtScrollStart()
        {
            tempY = this.m_YachtScrollView.transform.localPosition.y;
            if (tempY > 300)
            {
                canMoveAdd = true;
            }
            else if (tempY < 10)
            {
                canMoveRedious = true;
            }
        }

        private void OnDragYachtScroll()
        {
            float deltaY = this.m_YachtScrollView.transform.localPosition.y;
            if (canMoveAdd && deltaY - tempY > 100) //往上拉100
            {
                nowPage = nowPage + 1;
                if (nowPage >= maxPage)
                {
                    nowPage = maxPage;
                    return;
                }

                RequestPartyList();
                m_YachtScrollView.ResetPosition();
            }
            else if (deltaY - tempY < -120 && canMoveRedious)
            {
                nowPage = nowPage - 1;
                if (nowPage <= 0)
                {
                    nowPage = 0;
                }

                RequestPartyList();
            }

            canMoveAdd = false;
            canMoveRedious = false;
        }

        void OnDragSimpScrollStart()
        {
            this.tempY = this.m_SimpScrollView.transform.localPosition.y;
        }

        void OnDragSimpScroll()
        {
            float deltaY = this.m_SimpScrollView.transform.localPosition.y;
            if (deltaY - tempY > 120) //往上拉120
            {
                currPage = currPage + 1;
                if (currPage >= totalPage)
                {
                    currPage = Math.Max(totalPage - 1, 0);
                    return;
                }

                RequestRoomList();
                m_SimpScrollView.ResetPosition();
                return;
            }

            if (deltaY - tempY < -120)
            {
                currPage = currPage - 1;
                if (currPage <= 0)
                {
                    currPage = 0;
                }

                RequestRoomList();
            }
        }

        /// <summary>
        /// 点击查找按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickFindBtn(GameObject go)
        {
            searchRoomCtrl.Show(curRoomType);
        }

        /// <summary>
        /// 点击创建房间
        /// </summary>
        private void ClickCreateRoom(GameObject go)
        {
            if (curRoomType == CreateRoomType.WeddingDay || curRoomType == CreateRoomType.Birthday)
            {
                UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_yacht_createroom, UIFlag.none, false, true, UIFlag.none);
            }
            else if (curRoomType == CreateRoomType.DanceBall)
            {
                ClientDanceBall.Singleton.SendMsgEnterWait();
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_create_room, UIFlag.none, false, new UI_CreateRoomWnd.Payload {createRoomType = curRoomType, goToHomeWait = autoCreate}, UIFlag.none);
            }
        }

        private void ClickGoBack(GameObject go)
        {
            if (curRoomType == CreateRoomType.StarSignRoom)
            {
                if (PreUIID == UIFlag.ui_guide_growth)
                {
                    UIManager.ShowUISync(PreUIID, UIFlag.none, false, null, UIID);
                }
                else if (PreUIID == UIFlag.ui_task)
                {
                    UIManager.ShowUISync(UIFlag.ui_task, UIFlag.none, false, null, UIID);
                }
                else if (PreUIID == UIFlag.ui_constellation)
                {
                    UIManager.ShowUISync(UIFlag.ui_constellation, UIFlag.ui_world, null, UIID);
                }
                else
                {
                    Close();
                }
            }
            else
            {
                if (PreUIID == UIFlag.ui_task)
                {
                    UIManager.ShowUISync(UIFlag.ui_task, UIFlag.none, false, null, UIID);
                }
                else if (PreUIID != UIFlag.none)
                {
                    UIManager.ShowUISync(PreUIID, UIFlag.none, false, null, UIID);
                }
                else
                {
                    Close();
                }
            }

            if (!NoviceGuide.IsRunning)
            {
                if (UIManager.IsUIShowing(UIFlag.ui_world))
                {
                    Common.Messenger.Messenger.Broadcast(ClientWorld.Str_RefreshPopWnd);
                }
            }
        }
        
        /// <summary>
        /// 点击了帮助按钮
        /// </summary>
        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.DanceHall, UIFlag.none);
        }

        /// <summary>
        /// 点击DanceBall礼物界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickDanceBallGift(GameObject go)
        {
            UI_DanceBall_GiftWnd.CreateWnd();
        }

        /// <summary>
        /// 点击DanceBall打榜界面
        /// </summary>
        /// <param name="go"></param>
        void OnClickDanceBallRank(GameObject go)
        {
            UI_DanceBall_RankWnd.Create();
        }

        #region Http

        private int perPageCount = 10;
        private int perPageMaxCount = 5;

        /// <summary>
        /// 发送房间列表请求
        /// </summary>
        private void RequestRoomList()
        {
            if (currPage < 0)
            {
                currPage = 0;
            }

            if (currPage >= totalPage)
            {
                currPage = totalPage;
            }

            if (curRoomType == CreateRoomType.Normal)
            {
                ClientRoom.Singleton.SendMsgGetRoomList(true, (int) showGameRoomModeList, (ushort) currPage);
                return;
            }

            if (curRoomType == CreateRoomType.StarSignRoom)
            {
                ClientRoom.Singleton.SendMsgGetRoomList(true, (int) (starItem == null ? 0u : starItem.f_BossID), (ushort) currPage);
            }
        }

        /// <summary>
        /// 发送房间列表请求结果
        /// </summary>
        /// <param name="msg"></param>
        private void RequestRoomListRes(GameMsg_S2C_GetRoomListRes msg)
        {
            if (m_SimpRoomItemArray == null)
            {
                return;
            }
            currPage = msg.m_nCurPage;
            totalPage = (int) Math.Ceiling(1.0f * msg.m_nTotalCount / perPageCount);
            if (totalPage < 0)
            {
                totalPage = 0;
            }

            for (int i = 0; i < m_SimpRoomItemArray.Length; i++)
            {
                if (null != m_SimpRoomItemArray[i])
                {
                    m_SimpRoomItemArray[i].SetItemState(false);
                }
            }

            var roomList = ClientRoom.Singleton.m_RoomBriefInfoList;
            List<RoomBriefInfo> resultData = new List<RoomBriefInfo>();
            byte playerSex = 2;
            
             for (int i = 0, iMax = roomList.Count; i < iMax; i++)
            {
                if (isFindEmptyRoom &&
                    (curRoomType == CreateRoomType.Normal ||
                    curRoomType == CreateRoomType.StarSignRoom))
                {
                    //已开始的
                    if (roomList[i].m_bStart)
                        continue;
                    bool isExit = false;
                    for (int j = 0; j < roomList[i].m_listPlayerSex.Count; j++)
                    {
                        if (roomList[i].m_listPlayerSex[j] == playerSex)
                        {
                            isExit = true;
                            break;
                        }
                    }

                    //匹配过为空 或者男女已满的
                    if (!isExit && roomList[i].m_nCurCount == roomList[i].m_nCapacity)
                        continue;
                }

                resultData.Add(roomList[i]);
            }

            int serverRoomNum = Mathf.Min(resultData.Count, perPageCount);
            
            for (int i = 0; i < serverRoomNum; i++)
            {
                m_SimpRoomItemArray[i].SetItemState(true);
                m_SimpRoomItemArray[i].InitRoom(resultData[i], this, curRoomType);
            }
        }

        private int nowPage;
        private int maxPage;

        public void RequestPartyList()
        {
            if (nowPage < 0)
            {
                nowPage = 0;
            }

            if (nowPage >= maxPage)
            {
                nowPage = maxPage;
            }

            if (curRoomType == CreateRoomType.Birthday || curRoomType == CreateRoomType.WeddingDay)
            {
                if (isMyRoom)
                {
                    ShowMyPartyInfo();
                }
                else
                {
                    ClientParty.Singleton.SendGetPartyRoomList((ushort) nowPage);
                }
            }
        }

        private void RequestPartyListRes(GameMsg_S2C_Party_ListRes msg)
        {
            if (isMyRoom) return;
            if (m_YachtRoomItemArray != null)
            {
                nowPage = msg.m_nCurPage;
                maxPage = (int) Math.Ceiling(1.0f * msg.m_nTotalCount / perPageMaxCount);
                if (maxPage < 0)
                {
                    maxPage = 0;
                }

                for (int i = 0; i < m_YachtRoomItemArray.Length; i++)
                {
                    if (null != m_YachtRoomItemArray[i])
                    {
                        m_YachtRoomItemArray[i].SetItemState(0);
                    }
                }

                var roomList = ClientParty.Singleton.m_PartyBriefInfoList;
                List<PartyBriefInfo> resultData = new List<PartyBriefInfo>();
                for (int i = 0, iMax = roomList.Count; i < iMax; i++)
                {
                    resultData.Add(roomList[i]);
                }

                int serverRoomNum = Mathf.Min(resultData.Count, perPageMaxCount);

                for (int i = 0; i < serverRoomNum; i++)
                {
                    var type = resultData[i].m_nType == ERoomType.ERoomType_Birthday ? 1 : 2;
                    m_YachtRoomItemArray[i].SetItemState(type);
                    m_YachtRoomItemArray[i].InitRoom(resultData[i], this);
                }
            }
        }

        private void ShowMyPartyInfo()
        {
            ClientParty.Singleton.SendSearchParty(partyInfo.m_nPartyID);
        }

        private void RequestSearchPartyRes(GameMsg_S2C_Party_SearchRes msg)
        {
            if (msg.m_nMsgCode == (uint) eRoomJoinRes.RoomJoinRes_Success)
            {
                m_YachtScrollView.ResetPosition();
                PartyBriefInfo partyBrief = msg.m_party;
                if (partyBrief != null)
                {
                    for (int i = 0; i < m_YachtRoomItemArray.Length; i++)
                    {
                        if (null != m_YachtRoomItemArray[i])
                        {
                            m_YachtRoomItemArray[i].SetItemState(0);
                        }
                    }

                    m_YachtRoomItemArray[0].SetItemState(partyBrief.m_nType == ERoomType.ERoomType_WeddingDay ? 2 : 1);
                    m_YachtRoomItemArray[0].InitRoom(partyBrief, this);
                }
            }
            else
            {
                if (isMyRoom)
                {
                    isMyRoom = false;
                    RequestPartyList();
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(msg.m_nMsgCode.ToString()));
                }
            }
        }

        #endregion

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_select_room;
        }

        public void EnterRoom(uint roomId, string pwd, uint roleId = 0, bool isHome = false)
        {
            UIMessageMgr.ShowMsgWait(true);
            m_UIRoomPwd.Prepare(roomId, roleId, isHome);
            if (isHome)
            {
                ClientRoom.Singleton.SendMsgEnterHomeRoom(roomId, roleId, pwd);
                return;
            }

            ClientRoom.Singleton.SendMsgEnterRoom(roomId, pwd);
        }

        public void EnterHomeRoom(uint roomId, uint roleId, string pwd)
        {
            UIMessageMgr.ShowMsgWait(true);
            ClientRoom.Singleton.SendMsgEnterHomeRoom(roomId, roleId, pwd);
        }

        public void EnterYachtRoom(uint roomid)
        {
            UIMessageMgr.ShowMsgWait(true);
            var msg = new GameMsg_C2S_Party_Join();
            msg.m_nPartyID = roomid;
            ClientParty.Singleton.SendJoinParty(msg);
        }

        private bool isClickMyInvite = false;

        private void GetPartyInviteRes(GameMsg_S2C_Party_InviteListRes msg)
        {
            if (isClickMyInvite)
            {
                if (myPartyInviteList != ClientParty.Singleton.myPartyInviteList)
                {
                    myPartyInviteList = ClientParty.Singleton.myPartyInviteList;
                }

                if (myPartyInviteList.Count == 0)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您还没有收到邀请哦"));
                }
                else
                {
                    UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_yacht_invitation, UIFlag.none, false, myPartyInviteList[0], UIFlag.none);
                }

                isClickMyInvite = false;
            }
            else
            {
                if (ClientParty.Singleton.isGetNewInvite)
                {
                    SetRedPoint(true);
                }
            }
        }

        private void SetRedPoint(bool state)
        {
            m_RedPoint.SetActive(state);
        }


        /// <summary>
        /// 好友邀请进入房间
        /// </summary>
        public void InviteEnterRoom(RoomInviterInfo info)
        {
            if (curRoomType != (CreateRoomType) info.m_nRoomType)
            {
                ShowRoomListInfo(info.m_nRoomType == (uint) CreateRoomType.StarSignRoom ? 1 : 0);
                var tagIndex = info.m_nRoomType == (uint)CreateRoomType.StarSignRoom ? 1 : 0;
                tagManager.SetSelectedIndex(tagIndex);
                OnChangeManager(tagIndex);
            }
                
            EnterRoom(info.m_nRoomId, info.m_sRoomPwd, info.m_nHostRoleID,
                info.m_nRoomType == (byte) ERoomType.ERoomType_HomeRoom ||
                info.m_nRoomType == (byte) ERoomType.ERoomType_ShowcaseRoom);
        }

        /// <summary>
        /// 好友邀请进入游艇
        /// </summary>
        public void InviteEnterPartyRoom(PartyInviteInfo info)
        {
        }

        private void EnterRoomFailHandle(EEnterRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (res == EEnterRoomRes.EEnterRoomRes_RequirePassword)
            {
                m_UIRoomPwd.gameObject.SetActive(true);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(res.ToString()));
            }
        }

        private void QuickEnterRoomFailHandle(EQuickEnterRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (res == EQuickEnterRoomRes.EQuickEnterRoomRes_NoEmptyRoom)
            {
                UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_create_room, UIFlag.none, false,
                    new UI_CreateRoomWnd.Payload {createRoomType = curRoomType}, UIFlag.none);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()));
            }
        }

        private void RequestQuickJoinPartyRes(GameMsg_S2C_Party_QuickEnterRes msg)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (msg.m_nMsgCode == (uint) eRoomJoinRes.RoomJoinRes_Success)
            {
                var joinMsg = new GameMsg_C2S_Party_Join();
                joinMsg.m_nPartyID = msg.m_nPartyID;
                ClientParty.Singleton.SendJoinParty(joinMsg);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()));
            }
        }


        public override void OnHideWnd()
        {
            base.OnHideWnd();
            ClientRoom.Singleton.SendMsgExitLobby();
            
            if (iMage_BG != null)
            {
                iMage_BG.Destroy();
                iMage_BG = null;
            }
            texBgName = null;

            if (m_SlidingAsset != null)
            {
                m_SlidingAsset.Destroy();
                m_SlidingAsset = null;
                Destroy(m_SlidingEffect);
            }

            if (m_SlidingAsset1 != null)
            {
                m_SlidingAsset1.Destroy();
                m_SlidingAsset1 = null;
                Destroy(m_SlidingEffect1);
            }

            RemoveStarChooseBtn();

            if (fx != null)
            {
                Destroy(fx);
            }

            if (effAssetItem != null)
                effAssetItem.Destroy();
            
            yachtGridePanel.OnDestroy();
        }
        /// <summary>
        /// 是否显示DanceBall入口
        /// </summary>
        private void IsShowDanceBallUI(bool result)
        {
            //（国内版功能尚未开启则隐藏 DanceBall Tag；）
            if (!result)
            {
                danceBallModelRoot.SetActive(false);
                var pos = tagGrid.gameObject.transform.localPosition;
                tagGrid.gameObject.transform.localPosition = new Vector3(pos.x, 145, pos.z);
            }
        }

        public class RoomExtendData
        {
            public bool isInviteEnter;
            public uint roomID;
            public string roomPwd;
            public bool autoCreate;
            public ERoomType roomBaseType;
            public uint hostRoleId;
            public ESelectRoomType roomType = ESelectRoomType.Heart;
        }
    }
}
