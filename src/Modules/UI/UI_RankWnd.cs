/*
 * Drives the ranking window: showing it loads the background and a shared billboard template,
 * selects the total checkbox and opens the current tab. Picking a tab sets CurrSelectRankType from
 * the tab index. The Gem tab switches to a 3D platform hall driven by GUIModule.RankCtrl and a
 * hall request; every other tab asks ClientRank for a page of rows and fills a pooled wrap-content
 * list. Messenger events carry the rest: "GetRankDataRes" refreshes the list,
 * "RefreshRankItemSelectState" records the selected role that the home-visit button uses, and
 * "CreatePlatformFlag" builds one Platform per rank type. Dragging past either end of the list
 * turns the page, and hiding the window tears down models, platform UIs and assets.
 */
using Common;
using ASGame;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using System.Collections;
using System.Collections.Generic;
using static Common.AppInterface;
using Common.Messenger;
using ClientData;
using NewPlayer;

namespace Modules.UI
{
    public class UI_RankWnd : UIWndBase
    {
        [SerializeField]
        private Vector3 temp;
        public Vector3 Temp
        {
            get { return temp; }
        }

        [SerializeField]
        private GameObject goBackBtn;

        [SerializeField]
        private GameObject goDragBg;

        /// <summary>
        /// Home-visit button; RefreshPanel shows it only on tab index 8 when the page has rows, and
        /// the Gem tab hides it.
        /// </summary>
        [SerializeField]
        public GameObject goUserHomeBtn;

        [SerializeField]
        private UICharacterTextureCtrl characterTexCtrl;

        [SerializeField]
        private UILabel myselfRankLbl;

        [SerializeField]
        private UILabel rankTitleLbl;

        [SerializeField]
        private UI_TagManager tagManager;

        [SerializeField]
        private UITexture texBg;

        [SerializeField]
        private GameObject rankContentNode;

        [SerializeField]
        private GameObject rankCntentInfoNode;

        [SerializeField]
        private UIWrapContentHelper contentHelper;

        [SerializeField]
        private GameObject itemPrefab;

        [SerializeField]
        private RankGeneralCtrl rankGeneralCtrl;

        [SerializeField]
        private UIScrollBar scrollBar;

        [SerializeField]
        private UIScrollView contentSV;

        [SerializeField]
        private UICheckBox checkBoxTotal;

        [SerializeField]
        private UICheckBox checkBoxWeek;


        /// <summary>
        /// Shown on tab 8 only when the player's own rank lies outside 1..GetRankLimit, meaning the
        /// player is not on the board.
        /// </summary>
        [SerializeField]
        private GameObject SelfHomeVal;

        [SerializeField]
        private GameObject LoverTips;

        [SerializeField]
        private GameObject TrumpetTips;

        [SerializeField]
        private UILabel rankSelfHomeValueLbl;

        private GameObject imageShowNode;
        private GameObject lookAtObj;

        private ImageAssetItem imageAssetItem;
        private ModelAssetItem modelAssetItem;

        private float imageShowNodeY = 0.3f;
        private float imageNodePosX = 0.5f;
        private float imageNodePosZ = -3;
        private Vector3 m_OriginalAngle;
        private Vector3 camOriginPos;
        private float camOriginFieldOfView;
        private float camCurrFieldOfView = 43;
        private ModelAssetItem sceneModelAssetItem;
        private GameObject sceneObj;

        [SerializeField]
        private Transform flagParent;

        /// <summary>
        /// Added to this GameObject the first time a two-player row is shown, then reused for later
        /// couple rows.
        /// </summary>
        private AnimationCouple m_animCouple;

        /// <summary>
        /// Starts at the Max value, but OnShowWnd goes through ShowInfoByRankTagType with Global
        /// before any request, so requests carry Global or CurrentWeek.
        /// </summary>
        private ERankDetailType CurrDetaiType = ERankDetailType.ERankDetailType_Max;

        private NGUIAssetItem m_nguiAsset;

        /// <summary>
        /// Taken from the show data's ExData; when ExData is null the previous value is kept. It
        /// decides whether the world window is hidden on show and where the back button leads.
        /// </summary>
        private bool isFromBulim = false;

        private float speed = 10f;

        /// <summary>
        /// Always derived as (ERankType)(byte)currSelectIndex, so a tab's index must equal its rank
        /// type value.
        /// </summary>
        private ERankType CurrSelectRankType;
        private int currSelectIndex;
        private string currRanlValTypeStr = string.Empty;
        /// <summary>
        /// Replaced by reference with ClientRank's current row list on each refresh, not copied.
        /// </summary>
        private List<RankItemData> rankItemDataList = new List<RankItemData>();
        /// <summary>
        /// Filled once from the prepared pool cells and indexed by the wrap index in
        /// OnInitializeItem.
        /// </summary>
        private List<RankItem> rankItemList = new List<RankItem>();
        private List<RankGeneralCtrl> listRankGeneralCtrl = new List<RankGeneralCtrl>();
        private List<Platform> listPlatform = new List<Platform>();
        private int nowDataCount;
        /// <summary>
        /// True after a tab is chosen and cleared once the user selects a row; passed to every
        /// RankItem.InitInfo call.
        /// </summary>
        private bool isRefreshModelWhenDrag;
        /// <summary>
        /// Content positions at drag start and end, compared in SVDragFinished to decide paging.
        /// </summary>
        private Vector3 originVec3 = Vector3.zero;
        private Vector3 newVec3 = Vector3.zero;
        private NewPlayer.UIPlayer otherCharacter;
        /// <summary>
        /// Role of the row whose model is shown; 0 means none. HideModel resets it, the home visit
        /// needs it to be nonzero, and RefreshPanel uses it to re-mark the selected row on a new
        /// page.
        /// </summary>
        private uint currShowRoleId;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_rank;
        }

        /// <summary>
        /// Wires checkbox, button, drag, tag and scroll view callbacks, then anchors three panel
        /// nodes to the safe area.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            checkBoxTotal.onChange = OnChangeTotal;
            checkBoxWeek.onChange = OnChangeWeek;
            UIEventListener.Get(goBackBtn).onClick = ClickGoBackBtn;
            UIEventListener.Get(goUserHomeBtn).onClick = ClickGoHomeBtn;
            UIEventListener.Get(goDragBg).onDrag = OnDragBGMakePlatformRotate;
            UIEventListener.Get(goDragBg).onDragEnd = OnDragBGStopPlatformRotate;
            tagManager.onChooseHandle += OnChooseTagRank;
            contentHelper.onInitItem = OnInitializeItem;
            contentSV.onDragFinished = SVDragFinished;
            contentSV.onDragStarted = SVDragStart;

            SafeArea.AddComponent(transform.Find("panel_28/Anchor_Left"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("panel_28/RightAchor"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("panel_28/Anchor_TR"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
        }

        /// <summary>
        /// The visit request is sent only after confirmation and only if a row is selected, because
        /// currShowRoleId is 0 otherwise.
        /// </summary>
        private void ClickGoHomeBtn(GameObject go)
        {
            UIMessageMgr.ShowMessageBoxOKCancel(
            Localization.Get("即将离开排行榜，前往拜访该玩家的家园。是否继续？"),
            () =>
            {
                if (currShowRoleId != 0)
                {
                    CSingleton<ClientCourtyard>.Singleton.SendCheckHomeVisit(currShowRoleId);
                }
            });
        }

        /// <summary>
        /// Toggles the world window's root if that window exists; otherwise does nothing.
        /// </summary>
        private void SetWorldAvtive(bool state)
        {
            UIWndBase wndb = UIManager.GetUIWnd(UIFlag.ui_world);
            if (wndb != null)
            {
                wndb.SetActiveByRoot(state);
            }
        }

        /// <summary>
        /// Each listener added here has a matching removal in RemoveMessage; both enter and both
        /// exit events share one handler, which hides or restores this window's root.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger<GameMsg_S2C_GetRankHallResult>.AddListener("GetRankHallDataRes", GetRankHallDataRes);
            Common.Messenger.Messenger.AddListener("GetRankDataRes", GetRankDataRes);
            Common.Messenger.Messenger<RankItemData, RankItem>.AddListener("RefreshRankItemSelectState", RefreshCurrSelectItemState);
            Messenger<ERankType, Transform>.AddListener("CreatePlatformFlag", CreatePaltformFlag);
            Common.Messenger.Messenger.AddListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.AddListener("EnterPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.AddListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
            Common.Messenger.Messenger.AddListener("ExitPlayerInfo", OnExitPlayerInfoHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger<GameMsg_S2C_GetRankHallResult>.RemoveListener("GetRankHallDataRes", GetRankHallDataRes);
            Common.Messenger.Messenger.RemoveListener("GetRankDataRes", GetRankDataRes);
            Common.Messenger.Messenger<RankItemData, RankItem>.RemoveListener("RefreshRankItemSelectState", RefreshCurrSelectItemState);
            Messenger<ERankType, Transform>.RemoveListener("CreatePlatformFlag", CreatePaltformFlag);
            Common.Messenger.Messenger.RemoveListener("EnterOtherPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("EnterPlayerInfo", OnEnterPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("ExitOtherPlayerInfo", OnExitPlayerInfoHandle);
            Common.Messenger.Messenger.RemoveListener("ExitPlayerInfo", OnExitPlayerInfoHandle);
        }

        private void OnExitPlayerInfoHandle()
        {
            SetActiveByRoot(true);
        }

        private void OnEnterPlayerInfoHandle()
        {
            SetActiveByRoot(false);
        }

        /// <summary>
        /// Loads the billboard template and the background texture, the latter only when no item is
        /// held, which holds after each hide because OnHideWnd nulls it. ExData must be a bool when
        /// present or the cast throws. The tab index is reset to 0 and the Global path opens that
        /// tab.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            LoadAsset();
            if (imageAssetItem == null)
            {
                imageAssetItem = new ImageAssetItem("UI_BG/", "RankBG", false, false);
                imageAssetItem.Load(() =>
                {
                    texBg.mainTexture = imageAssetItem.TexObject;
                });
            }
            if (wndData != null && wndData.ExData != null)
            {
                isFromBulim = (bool)wndData.ExData;
            }
            if (!isFromBulim)
            {
                SetWorldAvtive(false);
            }
            currSelectIndex = 0;
            checkBoxTotal.Set(true);
            ShowInfoByRankTagType(ERankDetailType.ERankDetailType_Global, checkBoxTotal.value);
        }

        /// <summary>
        /// The last tag is the master tab and is hidden when that function switch is closed; the
        /// grid then uses a cell height of 72 instead of 70 and repositions the remaining tags.
        /// </summary>
        public override void OnReadShow()
        {
            bool isOpen = CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Master);
            tagManager.TagArray[tagManager.TagArray.Count - 1].m_Cell.gameObject.SetActive(isOpen);
            UIGrid grid = tagManager.GetComponent<UIGrid>();
            grid.cellHeight = isOpen ? 70 : 72;
            grid.Reposition();
        }

        /// <summary>
        /// The template lives on UIManager and is loaded once, parked inactive under the UI root,
        /// and destroyed in OnHideWnd.
        /// </summary>
        private void LoadAsset()
        {
            if (null == UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop)
            {
                m_nguiAsset = new NGUIAssetItem("ui_rank.u", "ui_billboard_platformtop");
                m_nguiAsset.Load(() =>
                {
                    GameObject go = m_nguiAsset.AddToUIRoot();
                    go.SetActive(false);
                    UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop = go;
                });
            }
        }

        /// <summary>
        /// Sends the detail type as a byte and shows the wait indicator, which GetRankHallDataRes
        /// clears.
        /// </summary>
        private void GetRankHallData()
        {
            GameMsg_C2S_GetRankHall msgGetRankHall = new GameMsg_C2S_GetRankHall();
            msgGetRankHall.m_nDetailType = (byte)CurrDetaiType;
            CSingleton<ClientRank>.Singleton.SendMsgGetRankHallInfo(msgGetRankHall);
            UIMessageMgr.ShowMsgWait(true);
        }

        /// <summary>
        /// The message content is not read here; platform models are shown and the platform flags
        /// turned on only in the completion callback.
        /// </summary>
        private void GetRankHallDataRes(GameMsg_S2C_GetRankHallResult msg)
        {
            GUIModule.RankCtrl.ShowPlatformModel(delegate
            {
                ActivePaltformFlag(true);
            });
            UIMessageMgr.ShowMsgWait(false);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Cleanup runs in a set order: general controls, then platform UIs and the rank
            // controller, then background and models, then the billboard template. The background
            // item is set to null so the next show reloads it.
            for (int i = 0, imax = listRankGeneralCtrl.Count; i < imax; i++)
            {
                listRankGeneralCtrl[i].Hide();
            }
            ClearPlatformInfo();
            if (imageAssetItem != null)
            {
                imageAssetItem.Destroy();
                imageAssetItem = null;
                texBg.mainTexture = null;
            }
            if (modelAssetItem != null)
            {
                modelAssetItem.Destroy();
            }

            HideModel();
            if (null != UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop)
            {
                Object.Destroy(UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop);
                UIManager.SingleUIMgr.PrefabBillboardRankPlatformTop = null;
            }
            if (m_nguiAsset != null)
            {
                m_nguiAsset.Destroy();
                m_nguiAsset = null;
            }
        }

        /// <summary>
        /// Destroys each platform's top UI but keeps the Platform entries, so CreatePaltformFlag
        /// can reuse them by rank type; the rank controller is destroyed afterwards.
        /// </summary>
        private void ClearPlatformInfo()
        {
            for (int i = 0, imax = listPlatform.Count; i < imax; i++)
            {
                listPlatform[i].DestroyTopUI();
            }
            GUIModule.DestroyRankCtrl();
        }

        /// <summary>
        /// Not from Bulim: restores the current room window if there is one, else shows the world
        /// window. From Bulim: returns to the gather window. This window hides in every case.
        /// </summary>
        private void ClickGoBackBtn(GameObject go)
        {
            if (!isFromBulim)
            {
                UIWndBase currRoomUIWnd = CommonFunJump.Singleton.GetCurrentRoomUIWnd();
                if (currRoomUIWnd != null)
                {
                    currRoomUIWnd.SetActiveByRoot(true);
                }
                else
                {
                    UIManager.ShowUISync(UIFlag.ui_world);
                    SetWorldAvtive(true);
                }
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_bulim_gather, eChangeType.CasualBattle);
            }
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// The rank controller is ticked every frame only while the Gem tab is selected.
        /// </summary>
        private void Update()
        {
            if (CurrSelectRankType == ERankType.ERankDataType_Gem)
            {
                GUIModule.RankCtrl.Update();
            }
        }

        /// <summary>
        /// Broadcasts the drag delta with false; the drag-end handler below sends a zero delta with
        /// true.
        /// </summary>
        private void OnDragBGMakePlatformRotate(GameObject go, Vector2 delta)
        {
            Messenger<Vector2, bool>.Broadcast("DragMakeRankPlatformRotate", delta, false);
        }

        private void OnDragBGStopPlatformRotate(GameObject go)
        {
            Messenger<Vector2, bool>.Broadcast("DragMakeRankPlatformRotate", Vector2.zero, true);
        }

        /// <summary>
        /// True only for the None type: the drag background appears and the character, background
        /// texture and list are hidden; false reverses each.
        /// </summary>
        private void SetPanelState(bool state)
        {
            goDragBg.SetActive(state);
            characterTexCtrl.gameObject.SetActive(!state);
            texBg.gameObject.SetActive(!state);
            rankContentNode.SetActive(!state);
        }

        /// <summary>
        /// Resets ClientRank's paging and re-enables model refresh on drag before switching. The
        /// Gem branch loads the platform hall and returns early, so the title is not updated and no
        /// list data is requested; other types hide the hall root, set the title, request a page
        /// and hide the flags.
        /// </summary>
        private void OnChooseTagRank(int index)
        {
            CSingleton<ClientRank>.Singleton.ResetPageData();
            isRefreshModelWhenDrag = true;
            currSelectIndex = index;

            CurrSelectRankType = (ERankType)(byte)currSelectIndex;
            SetPanelState(CurrSelectRankType == ERankType.None);
            if (CurrSelectRankType == ERankType.ERankDataType_Gem)
            {
                GUIModule.RankCtrl.Root.SetActive(true);
                GUIModule.RankCtrl.LoadModel();
                GetRankHallData();
                ActivePaltformFlag(true);
                goUserHomeBtn.SetActive(false);
                return;
            }
            else
            {
                GUIModule.RankCtrl.Root.SetActive(false);
            }
            rankTitleLbl.text = GetRankTitleName((ERankType)(byte)index);
            GetCurrRankData();
            ActivePaltformFlag(false);
        }

        /// <summary>
        /// The key is built from currSelectIndex rather than the argument; the only caller passes
        /// the same index. Index 3 gives "Rank_Title_3". Master uses its own key and None and the
        /// dance-party types return an empty string.
        /// </summary>
        private string GetRankTitleName(ERankType index)
        {
            string result = "";
            switch (index)
            {
                case ERankType.ERankDataType_Gem:
                case ERankType.ERankDataType_Exp:
                case ERankType.ERankDataType_Popularity:
                case ERankType.ERankDataType_Wealth:
                case ERankType.ERankDataType_BigHorn:
                case ERankType.ERankDataType_VIP:
                case ERankType.ERankDataType_Lover:
                case ERankType.ERankDataType_Home:
                    result = Localization.Get(string.Format("Rank_Title_{0}",currSelectIndex.ToString()));
                    break;
                case ERankType.ERankDataType_Master:
                    result = Localization.Get("师门榜");
                    break;
                case ERankType.None:
                    break;
                case ERankType.ERankDataType_DancePartySingleRole:
                    break;
                case ERankType.ERankDataType_DancePartySingleMusic:
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Requests the current detail type and tab; the page itself is kept in ClientRank, which
        /// SVDragFinished adjusts before calling here.
        /// </summary>
        private void GetCurrRankData()
        {
            CSingleton<ClientRank>.Singleton.SendMsgGetRankDate(CurrDetaiType, (ERankType)(byte)currSelectIndex);
        }

        private void GetRankDataRes()
        {
            RefreshPanel();
        }

        /// <summary>
        /// The Gem tab skips all list work. On tab 8, with a limit of 100, a rank of 0 or 150 shows
        /// SelfHomeVal and a rank of 50 hides it.
        /// </summary>
        private void RefreshPanel()
        {
            if (CurrSelectRankType != ERankType.ERankDataType_Gem)
            {
                myselfRankLbl.text = CSingleton<ClientRank>.Singleton.CurrMyRank;
                if (currSelectIndex == 8)
                {
                    if (CSingleton<ClientRank>.Singleton.currMyRank <= 0 || CSingleton<ClientRank>.Singleton.currMyRank > CSingleton<ClientRank>.Singleton.GetRankLimit)
                    {
                        SelfHomeVal.SetActive(true);
                    }
                    else
                    {
                        SelfHomeVal.SetActive(false);
                    }
                }
                else
                {
                    SelfHomeVal.SetActive(false);
                }
                rankSelfHomeValueLbl.text = System.Convert.ToString(CSingleton<ClientRank>.Singleton.CurrMyHomeValue);
                rankItemDataList = CSingleton<ClientRank>.Singleton.CurrRowItemDataList;

                // Re-marks rows whose first player matches the shown role, so the selection
                // survives a page change; every row is assumed to have at least one player.
                for (int i = 0, count = rankItemDataList.Count; i < count; i++)
                {
                    if (CheckIsShowImageByRoleId(rankItemDataList[i].rowInfo.m_listPlayersInfo[0].m_Info.m_nRoleID))
                    {
                        rankItemDataList[i].isSelected = true;
                    }
                }

                nowDataCount = rankItemDataList.Count;
                // An empty page clears the shown model, which also resets currShowRoleId.
                if (nowDataCount <= 0)
                {
                    HideModel();
                }
                UICoroutine.uiCoroutine.StartCoroutine(ResetPanel(true));
            }

            // Tab 7 shows the lover tips and tab 5 the trumpet tips; every other tab hides both.
            if (currSelectIndex == 7)
            {
                LoverTips.SetActive(true);
            }
            else
            {
                LoverTips.SetActive(false);
            }

            if (currSelectIndex == 5)
            {
                TrumpetTips.SetActive(true);
            }
            else
            {
                TrumpetTips.SetActive(false);
            }

            // On tab 8 with zero rows the button is left in its previous state, not hidden.
            if (currSelectIndex != 8)
            {
                goUserHomeBtn.SetActive(false);
            }
            else
            {
                if (nowDataCount > 0)
                {
                    goUserHomeBtn.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Once a row is picked, later InitInfo calls receive false.
        /// </summary>
        private void SetStopefreshModel()
        {
            if (isRefreshModelWhenDrag)
            {
                isRefreshModelWhenDrag = false;
            }
        }

        /// <summary>
        /// Selection is by the first player's role ID, so every row with that ID is marked.
        /// currShowRoleId is updated, then all pooled cells redraw their backgrounds.
        /// </summary>
        private void RefreshCurrSelectItemState(RankItemData data, RankItem item)
        {
            SetStopefreshModel();
            for (int i = 0, count = rankItemDataList.Count; i < count; i++)
            {
                rankItemDataList[i].isSelected = rankItemDataList[i].rowInfo.m_listPlayersInfo[0].m_Info.m_nRoleID == data.rowInfo.m_listPlayersInfo[0].m_Info.m_nRoleID;
            }

            currShowRoleId = data.rowInfo.m_listPlayersInfo[0].m_Info.m_nRoleID;
            for (int i = 0, count = rankItemList.Count; i < count; i++)
            {
                rankItemList[i].RefreshItemBG();
            }
        }

        /// <summary>
        /// Always clears the previous model first. One player loads a single model, two load a
        /// couple; any other count shows nothing.
        /// </summary>
        private void ShowCharacterImage(CRankRowInfo info)
        {
            HideModel();
            if (info != null)
            {
                List<CRankPlayerInfo> listPlayer = info.m_listPlayersInfo;
                if (listPlayer.Count == 1) // 单人
                {
                    UICoroutine.uiCoroutine.StartCoroutine(ShowSingleModel(listPlayer[0]));
                    
                }
                else if (listPlayer.Count == 2) // 情侣
                {
                    if (m_animCouple == null)
                    {
                        m_animCouple = CachedGameObject.AddComponent<AnimationCouple>();
                    }
                    CRankPlayerInfo selfData = listPlayer[0], loverData = listPlayer[1];
                    List<ClientItemData> selfEquips = new List<ClientItemData>();
                    InitEquipData(selfData.m_ListEquip, ref selfEquips);
                    List<ClientItemData> loverEquips = new List<ClientItemData>();
                    InitEquipData(loverData.m_ListEquip, ref loverEquips);
                    // The done callback first unregisters itself, then rebuilds the couple with
                    // the used actions and points the texture control at the couple character.
                    CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(delegate
                    {
                        CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(null);
                        m_animCouple.Reset(
                            selfData.m_ModelID, selfEquips,
                            loverData.m_ModelID, loverEquips,
                            CSingleton<ClientCouple>.Singleton.UsedCoupleActions, delegate
                            {
                                characterTexCtrl.TargetPlayer = m_animCouple.Character;
                                characterTexCtrl.gameObject.SetActive(true);

                            }, false);
                    });
                }
            }
        }

        /// <summary>
        /// Waits until the load callback sets isLoad, then one more frame before showing the
        /// texture control.
        /// </summary>
        private IEnumerator ShowSingleModel(CRankPlayerInfo data)
        {
            if (data != null)
            {
                bool isLoad = false;
                List<ClientItemData> selfEquips = new List<ClientItemData>();
                selfEquips.Clear();
                InitEquipData(data.m_ListEquip, ref selfEquips);
                GUIModule.ShowUIPlayer(data.m_ModelID, selfEquips, (result) =>
                {
                    isLoad = true;
                    otherCharacter = result;

                    otherCharacter.CreateRoleCamera();
                    characterTexCtrl.TargetPlayer = otherCharacter;
                });
                while (!isLoad) yield return null;
                yield return null;
                characterTexCtrl.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Creates one item per ID, including repeated IDs; a null list leaves the output
        /// untouched.
        /// </summary>
        private void InitEquipData(List<uint> idList, ref List<ClientItemData> list)
        {
            if (idList != null && list != null)
            {
                list.Clear();
                for (int i = 0, imax = idList.Count; i < imax; i++)
                {
                    ClientItemData data = ClientItemData.CreateItem(idList[i]);
                    list.Add(data);
                }
            }
        }

        /// <summary>
        /// dic must not be null, since Keys is read before the list check. Each key becomes an item
        /// ID carrying its discolor value.
        /// </summary>
        private void InitEquipData(Dictionary<uint, ItemDiscolor> dic, ref List<ClientItemData> list)
        {
            var keys = dic.Keys;
            if (list != null )
            {
                list.Clear();
                foreach (var item in keys)
                {
                    ClientItemData data = ClientItemData.CreateItem(item);
                    data.itemDiscolor = dic[item];
                    list.Add(data);
                }
            }

        }

        /// <summary>
        /// Detaches the texture control before destroying the single and couple characters, and
        /// resets currShowRoleId to 0 so no row stays marked and the home visit sends nothing.
        /// </summary>
        private void HideModel()
        {
            characterTexCtrl.TargetPlayer = null;
            if (otherCharacter != null)
            {
                GUIModule.PlayerManager.DestroyUICharacter(otherCharacter.number);
                otherCharacter = null;
            }
            if (null != m_animCouple)
            {
                m_animCouple.DestroyUICharacter();
            }
            currShowRoleId = 0;
        }

        /// <summary>
        /// Public so rows, which get this window through InitInfo, can show a row's model.
        /// </summary>
        public void ShowModel(CRankRowInfo info)
        {
            ShowCharacterImage(info);
        }

        /// <summary>
        /// Set at drag start so SVDragFinished only pages for drags that began on the list.
        /// </summary>
        private bool isDrag = false;

        /// <summary>
        /// Does nothing until the stage camera exists. Keeps one Platform per rank type: a new type
        /// is created and added, a known one just re-shows its top UI on the given transform.
        /// </summary>
        private void CreatePaltformFlag(ERankType rankType, Transform platTran)
        {
            if (null != RankController.StageCam)
            {
                Platform plat = listPlatform.Find(s => s.rankType == rankType);
                if (plat == null)
                {
                    plat = new Platform();
                    plat.rankType = rankType;
                    plat.ShowPlatTopUI(RankController.StageCam, platTran);
                    listPlatform.Add(plat);
                }
                else
                {
                    plat.ShowPlatTopUI(RankController.StageCam, platTran);
                }
            }
        }

        /// <summary>
        /// Turns every platform's top UI on or off.
        /// </summary>
        private void ActivePaltformFlag(bool isopen)
        {
            int count = listPlatform.Count;
            if (count != 0)
            {
                for (int i = 0; i < count; i++)
                {
                    listPlatform[i].ActiveTopUI(isopen);
                }
            }
        }

        private bool CheckIsShowImageByRoleId(uint roleId)
        {
            return currShowRoleId == roleId;
        }

        /// <summary>
        /// Cells are prepared from the prefab only once. One frame passes before the scroll bar is
        /// zeroed and the item range set to nowDataCount; true resets the panel and children, false
        /// only child positions. The wait indicator spans the whole coroutine.
        /// </summary>
        private IEnumerator ResetPanel(bool isResetPanel)
        {
            UIMessageMgr.ShowMsgWait(true);
            if (!contentHelper.WasInitPrefab)
            {
                List<GameObject> objCellList = contentHelper.PrepareCell(itemPrefab);
                for (int i = 0, imax = objCellList.Count; i < imax; i++)
                {
                    RankItem itemRankCell = objCellList[i].GetComponent<RankItem>();
                    rankItemList.Add(itemRankCell);
                }
            }
            yield return null;
            contentHelper.SetScrollBarValue(0);
            contentHelper.SetItemRange(nowDataCount);
            if (isResetPanel)
            {
                contentHelper.ResetPanelAndClildPos();
            }
            else
            {
                contentHelper.ResetChildPositions();
            }
            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// minIndex is the data index and wrapIndex the pooled cell. With 20 rows, minIndex 20
        /// fails the check and the cell is left as it was.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            if (nowDataCount > minIndex)
            {
                rankItemList[wrapIndex].InitInfo(rankItemDataList[minIndex], (ERankType)(byte)currSelectIndex, isRefreshModelWhenDrag, this);
            }
        }

        private void SVDragStart()
        {
            originVec3 = contentSV.transform.localPosition;
            isDrag = true;
        }

        /// <summary>
        /// Near the top (scroll value at most 0.08) with the content moved down more than 0.2, the
        /// page goes back, clamped at 0. Near the bottom (at least 0.95) with a move under 0.2, it
        /// goes forward, clamped at totlaPages - 1: with 5 pages, page 4 becomes 5 and is clamped
        /// back to 4. Both branches request data even after clamping.
        /// </summary>
        private void SVDragFinished()
        {
            if (!isDrag) return;
            isDrag = false;
            newVec3 = contentSV.transform.localPosition;
            if (scrollBar.value <= 0.08f)
            {
                if ((originVec3.y - newVec3.y) > 0.2f)
                {
                    CSingleton<ClientRank>.Singleton.currPage--;
                    if (CSingleton<ClientRank>.Singleton.currPage <= 0)
                    {
                        CSingleton<ClientRank>.Singleton.currPage = 0;
                    }
                    GetCurrRankData();
                }
            }
            else if (scrollBar.value >= 0.95f)
            {
                if ((originVec3.y - newVec3.y) < 0.2f)
                {
                    CSingleton<ClientRank>.Singleton.currPage++;
                    if (CSingleton<ClientRank>.Singleton.currPage >= CSingleton<ClientRank>.Singleton.totlaPages)
                    {
                        CSingleton<ClientRank>.Singleton.currPage = CSingleton<ClientRank>.Singleton.totlaPages - 1;
                    }
                    GetCurrRankData();
                }
            }
        }

        /// <summary>
        /// Both checkboxes route through ShowInfoByRankTagType with their new value.
        /// </summary>
        private void OnChangeTotal(UICheckBox checkBox)
        {
            ShowInfoByRankTagType(ERankDetailType.ERankDetailType_Global, checkBox.value);
        }

        private void OnChangeWeek(UICheckBox checkBox)
        {
            ShowInfoByRankTagType(ERankDetailType.ERankDetailType_CurrentWeek, checkBox.value);
        }

        /// <summary>
        /// Platform info is cleared even when the box was unchecked, but only a checked box changes
        /// the detail type and reloads the current tab.
        /// </summary>
        private void ShowInfoByRankTagType(ERankDetailType tagType, bool isSelect)
        {

            ClearPlatformInfo();
            if (tagType == ERankDetailType.ERankDetailType_Global && isSelect)
            {
                CurrDetaiType = ERankDetailType.ERankDetailType_Global;
                OnChooseTagRank(currSelectIndex);
            }
            else if (tagType == ERankDetailType.ERankDetailType_CurrentWeek && isSelect)
            {
                CurrDetaiType = ERankDetailType.ERankDetailType_CurrentWeek;
                OnChooseTagRank(currSelectIndex);
            }
        }
    }
}
