/*
 * Runs the room lobby window, which shows a paged list of rooms as either a normal list filtered
 * by dance mode or a star-sign list filtered by boss, next to a 3D character preview. Showing the
 * window loads the background, picks the list through the tag manager, and calls ShowRoomListInfo.
 * That call resets paging, swaps the background and preview, and sends the enter-lobby message.
 * Update then re-requests the current page every 15 seconds, and RequestRoomListRes fills the room
 * items from the room client's cached brief list. Room entry, quick join and invitations go
 * through EnterRoom, failures come back through messenger callbacks, and hiding the window exits
 * the lobby and frees textures and preview characters.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using Modules.UI;
using Dance;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using NewPlayer;

namespace Modules.UI
{
    /// <summary>
    /// Lobby window; receives star-sign widget selections through OnSelect and hands itself to room
    /// items, the password panel and the search control.
    /// </summary>
    public class UI_LobbyWnd : UIWndBase, ILobbyFun
        , UI_ConstellationStarSignWidget.IHandler
    {
        /// <summary>
        /// Pool of star-sign buttons, reused by position in ResetStarSingButtons; it only grows,
        /// and extra widgets are hidden rather than destroyed.
        /// </summary>
        private List<UI_ConstellationStarSignWidget> m_starSigns = new List<UI_ConstellationStarSignWidget>();
        /// <summary>
        /// Which list is showing; it decides the filter RequestRoomList sends and the room type the
        /// create-room window is opened with.
        /// </summary>
        private CreateRoomType curRoomType = CreateRoomType.Normal;
        private ushort perPageMaxCount = 6;
        /// <summary>
        /// Rooms per page: it divides the server's total count into pages and caps how many room
        /// items are filled.
        /// </summary>
        private int perPageCount = 6;
        [SerializeField]
        private UITexture m_TxBG;
        [SerializeField]
        private GameObject m_DragScrollViewBg;
        [SerializeField]
        private UIScrollView m_UIScrollView;
        [SerializeField]
        private UI_RoomItem[] m_RoomItemArray;
        [SerializeField]
        private UICheckBox emptyRooms;
        [SerializeField]
        private GameObject modeSelectObj;
        [SerializeField]
        private TweenAlpha modeTweenAlpha;
        [SerializeField]
        private TweenScale modeTweenScale;
        [SerializeField]
        private UISprite arrowSp;
        [SerializeField]
        private UILabel modeLabel;
        [SerializeField]
        private GameObject m_CloseBtn;
        [SerializeField]
        private UICheckBox[] checkBoxArray;
        [SerializeField]
        private GameObject m_CreateRoomBtn;
        [SerializeField]
        private GameObject m_FindBtn;
        [SerializeField]
        private GameObject m_QuickJoin;
        [SerializeField]
        private UIInput m_Input;
        [SerializeField]
        private UI_RoomPwd m_UIRoomPwd;
        [SerializeField]
        private GameObject dropPreviewBtn;
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField]
        private UI_TagManager tagManager;
        [SerializeField]
        private GameObject m_BtnObjStarTag;
        [SerializeField]
        private UI_SearchRoomCtrl searchRoomCtrl;
        [SerializeField]
        private UISlider slider;
        [SerializeField]
        private GameObject m_starSignList;
        [SerializeField]
        private UI_ConstellationStarSignWidget m_starButtomTemplate;
        [SerializeField]
        private UIScrollView m_scrollStarButtons;
        [SerializeField]
        private UIGrid m_gridStarButtons;
        [SerializeField]
        private UIScrollBar m_starSignBar;
        [SerializeField]
        private GameObject BtnHelp;
        /// <summary>
        /// Currently highlighted star-sign widget. Its Config.f_BossID is the star-sign list
        /// filter. Where a boss is needed, a value of 0 (the extra "all" widget, or no selection)
        /// falls back to the current star sign.
        /// </summary>
        private UI_ConstellationStarSignWidget m_selectedStarSign;
        private TypewriterEffect twEf;
        /// <summary>
        /// Mode filter for the normal list; OnCheckBoxChange sets it and RequestRoomList sends it
        /// as an int.
        /// </summary>
        private eDanceGameMode showGameRoomModeList = eDanceGameMode.All;
        private bool isShowStarUI = false;
        /// <summary>
        /// Boss preview dressed in the boss equipment; it is kept and re-dressed when the selection
        /// changes.
        /// </summary>
        private UIPlayer mOtherCharacter;
        /// <summary>
        /// Preview of the player's own role, created once per showing and reused when switching
        /// back to the normal list.
        /// </summary>
        private UIPlayer mSelfCharacter;
        /// <summary>
        /// Background textures for the two lists; each is loaded once and reused until OnHideWnd
        /// destroys it.
        /// </summary>
        private ImageAssetItem imageAssetNormalItem;
        private ImageAssetItem imageAssetBossItem;

        /// <summary>
        /// Entry data: whether to open on the star-sign list, and, when isInviteEnter is set, which
        /// room and password to enter once the preview is ready.
        /// </summary>
        public class LobbyExtendData
        {
            public bool isStarSign;
            public bool isInviteEnter;
            public uint roomID;
            public string roomPwd;
        }

        /// <summary>
        /// Static, so a value set through SetExtendData before the window is shown is read by
        /// OnShowWnd; OnHideWnd clears it so an invite is not replayed on the next show.
        /// </summary>
        private static LobbyExtendData extendData;
        public static LobbyExtendData SetExtendData
        {
            set { extendData = value; }
        }

        /// <summary>
        /// Subscribes to room-list replies and to enter and quick-enter failures; RemoveMessage
        /// drops the same three listeners.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_GetRoomListRes>.AddListener(ClientRoom.m_StringResponceQuestLobby, RequestRoomListRes);
            Messenger<EEnterRoomRes>.AddListener(ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
            Messenger<EQuickEnterRoomRes>.AddListener(ClientRoom.str_CallbackQuickEnterRoomFail, QuickEnterRoomFailHandle);
            FuncOpenManager.Singleton.UIRegisterBtn(eFuncOpenKey.Constellation, m_BtnObjStarTag, LockUIType.Lobby);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_GetRoomListRes>.RemoveListener(ClientRoom.m_StringResponceQuestLobby, RequestRoomListRes);
            Messenger<EEnterRoomRes>.RemoveListener(ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
            Messenger<EQuickEnterRoomRes>.RemoveListener(ClientRoom.str_CallbackQuickEnterRoomFail, QuickEnterRoomFailHandle);
        }

        public override void ResetUIData()
        {

        }

        /// <summary>
        /// Hooks the vertical slide events for paging, rebuilds the star-sign buttons, then picks
        /// the list from ExData or the static extendData, defaulting to the normal list when
        /// neither is set. The tag index is set to match, and the rest of the setup runs in
        /// OnShowWndAsync.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            SlideInPage.slideDir = eSlideInPage.Vertical;
            SlideInPage.EvSlideUp += SlideBGUp;
            SlideInPage.EvSlideDown += SlideBGDown;
            ResetStarSingButtons();
            // ExData from the caller replaces any value given earlier through SetExtendData.
            if (wndData != null && wndData.ExData != null)
            {
                extendData = (LobbyExtendData)wndData.ExData;
                isShowStarUI = extendData.isStarSign;
            }
            if (extendData != null)
            {
                isShowStarUI = extendData.isStarSign;
            }
            else
            {
                isShowStarUI = false;
            }

            if (isShowStarUI)
            {
                tagManager.SetSelectedIndex(1);
            }
            else
            {
                tagManager.SetSelectedIndex(0);
            }
            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
        }

        /// <summary>
        /// Waits for the normal background to load before building the list. It then waits for the
        /// preview coroutine started by ShowRoomListInfo to set TargetPlayer, and only after that
        /// follows a pending invite.
        /// </summary>
        IEnumerator OnShowWndAsync()
        {
            ReadyShow = false;

            // OnHideWnd destroys and nulls this item, so each showing after a hide loads it again,
            // and this load callback is what sets ReadyShow.
            if (imageAssetNormalItem == null)
            {
                imageAssetNormalItem = new ImageAssetItem("UI_BG/", "BG_Mall", true);
                imageAssetNormalItem.Load(() =>
                {
                    m_TxBG.mainTexture = imageAssetNormalItem.TexObject;
                    ReadyShow = true;
                });
            }
            while (!ReadyShow)
            {
                yield return null;
            }

            ShowRoomListInfo(isShowStarUI);

            // TargetPlayer is set at the end of ShowBlurEffect or ShowBossModel, depending on
            // which list was chosen.
            while (m_CharacterCtrl.TargetPlayer == null)
            {
                yield return null;
            }
            if (extendData != null && extendData.isInviteEnter)
            {
                EnterRoom(extendData.roomID, extendData.roomPwd);
            }
        }

        /// <summary>
        /// Tag manager callback: index 1 is the star-sign list, and any other index is the normal
        /// list.
        /// </summary>
        private void OnChangeManager(int index)
        {
            ShowRoomListInfo(1 == index ? true : false);
        }

        /// <summary>
        /// Switches between the two lists. The mode and empty-room filters are shown only for the
        /// normal list. The first check box is forced on and its filter applied, the page goes back
        /// to 0, and the refresh timer is zeroed. Then the preview, background and buttons are
        /// swapped and the server is told which lobby is entered.
        /// </summary>
        void ShowRoomListInfo(bool isStar)
        {
            SetObjState(!isStar);
            checkBoxArray[0].value = true;
            OnCheckBoxChange(checkBoxArray[0]);
            currPage = 0;
            // Zeroing the timer makes Update call RequestRoomList on the next frame instead of
            // waiting up to 15 seconds.
            refreshTimeInterval = 0f;
            m_starSignList.SetActive(isStar);
            if (isStar)
            {
                curRoomType = CreateRoomType.StarSignRoom;
                ShowBossInfo();
            }
            else
            {
                curRoomType = CreateRoomType.Normal;
                UICoroutine.uiCoroutine.StartCoroutine(ShowBlurEffect());
            }

            if (isStar)
            {
                // The boss background is loaded once and reused; its callback only sets the
                // texture, unlike the load in OnShowWndAsync, which also sets ReadyShow.
                if (imageAssetBossItem == null)
                {
                    imageAssetBossItem = new ImageAssetItem("UI_BG/", "bg_lobby_boss", true);
                    imageAssetBossItem.Load(() =>
                    {
                        m_TxBG.mainTexture = imageAssetBossItem.TexObject;
                    });
                }
                else
                {
                    m_TxBG.mainTexture = imageAssetBossItem.TexObject;
                }
            }
            else
            {
                if (imageAssetNormalItem == null)
                {
                    imageAssetNormalItem = new ImageAssetItem("UI_BG/", "BG_Mall", true);
                    imageAssetNormalItem.Load(() =>
                    {
                        m_TxBG.mainTexture = imageAssetNormalItem.TexObject;
                    });
                }
                else
                {
                    m_TxBG.mainTexture = imageAssetNormalItem.TexObject;
                }
            }

            m_FindBtn.SetActive(!isStar);
            dropPreviewBtn.SetActive(isStar);

            CSingleton<ClientRoom>.Singleton.SendMsgEnterLobby(curRoomType);
        }

        /// <summary>
        /// Shows the player's own role in the preview under a wait indicator. The first call loads
        /// the model with the current cloth and leading spirit and waits for the load callback;
        /// later calls only move the role camera back to it.
        /// </summary>
        IEnumerator ShowBlurEffect()
        {
            UIMessageMgr.ShowMsgWait(true, string.Empty);
            if (mSelfCharacter == null)
            {
                m_CharacterCtrl.gameObject.SetActive(false);
                // Both preview cameras are destroyed before one is created for the target.
                DestroyRoleCam();
                bool isLoad = false;
                AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (result) =>
                {
                    isLoad = true;
                    mSelfCharacter = result;
                }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, true, true, true);
                while (!isLoad)
                {
                    yield return null;
                }
                // One more frame passes after the load callback before the role camera is created.
                yield return null;
                mSelfCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = mSelfCharacter;
                m_CharacterCtrl.gameObject.SetActive(true);
            }
            else
            {
                DestroyRoleCam();
                mSelfCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = mSelfCharacter;
            }
            UIMessageMgr.ShowMsgWait(false, string.Empty);
        }

        /// <summary>
        /// Either preview may still be null, so each one is checked before its camera is removed.
        /// </summary>
        void DestroyRoleCam()
        {
            if (mSelfCharacter != null)
            {
                mSelfCharacter.DestroyRoleCamera();
            }
            if (mOtherCharacter != null)
            {
                mOtherCharacter.DestroyRoleCamera();
            }
        }

        /// <summary>
        /// Resolves which boss to preview: the current star sign ID, replaced by the selected
        /// widget's f_BossID when that is non-zero, so the "all" widget shows the current one.
        /// Returns without changing the preview when the client has no data for that ID.
        /// </summary>
        void ShowBossInfo()
        {
            uint currentId = CSingleton<ClientStarSign>.Singleton.CurrStarSignID;
            if ((m_selectedStarSign != null) && (m_selectedStarSign.Config.f_BossID != 0u))
            {
                currentId = m_selectedStarSign.Config.f_BossID;
            }
            if (CSingleton<ClientStarSign>.Singleton.GetStarSignData(currentId) == null)
            {
                return;
            }

            // The boss config is looked up through the star-sign data's own f_BossID, not directly
            // through currentId.
            Item_t_star_sign_boss bossConfig = Config_t_star_sign_boss.Singleton.GetConfig(CSingleton<ClientStarSign>.Singleton.GetStarSignData(currentId).Config.f_BossID);

            List<ClientItemData> list = new List<ClientItemData>();
            // The equipment string depends on the role's sex and is a '|'-separated list of item
            // IDs; for example "101|102" yields two items. uint.Parse throws on any part that is
            // not a number.
            string[] bossModelID = (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Male) ? bossConfig.f_BossEquipM.Split('|') : bossConfig.f_f_BossEquipF.Split('|');

            for (int i = 0, len = bossModelID.Length; i < len; i++)
            {
                list.Add(ClientItemData.CreateItem(uint.Parse(bossModelID[i])));
            }

            UICoroutine.uiCoroutine.StartCoroutine(ShowBossModel(list));
        }

        /// <summary>
        /// Shows the boss preview in the given equipment under a wait indicator. The first time, it
        /// loads a model with the player's ModelID and no spirit; after that it re-dresses the
        /// existing model with ChangeAllCostumes.
        /// </summary>
        IEnumerator ShowBossModel(List<ClientItemData> listEquip)
        {
            UIMessageMgr.ShowMsgWait(true, string.Empty);
            DestroyRoleCam();
            if (mOtherCharacter == null)
            {
                m_CharacterCtrl.gameObject.SetActive(false);
                bool isLoad = false;
                AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, listEquip, (result) =>
                {
                    isLoad = true;
                    mOtherCharacter = result;
                }, null, false, true, true);
                while (!isLoad)
                {
                    yield return null;
                }
                yield return null;
                mOtherCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = mOtherCharacter;
                m_CharacterCtrl.gameObject.SetActive(true);
            }
            else
            {
                mOtherCharacter.ChangeAllCostumes(listEquip);
                mOtherCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = mOtherCharacter;
            }
            UIMessageMgr.ShowMsgWait(false, string.Empty);
        }

        /// <summary>
        /// Undoes OnShowWnd. It exits the lobby on the server, destroys both background items and
        /// preview characters, hides the room items, unhooks the slide events and clears the static
        /// extendData.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();

            CSingleton<ClientRoom>.Singleton.SendMsgExitLobby();

            if (imageAssetBossItem != null)
            {
                imageAssetBossItem.Destroy();
                imageAssetBossItem = null;
            }
            if (imageAssetNormalItem != null)
            {
                imageAssetNormalItem.Destroy();
                imageAssetNormalItem = null;
            }
            m_TxBG.mainTexture = null;

            if (mSelfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mSelfCharacter.number);
                mSelfCharacter = null;
            }
            if (mOtherCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(mOtherCharacter.number);
                mOtherCharacter = null;
            }

            m_CharacterCtrl.TargetPlayer = null;
            if (m_RoomItemArray != null)
            {
                for (int i = 0; i < m_RoomItemArray.Length; i++)
                {
                    UI_RoomItem item = m_RoomItemArray[i];
                    if (null != item)
                    {
                        item.HideItem();
                    }
                }
            }

            // OnShowWnd adds these handlers on every showing, so without this removal each show
            // would add another copy and a single slide would page several times.
            SlideInPage.slideDir = eSlideInPage.None;
            SlideInPage.EvSlideUp -= SlideBGUp;
            SlideInPage.EvSlideDown -= SlideBGDown;
            extendData = null;
        }

        /// <summary>
        /// Shows the empty-room check box (through its parent) and the mode selector only for the
        /// normal list.
        /// </summary>
        void SetObjState(bool state)
        {
            emptyRooms.transform.parent.gameObject.SetActive(state);
            modeSelectObj.SetActive(state);
        }

        /// <summary>
        /// Wires the buttons, tag manager and check boxes once when the window wakes; check-box
        /// handlers receive the box itself, so OnCheckBoxChange can read its mIndex.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            m_UIRoomPwd.m_LobbyWnd = this;
            searchRoomCtrl.lobbyWnd = this;

            UIEventListener.Get(m_CloseBtn).onClick = ClickGoBack;
            UIEventListener.Get(m_CreateRoomBtn).onClick = ClickCreateRoom;
            UIEventListener.Get(m_FindBtn).onClick = OnClickFindBtn;
            UIEventListener.Get(modeSelectObj).onClick = OnClickSelectMode;
            UIEventListener.Get(dropPreviewBtn).onClick = OnClickDropPreviewBtn;
            UIEventListener.Get(m_CharacterCtrl.gameObject).onClick = OnClickBoss;
            UIEventListener.Get(m_QuickJoin).onClick = OnClickQuickJoin;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;

            tagManager.onChooseHandle += OnChangeManager;
            if (checkBoxArray != null)
            {
                for (int i = 0; i < checkBoxArray.Length; i++)
                {
                    checkBoxArray[i].onChange = OnCheckBoxChange;
                }
                // Applies the first box's filter once so the mode label has text before any click.
                OnCheckBoxChange(checkBoxArray[0]);
            }
            emptyRooms.onChange = OnFindEmptyRoom;
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_select_room;
        }

        /// <summary>
        /// Next page on slide up. With 3 pages, currPage 2 becomes 3 and is clamped back to 2; with
        /// 0 pages, Math.Max keeps it at 0.
        /// </summary>
        void SlideBGUp()
        {
            // Paging is clamped between 0 and the last page before the request.
            currPage++;
            if (currPage >= totalPage)
            {
                currPage = Math.Max(totalPage - 1, 0);
            }

            RequestRoomList();
        }

        /// <summary>
        /// Previous page on slide down, never below 0.
        /// </summary>
        void SlideBGDown()
        {
            currPage--;
            if (currPage <= 0)
            {
                currPage = 0;
            }

            RequestRoomList();
        }

        /// <summary>
        /// Back button returns to the window recorded in PreUIID. The star-sign list handles the
        /// growth guide, task and constellation windows and otherwise closes; the normal list
        /// reopens any recorded window and closes when PreUIID is ui_Null.
        /// </summary>
        void ClickGoBack(GameObject go)
        {
            if (isShowStarUI)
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
                else if (PreUIID != UIFlag.ui_Null)
                {
                    UIManager.ShowUISync(PreUIID, UIFlag.none, false, null, UIID);
                }
                else if(PreUIID == UIFlag.ui_seven_days_of_battle)
                {
                    UIManager.ShowUISync(UIFlag.ui_seven_days_of_battle, UIFlag.none, false, null, UIID);
                }
                else if(PreUIID == UIFlag.ui_star_light)
                {
                    UIManager.ShowUISync(UIFlag.ui_star_light, UIFlag.none, false, null, UIID);
                }
                else
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Opens the create-room window with the current list's room type, so a room made from the
        /// star-sign list is a star-sign room.
        /// </summary>
        void ClickCreateRoom(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_create_room, UIFlag.none, false, new UI_CreateRoomWnd.Payload
            {
                createRoomType = curRoomType
            }, UIFlag.none);
        }

        /// <summary>
        /// Same request as ClickCreateRoom, exposed for room items.
        /// </summary>
        public void OnClickRoomItemBGHandle()
        {
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_create_room, UIFlag.none, false, new UI_CreateRoomWnd.Payload
            {
                createRoomType = curRoomType
            }, UIFlag.none);
        }

        public void OnClickFindBtn(GameObject go)
        {
            searchRoomCtrl.Show();
        }

        /// <summary>
        /// Starts entering a room: shows the wait indicator, tells the password panel which room is
        /// pending, then sends the request. Failures arrive at EnterRoomFailHandle, which hides the
        /// indicator.
        /// </summary>
        public void EnterRoom(uint roomId, string pwd)
        {
            UIMessageMgr.ShowMsgWait(true, string.Empty);
            m_UIRoomPwd.Prepare(roomId);
            CSingleton<ClientRoom>.Singleton.SendMsgEnterRoom(roomId, pwd);
        }

        void EnterRoomFailHandle(EEnterRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false, string.Empty);
            // A password-required failure opens the password panel, already prepared with the room
            // ID; any other result shows a tip localized by the enum's name.
            if (res == EEnterRoomRes.EEnterRoomRes_RequirePassword)
            {
                m_UIRoomPwd.gameObject.SetActive(true);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(res.ToString()));
            }
        }

        /// <summary>
        /// A quick join with no empty room opens the create-room window with the current room type
        /// instead; other results show an OK box localized by the enum's name.
        /// </summary>
        void QuickEnterRoomFailHandle(EQuickEnterRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false, string.Empty);
            if (res == EQuickEnterRoomRes.EQuickEnterRoomRes_NoEmptyRoom)
            {
                UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_create_room, UIFlag.none, false, new UI_CreateRoomWnd.Payload
                {
                    createRoomType = curRoomType
                }, UIFlag.none);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()), null, null);
            }
        }

        /// <summary>
        /// Zero-based current page and the page count, both overwritten by each server reply.
        /// </summary>
        int currPage = 0;
        int totalPage = 0;
        /// <summary>
        /// Seconds until the next automatic list request; setting it to 0 forces a request on the
        /// next Update.
        /// </summary>
        float refreshTimeInterval;

        /// <summary>
        /// Polls the room list: when the timer drops below 0 it is rearmed to 15 seconds and the
        /// current page is requested, so the list refreshes every 15 seconds while the component
        /// updates.
        /// </summary>
        void Update()
        {
            refreshTimeInterval -= Time.deltaTime;
            if (refreshTimeInterval < 0f)
            {
                refreshTimeInterval = 15f;
                RequestRoomList();
            }
        }

        /// <summary>
        /// Clamps currPage to the range 0 to totalPage and sends the request as a ushort page. The
        /// filter is the selected widget's boss ID (0 with no selection) on the star-sign list, or
        /// the mode enum as an int on the normal list.
        /// </summary>
        public void RequestRoomList()
        {
            if (currPage < 0)
            {
                currPage = 0;
            }

            if (currPage >= totalPage)
            {
                currPage = totalPage;
            }

            if (curRoomType == CreateRoomType.StarSignRoom)
            {
                uint starSignBossId = 0;
                if (m_selectedStarSign != null)
                {
                    starSignBossId = m_selectedStarSign.Config.f_BossID;
                }
                CSingleton<ClientRoom>.Singleton.SendMsgGetRoomList(true, (int)starSignBossId, (ushort)currPage);
            }
            else
            {
                CSingleton<ClientRoom>.Singleton.SendMsgGetRoomList(true, (int)showGameRoomModeList, (ushort)currPage);
            }
        }

        /// <summary>
        /// Handles the reply: takes the page from the message, derives the page count, sets the
        /// slider, and hides every room item. It then filters the client's cached brief list and
        /// fills items from its start.
        /// </summary>
        void RequestRoomListRes(GameMsg_S2C_GetRoomListRes msg)
        {
            if (m_RoomItemArray != null)
            {
                currPage = msg.m_nCurPage;
                // Pages round up: 13 rooms at 6 per page gives ceil(2.17) = 3 pages, and 0 rooms
                // gives 0.
                totalPage = (int)Math.Ceiling(1f * msg.m_nTotalCount / perPageCount);
                if (totalPage < 0)
                {
                    totalPage = 0;
                }

                if (totalPage == 0)
                {
                    slider.value = 0f;
                }
                else
                {
                    // The slider shows (page + 1) / pages, so page 1 of 3 gives 0.667; with no
                    // pages it is set to 0, which avoids dividing by zero.
                    slider.value = 1f * (currPage + 1) / totalPage;
                }
                for (int i = 0; i < m_RoomItemArray.Length; i++)
                {
                    if (null != m_RoomItemArray[i])
                    {
                        m_RoomItemArray[i].SetItemState(false);
                    }
                }

                // Room entries come from the room client's m_RoomBriefInfoList, while msg supplies
                // only the page and the total count.
                List<RoomBriefInfo> list = CSingleton<ClientRoom>.Singleton.m_RoomBriefInfoList;
                List<RoomBriefInfo> showList = new List<RoomBriefInfo>();
                byte male = 2;
                for (int i = 0, len = list.Count; i < len; i++)
                {
                    // The empty-room filter applies only to the normal list. It drops rooms
                    // already started, and drops full rooms unless some player sex entry equals
                    // male (2).
                    if (isFindEmptyRoom && curRoomType == CreateRoomType.Normal)
                    {
                        if (list[i].m_bStart) continue;

                        bool isFindMale = false;
                        for (int j = 0, jLen = list[i].m_listPlayerSex.Count; j < jLen; j++)
                        {
                            if (list[i].m_listPlayerSex[j] == male)
                            {
                                isFindMale = true;
                                break;
                            }
                        }

                        if (isFindMale == false && list[i].m_nCurCount == list[i].m_nCapacity) continue;
                    }

                    showList.Add(list[i]);
                }

                // At most perPageCount items are filled, so m_RoomItemArray needs at least that
                // many entries when the filtered list is that long. Filtering happens on the page
                // already returned, so a page can show fewer rooms.
                for (int i = 0, len = Mathf.Min(showList.Count, perPageCount); i < len; i++)
                {
                    m_RoomItemArray[i].InitRoom(showList[i], this, curRoomType);
                }
            }
            // Runs even when m_RoomItemArray is null.
            m_UIScrollView.ResetPosition();
        }

        /// <summary>
        /// Whether the mode panel is open; it flips on each click and when a mode is picked, and
        /// FinishTweenAnim reads it.
        /// </summary>
        bool isShowingModePanel = false;
        bool isFindEmptyRoom = false;

        /// <summary>
        /// Toggles the mode panel by playing both tweens forward to open it or in reverse to close
        /// it.
        /// </summary>
        void OnClickSelectMode(GameObject go)
        {
            if (!isShowingModePanel)
            {
                modeTweenAlpha.PlayForward();
                modeTweenScale.PlayForward();
            }
            else
            {
                modeTweenAlpha.PlayReverse();
                modeTweenScale.PlayReverse();
            }
            isShowingModePanel = !isShowingModePanel;
        }

        /// <summary>
        /// Flips the arrow vertically while the panel is open and restores it when the panel is
        /// closed.
        /// </summary>
        public void FinishTweenAnim()
        {
            if (isShowingModePanel)
            {
                arrowSp.transform.localScale = new Vector3(1f, -1f, 1f);
            }
            else
            {
                arrowSp.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        /// <summary>
        /// Maps the check box's mIndex to a mode filter (0 is all, then 1 to 5); any other index
        /// keeps the previous mode. It then updates the label, returns to page 0, forces a refresh
        /// on the next Update and closes the mode panel if it is open.
        /// </summary>
        void OnCheckBoxChange(UICheckBox checkBox)
        {
            switch (checkBox.mIndex)
            {
                case 0:
                    showGameRoomModeList = eDanceGameMode.All;
                    break;
                case 1:
                    showGameRoomModeList = eDanceGameMode.Bubble;
                    break;
                case 2:
                    showGameRoomModeList = eDanceGameMode.Audition;
                    break;
                case 3:
                    showGameRoomModeList = eDanceGameMode.Dynamic;
                    break;
                case 4:
                    showGameRoomModeList = eDanceGameMode.Track;
                    break;
                case 5:
                    showGameRoomModeList = eDanceGameMode.BurstAu;
                    break;
            }
            modeLabel.text = CSingleton<ClientRoom>.Singleton.GetModeNameByMode(showGameRoomModeList);
            currPage = 0;
            refreshTimeInterval = 0f;
            if (isShowingModePanel)
            {
                isShowingModePanel = !isShowingModePanel;
                modeTweenAlpha.PlayReverse();
                modeTweenScale.PlayReverse();
            }
        }

        /// <summary>
        /// Stores the empty-room flag and requests the list at once; the flag takes effect when
        /// RequestRoomListRes filters the reply.
        /// </summary>
        void OnFindEmptyRoom(UICheckBox checkBox)
        {
            isFindEmptyRoom = checkBox.value;
            RequestRoomList();
        }

        /// <summary>
        /// Opens a reward preview for the boss drop, using the selected boss ID, or the current
        /// star sign when none or "all" is selected. Returns when the client has no data. Only the
        /// first ID of the sex-specific '|'-separated drop string is used to find the drop's item
        /// list.
        /// </summary>
        void OnClickDropPreviewBtn(GameObject go)
        {
            uint curStarSign = m_selectedStarSign != null ? m_selectedStarSign.Config.f_BossID : 0;
            if (curStarSign == 0) curStarSign = CSingleton<ClientStarSign>.Singleton.CurrStarSignID;

            ClientStarSignData data = CSingleton<ClientStarSign>.Singleton.GetStarSignData(curStarSign);
            if (data == null)
            {
                return;
            }
            Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            Item_t_star_sign_boss cfg = Config_t_star_sign_boss.Singleton.GetConfig(data.Config.f_BossID);
            string boss = sex == Sex_Type.Male ? cfg.f_Fight_Boss_DropID_M : cfg.f_Fight_Boss_DropID_F;

            uint bossDropItemID = uint.Parse(boss.Split('|')[0]);
            Item_t_drop drop = Config_t_drop.Singleton.GetConfig(bossDropItemID);

            UI_ItemRewardPreviewWnd.Create(GameHelper.ParseItemList(drop.f_ItemId, false).ToArray());
        }

        /// <summary>
        /// Clicking the preview opens boss info only on the star-sign list, passing the selected
        /// boss ID or 0.
        /// </summary>
        void OnClickBoss(GameObject go)
        {
            if (curRoomType == CreateRoomType.StarSignRoom)
            {
                UIManager.ShowUISync(UIFlag.ui_constellation, UIFlag.ui_constellation_boss_info, UIFlag.none, false, m_selectedStarSign != null ? m_selectedStarSign.Config.f_BossID : 0, UIFlag.none);
            }
        }

        void OnClickQuickJoin(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, string.Empty);
            CSingleton<ClientRoom>.Singleton.SendMsgQuickEnterRoom();
        }

        void OnClickCommonListBtn(GameObject go)
        {
            ShowRoomListInfo(false);
        }

        void OnClickStarListBtn(GameObject go)
        {
            ShowRoomListInfo(true);
        }

        void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.DanceHall, UIFlag.none);
        }

        /// <summary>
        /// Enters a room from an invite. When the room's type differs from the current list, it
        /// first switches lists and syncs the tab, so curRoomType matches the room.
        /// </summary>
        public void InviteEnterRoom(RoomInviterInfo info)
        {
            if (curRoomType != (CreateRoomType)info.m_nRoomType)
            {
                ShowRoomListInfo(info.m_nRoomType == (byte)CreateRoomType.StarSignRoom ? true : false);
                if (info.m_nRoomType == (byte)CreateRoomType.StarSignRoom)
                {
                    tagManager.SetSelectedIndex(1);
                }
                else
                {
                    tagManager.SetSelectedIndex(0);
                }
            }
            EnterRoom(info.m_nRoomId, info.m_sRoomPwd);
        }

        /// <summary>
        /// Rebuilds the star-sign buttons from the config dictionary, reusing pooled widgets by
        /// position and cloning the template when the pool runs out. Right after the widget whose
        /// f_BossID equals the current star sign ID, an extra "all" widget with f_BossID 0 is
        /// inserted and selected, and selectedIdx records the count just past it.
        /// </summary>
        void ResetStarSingButtons()
        {
            var enumerator = Config_t_star_sign.Singleton.configDic.GetEnumerator();
            int count = 0;
            int selectedIdx = 0;
            while (enumerator.MoveNext())
            {
                var pair = enumerator.Current;
                UI_ConstellationStarSignWidget widget = null;
                if (count < m_starSigns.Count)
                {
                    widget = m_starSigns[count];
                }
                else
                {
                    widget = m_starButtomTemplate.Instantiate<UI_ConstellationStarSignWidget>(m_gridStarButtons.transform);
                    m_starSigns.Add(widget);
                }
                widget.Reset(m_scrollStarButtons, pair.Value, this, true);
                widget.Show = true;
                count++;
                if (pair.Value.f_BossID == CSingleton<ClientStarSign>.Singleton.CurrStarSignID)
                {
                    UI_ConstellationStarSignWidget widgetAll = null;
                    if (count < m_starSigns.Count)
                    {
                        widgetAll = m_starSigns[count];
                    }
                    else
                    {
                        widgetAll = m_starButtomTemplate.Instantiate<UI_ConstellationStarSignWidget>(m_gridStarButtons.transform);
                        m_starSigns.Add(widgetAll);
                    }
                    Item_t_star_sign dataAll = new Item_t_star_sign();
                    dataAll.f_BossID = 0;
                    dataAll.f_ResourceName = "all";
                    widgetAll.Reset(m_scrollStarButtons, dataAll, this, true);
                    widgetAll.Show = true;
                    count++;
                    widgetAll.SetSelectedState(true);
                    m_selectedStarSign = widgetAll;
                    selectedIdx = count;
                }
            }

            int lastCount = m_starSigns.Count;
            // Hides pooled widgets from index configDic.Count + 4 onward; widgets below that index
            // stay as they were.
            for (int i = Config_t_star_sign.Singleton.configDic.Count + 4; i < lastCount; i++)
            {
                m_starSigns[i].Show = false;
            }

            // Scrolls the bar toward the selection: with 12 widgets and selectedIdx 5, lastCount
            // becomes 9 and the bar is set to 3 / 9 ≈ 0.333. For selectedIdx 0 to 2, the bar is
            // left alone.
            if (selectedIdx > 2)
            {
                lastCount -= 3;
                m_starSignBar.value = (selectedIdx - 2) * (1f / lastCount);
            }
            // Lays out the grid again after the show and hide changes above.
            m_gridStarButtons.Reposition();
        }

        /// <summary>
        /// Widget callback; selection is driven by the widget itself.
        /// </summary>
        public void OnSelect(UI_ConstellationStarSignWidget self, Item_t_star_sign config)
        {
            SelectStarSign(self);
        }

        /// <summary>
        /// Re-selecting the current widget does nothing. Otherwise only the new widget is
        /// highlighted, the page returns to 0, its rooms are requested and the boss preview is
        /// updated.
        /// </summary>
        void SelectStarSign(UI_ConstellationStarSignWidget widget)
        {
            if (m_selectedStarSign == widget)
            {
                return;
            }
            m_selectedStarSign = widget;
            for (int i = 0; i < m_starSigns.Count; i++)
            {
                var w = m_starSigns[i];
                w.SetSelectedState(widget == w);
            }
            currPage = 0;
            RequestRoomList();
            ShowBossInfo();
        }
    }
}
