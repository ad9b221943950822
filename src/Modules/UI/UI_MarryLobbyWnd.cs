/*
 * Runs the marriage-room lobby. On show it enters the server lobby for marriage rooms and requests
 * a paged room list, and each response fills a fixed set of room cells; vertical swipes move
 * between pages. For an unmarried player it checks progress toward creating a room: having a
 * partner, intimacy level against a configured minimum, and ring state. It then shows either a
 * "done" marker or a shortcut button for each goal, and CreateNewRoom repeats these checks in the
 * same order. Window data carrying a room id and password makes the lobby enter that room on its
 * own shortly after the first list arrives. Entry failures open the password popup or show a
 * message, and hiding exits the lobby and releases the loaded textures.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Common.Messenger;
using UnityEngine.UI;
using ClientData;
using UnityGMClient.MessageStruct;
using Common;
using UnityGMClient.Protocol;
using UnityGMClient.Utility;
using Common.Data;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_MarryLobbyWnd : UIWndBase, ILobbyFun
    {
        /// <summary>
        /// Passed as window data to have the lobby enter this room on its own once its first room
        /// list response arrives.
        /// </summary>
        public class MarryLobbyExtendData
        {
            public uint roomId;
            public string roomPwd;
        }

        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private UITexture txBG;
        [SerializeField]
        private UITexture txPhotoFrame;
        [SerializeField]
        private UITexture txSelfIcon;
        [SerializeField]
        private UITexture txPartnerIcon;
        [SerializeField]
        private GameObject marriedObj;
        [SerializeField]
        private GameObject spinsterhoodObj;
        [SerializeField]
        private UILabel lblSelfName;
        [SerializeField]
        private UILabel lblPartnerName;
        [SerializeField]
        private UIScrollView roomListView;
        [SerializeField]
        private UISlider roomSlider;
        [SerializeField]
        private UICheckBox emptyRooms;
        [SerializeField]
        private UI_Cell_MarryRoomInfo[] roomCells;
        [SerializeField]
        private GameObject btnCreateRoom;
        [SerializeField]
        private GameObject btnQuickEnter;
        [SerializeField]
        private GameObject btnFindRoom;
        [SerializeField]
        private UI_SearchRoomCtrl searchRoomCtrl;
        [SerializeField]
        private UI_RoomPwd uiRoomPwd;

        [SerializeField]
        private GameObject btnFindLovers;
        [SerializeField]
        private GameObject btnHoistingIntimacy;
        [SerializeField]
        private GameObject btnBuyRing;                      // 购买戒指
        [SerializeField]
        private GameObject btnPutonRing;                    // 佩戴戒指
        [SerializeField]
        private GameObject[] targetEnoughObjs;
        [SerializeField]
        private UILabel lblLoverLevelTarget;
        /// <summary>
        /// Only a default; OnShowWnd overwrites it from system config entry 99 before it is used.
        /// </summary>
        private int needLoverLevel = 1;

        private ImageAssetItem bgAsset;
        private ImageAssetItem photoFrameAsset;
        /// <summary>
        /// One-shot flag: set on show when window data is present and cleared by the first room
        /// list response.
        /// </summary>
        private bool isAutoEnter;
        private MarryLobbyExtendData extendData;

        private bool isEnoughTarget1;                       // 情侣是否完成
        private bool isEnoughTarget2;                       // 情缘等级是否完成
        private bool isEnoughTarget3;                       // 戒指是否完成
        private bool isEquipedUsedRing;                     // 佩戴的戒指是否已使用
        private bool isEnoughTarget4;                       // 戒指包裹中是否有未使用的
        /// <summary>
        /// Computed only for an unmarried player who has couple info; otherwise it keeps its
        /// previous value.
        /// </summary>
        private uint intimacyLevel;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_marry_lobby;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // The password popup and search control hold a reference back to this window; it is
            // set once at awake, before either can be shown.
            uiRoomPwd.m_LobbyWnd = this;
            searchRoomCtrl.lobbyWnd = this;

            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;

            UIEventListener.Get(btnCreateRoom).onClick = OnClickBtnCreateMarryRoom;
            UIEventListener.Get(btnQuickEnter).onClick = OnClickBtnQuickEnterRoom;
            UIEventListener.Get(btnFindRoom).onClick = OnClickBtnFindRoom;
            emptyRooms.onChange = OnFindEmptyRoom;

            UIEventListener.Get(btnFindLovers).onClick = OnClickBtnGoFindLovers;
            UIEventListener.Get(btnHoistingIntimacy).onClick = OnClickBtnGoHoistingIntimacy;
            UIEventListener.Get(btnBuyRing).onClick = OnClickBtnGoBuyRing;
            UIEventListener.Get(btnPutonRing).onClick = OnClickBtnGoPutonRing;

            // 安全处理
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right,
                new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_LC"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_RC"), ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // RemoveMessage must remove exactly these listener pairs, or a hidden lobby would keep
            // reacting to room list and entry-failure messages.
            Messenger<GameMsg_S2C_GetRoomListRes>.AddListener(ClientData.ClientRoom.m_StringResponceQuestLobby, RequestRoomListRes);
            Messenger<EEnterRoomRes>.AddListener(ClientData.ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_GetRoomListRes>.RemoveListener(ClientData.ClientRoom.m_StringResponceQuestLobby, RequestRoomListRes);
            Messenger<EEnterRoomRes>.RemoveListener(ClientData.ClientRoom.str_CallbackEnterRoomFail, EnterRoomFailHandle);
        }

        public override void ResetUIData()
        {
            // Hides the create-room window together with the lobby.
            UIManager.HideUIWnd(m_UIID, UIFlag.ui_create_marry_room);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Paired with SendMsgExitLobby in OnHideWnd.
            CSingleton<ClientRoom>.Singleton.SendMsgEnterLobby(CreateRoomType.MarryRoom);
            SlideInPage.slideDir = eSlideInPage.Vertical;
            // Subscribed here and unsubscribed in OnHideWnd; without the removal, each later
            // showing would add another handler and one swipe would request pages more than once.
            SlideInPage.EvSlideUp += SlideBGUp;
            SlideInPage.EvSlideDown += SlideBGDown;
            // The goal flags are reset on every show so results from an earlier showing, such as a
            // ring since removed, do not carry over.
            isEnoughTarget1 = false;
            isEnoughTarget2 = false;
            isEnoughTarget3 = false;
            isEnoughTarget4 = false;
            isEquipedUsedRing = false;
            // int.Parse throws if the config value is not an integer; the value also feeds the
            // level-goal label and the create-room message.
            needLoverLevel = int.Parse(Config_t_system_config.Singleton.GetConfig(99).f_value);
            lblLoverLevelTarget.text = string.Format(Localization.Get("情缘等级 >={0}"), needLoverLevel);

            for (int i = 0, iMax = roomCells.Length; i < iMax; i++)
            {
                // Cells are cleared first, so old rooms are not shown while the new list request
                // is pending.
                roomCells[i].InitRoom(null, this);
            }
            searchRoomCtrl.Hide();

            // 加载底图
            bgAsset = new ImageAssetItem("UI_BG/", "BG_MarryLobby");
            bgAsset.Load(delegate
            {
                txBG.mainTexture = bgAsset.TexObject;
            });
            // 已婚/未婚            
            if (!CSingleton<ClientCouple>.Singleton.IsMarried)
            {
                // Unmarried branch: shows the progress panel with the player's own name and photo,
                // then works out the goal flags.
                spinsterhoodObj.SetActive(true);
                lblSelfName.text = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
                lblSelfName.color = MarryCommonDef.GetLoversNameColor(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex);
                // 加载头像 - 自己
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                     CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex, delegate (PhotoItem _data)
                     {
                         txSelfIcon.mainTexture = _data.texture;
                     });

                // 解决未开始逻辑以前内存中缓存的clientCouple数据
                if (CSingleton<ClientCouple>.Singleton.CoupleInfo != null)
                {
                    // Having couple info counts as having a partner (goal 1), and the partner's
                    // name and photo are shown.
                    isEnoughTarget1 = true;
                    lblPartnerName.cachedGameObject.SetActive(true);

                    uint partnerId = 0;
                    // If TryGetCoupleId fails, partnerId stays 0 and is still used for the name
                    // lookup and the photo request.
                    CSingleton<ClientCouple>.Singleton.CoupleInfo.TryGetCoupleId(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, out partnerId);
                    string partner;
                    CSingleton<ClientCouple>.Singleton.CoupleInfo.TryGetName(partnerId, out partner);
                    lblPartnerName.text = partner;
                    lblPartnerName.color = MarryCommonDef.GetLoversNameColor(CSingleton<ClientCouple>.Singleton.GetLoverSexType);

                    // 加载头像 - 伴侣
                    PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, partnerId,
                            CSingleton<ClientCouple>.Singleton.GetLoverSexType, delegate (PhotoItem _data)
                    {
                        txPartnerIcon.mainTexture = _data.texture;
                    });

                    uint nextLevelNeedExp;
                    uint nextLevelMinExp;
                    uint intimacyExperience = CSingleton<ClientCouple>.Singleton.CoupleInfo.m_nIntimacy;
                    // The level is derived from the stored intimacy experience. With
                    // needLoverLevel 3, a level of 3 or more meets goal 2, while level 2 leaves
                    // the "raise intimacy" button showing.
                    intimacyLevel = UI_CoupleInfo.CalcIntimacyLevel(intimacyExperience, out nextLevelNeedExp, out nextLevelMinExp);
                    if (intimacyLevel >= needLoverLevel)
                    {
                        isEnoughTarget2 = true;
                    }
                }
                else
                {
                    lblPartnerName.cachedGameObject.SetActive(false);
                }

                // Ring goals: with a ring equipped, goal 3 holds unless that ring has already been
                // used for a marriage; with none equipped, goal 4 records whether the bag holds
                // any unused ring.
                var ringList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfSpecial(ItemBagFilter_Special.Ring);
                if (CSingleton<ClientItem>.Singleton.IsEquipCurrTypeEquip(ItemCloth_3rdType.Ring))
                {
                    // Only the first ring marked as equipped is checked, and the loop stops there
                    // either way. If no ring in the list is marked equipped, goal 3 stays true.
                    isEnoughTarget3 = true;
                    // 仅仅需要遍历已经装备的戒指即可，因为已经装备的戒指只能包含1个
                    for (int i = 0; i < ringList.Count; i++)
                    {
                        // 已经装备的戒指
                        if (ringList[i].IsEquiped)
                        {
                            if (CSingleton<ClientCouple>.Singleton.HasUsedRing(ringList[i].SingleID))
                            {
                                // 有1个已经结婚
                                isEquipedUsedRing = true;
                                isEnoughTarget3 = false;
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < ringList.Count; i++)
                    {
                        // Stops at the first unused ring; one is enough to offer the put-on
                        // shortcut.
                        if (!CSingleton<ClientCouple>.Singleton.HasUsedRing(ringList[i].SingleID))
                        {
                            isEnoughTarget4 = true;
                            break;
                        }
                    }
                }

                // targetEnoughObjs needs at least three entries. Example: no ring equipped but an
                // unused one in the bag gives goal 3 false and goal 4 true, so "put on ring" shows
                // and "buy ring" hides. An equipped, already-used ring leaves both false, so "buy
                // ring" shows.
                btnFindLovers.SetActive(!isEnoughTarget1);
                targetEnoughObjs[0].SetActive(isEnoughTarget1);
                btnHoistingIntimacy.SetActive(!isEnoughTarget2);
                targetEnoughObjs[1].SetActive(isEnoughTarget2);
                btnBuyRing.SetActive(!isEnoughTarget3 && !isEnoughTarget4);
                btnPutonRing.SetActive(!isEnoughTarget3 && isEnoughTarget4);
                targetEnoughObjs[2].SetActive(isEnoughTarget3);
            }
            else
            {
                // Married branch: the progress panel is hidden and a photo frame is loaded
                // instead; the goal flags stay false.
                spinsterhoodObj.SetActive(false);
                photoFrameAsset = new ImageAssetItem("UI_BG/", "BG_Marry_1");
                photoFrameAsset.Load(delegate
                {
                    txPhotoFrame.mainTexture = photoFrameAsset.TexObject;
                });
            }

            // 请求房间列表
            RequestRoomList();

            // ExData must be a MarryLobbyExtendData. The room is not entered here but after the
            // first room list response, so the list request above goes out first.
            if (wndData.ExData != null)
            {
                isAutoEnter = true;
                extendData = (MarryLobbyExtendData)wndData.ExData;
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Leaves the server lobby entered in OnShowWnd.
            CSingleton<ClientRoom>.Singleton.SendMsgExitLobby();
            SlideInPage.EvSlideUp -= SlideBGUp;
            SlideInPage.EvSlideDown -= SlideBGDown;

            // Textures are cleared before their assets are destroyed, and the references are
            // nulled so a repeated hide does nothing.
            if (bgAsset != null)
            {
                txBG.mainTexture = null;
                bgAsset.Destroy();
                bgAsset = null;
            }

            if (photoFrameAsset != null)
            {
                txPhotoFrame.mainTexture = null;
                photoFrameAsset.Destroy();
                photoFrameAsset = null;
            }
            // Head icons are cleared so the next showing does not briefly show the previous faces
            // while new photos load.
            txSelfIcon.mainTexture = null;
            txPartnerIcon.mainTexture = null;
        }

        private void OnFindEmptyRoom(UICheckBox checkBox)
        {
            isFindEmptyRoom = checkBox.value;
        }

        private void SlideBGUp()
        {
            // Swiping up requests the next page, clamped to at most totalPage - 1.
            currPage++;
            // Example: with totalPage 3 and currPage 2, the page becomes 3 and is clamped back to
            // 2. With totalPage 0 it becomes -1, and RequestRoomList then raises it to 0.
            if (currPage >= totalPage)
            {
                currPage = totalPage - 1;
            }
            RequestRoomList();
        }

        private void SlideBGDown()
        {
            // Swiping down never goes below the first page.
            currPage--;
            if (currPage <= 0)
            {
                currPage = 0;
            }
            RequestRoomList();
        }

        // 小于等于0为第1页
        private int currPage;
        /// <summary>
        /// Known only after a room list response; it is 0 before the first one.
        /// </summary>
        private int totalPage;
        /// <summary>
        /// Page size used on the client to turn the server's total room count into a page count.
        /// </summary>
        ushort perPageMaxCount = 6;
        private bool isFindEmptyRoom;

        public void RequestRoomList()
        {
            // Clamps the page to the range 0..totalPage. Before any response totalPage is 0, so
            // the first request is always for page 0.
            if (currPage < 0)
                currPage = 0;
            if (currPage >= totalPage)
                currPage = totalPage;

            // The page number is sent as a ushort; the clamp above keeps it non-negative.
            CSingleton<ClientRoom>.Singleton.SendMsgGetRoomList(true, 0, (ushort)(currPage));
        }

        private void RequestRoomListRes(GameMsg_S2C_GetRoomListRes msg)
        {
            // The server's page number replaces the local one, so a clamped or rejected page
            // request still leaves the lobby in step with what was returned.
            currPage = msg.m_nCurPage;
            // Example: 13 rooms at 6 per page gives ceil(2.17) = 3 pages. On page index 1 the
            // slider shows (1 + 1) / 3 ≈ 0.67, and on the last page it reaches 1.
            totalPage = (int)Math.Ceiling(1f * msg.m_nTotalCount / perPageMaxCount);
            if (totalPage < 0) { totalPage = 0; }
            if (totalPage == 0)
            {
                roomSlider.value = 0;
            }
            else
            {
                roomSlider.value = 1f * (currPage + 1) / totalPage;
            }

            // Cells past the returned room count are cleared. If more rooms are returned than
            // there are cells, the extras are not shown.
            int count = msg.m_RoomInfoList.Count;
            for (int i = 0, iMax = roomCells.Length; i < iMax; i++)
            {
                if (i < count)
                {
                    roomCells[i].InitRoom(msg.m_RoomInfoList[i], this);
                }
                else
                {
                    roomCells[i].InitRoom(null, this);
                }
            }
            roomListView.ResetPosition();

            // The flag is cleared at once so later list responses, such as swipe paging, do not
            // enter again. The entry waits one second behind a wait indicator, called by method
            // name through Invoke.
            if (isAutoEnter)
            {
                UIMessageMgr.ShowMsgWait(true, "");
                isAutoEnter = false;
                Invoke("InvokeEnterRoom", 1f);
            }
        }

        private void InvokeEnterRoom()
        {
            // Closes the wait indicator opened before the delay; EnterRoom then opens its own.
            UIMessageMgr.ShowMsgWait(false, "");
            EnterRoom(extendData.roomId, extendData.roomPwd);
        }

        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
            // When the lobby was opened from the task window, closing it reopens that window.
            if (PreUIID == UIFlag.ui_task)
                UIManager.ShowUISync(UIFlag.ui_task, null);
        }

        private void OnClickBtnCreateMarryRoom(GameObject go)
        {
            CreateNewRoom();
        }

        private void OnClickBtnQuickEnterRoom(GameObject go)
        {

        }

        private void OnClickBtnFindRoom(GameObject go)
        {
            searchRoomCtrl.Show();
        }

        public void EnterRoom(uint roomId, string pwd)
        {
            // The wait indicator and the marry-room flag are undone in EnterRoomFailHandle if
            // entry fails.
            UIMessageMgr.ShowMsgWait(true, "");
            CSingleton<ClientRoom>.Singleton.IsEnterMarryRoom = true;
            // Gives the room id to the password popup before sending, because a password-required
            // failure arrives only as an enum value with no room id.
            uiRoomPwd.Prepare(roomId);
            CSingleton<ClientRoom>.Singleton.SendMsgEnterRoom(roomId, pwd);
        }

        // 都是正常流程
        public void CreateNewRoom()
        {
            // 已婚，不能创建房间
            if (CSingleton<ClientCouple>.Singleton.IsMarried)
            {
                // The checks run in order (married, partner, intimacy level, ring), and the first
                // one that fails shows its message and stops. This uses the flags computed in
                // OnShowWnd, so a married player is stopped here before the goal flags are read.
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您已结婚，不能创建房间。"), null, null);
                return;
            }
            // 未婚，检查是否有情侣
            if (!isEnoughTarget1)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("您还未有情侣，不能创建房间。"), null, null);
                return;
            }

            // 情侣有，检查情缘等级是否满足开启婚房的最低标准
            if (!isEnoughTarget2)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(
                    string.Format(Localization.Get("创建房间，需要{0}级的情缘等级。"), needLoverLevel.ToString()), null, null);
                return;
            }

            // 情缘等级满足条件，检查戒指是否满足开启婚房的标准
            if (!isEnoughTarget3)
            {
                // An equipped ring that has already been used always leads to the buy shortcut.
                // Otherwise an unused ring in the bag offers the put-on shortcut, and no usable
                // ring offers buying; each shortcut runs from the message box's OK callback.
                if (isEquipedUsedRing)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("当前佩戴的戒指已经使用过，请重新购买！"),
                        delegate
                        {
                            OnClickBtnGoBuyRing(null);
                        }, null);
                    return;
                }
                else
                {
                    if (isEnoughTarget4)
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("创建房间，需要佩戴戒指，是否前去佩戴？"),
                            delegate
                            {
                                OnClickBtnGoPutonRing(null);
                            }, null);
                        return;
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("创建房间，需要佩戴戒指，是否前去购买？"),
                            delegate
                            {
                                OnClickBtnGoBuyRing(null);
                            }, null);
                        return;
                    }
                }
            }
            // All goals are met, so the create-room window opens for the marriage room type.
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_create_marry_room, UIFlag.none, false, CreateRoomType.MarryRoom);
        }

        private void EnterRoomFailHandle(EEnterRoomRes res)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            CSingleton<ClientRoom>.Singleton.IsEnterMarryRoom = false;
            // A password prompt only needs the popup shown, since EnterRoom already gave it the
            // room id. Any other result is shown as the localized text keyed by the enum's name.
            if (res == EEnterRoomRes.EEnterRoomRes_RequirePassword)
            {
                // 请求房间密码
                uiRoomPwd.gameObject.SetActive(true);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(res.ToString()), null, null);
            }
        }

        private void OnClickBtnGoFindLovers(GameObject go)
        {
            UI_PersonalInfoNewWnd.Content cont = new UI_PersonalInfoNewWnd.Content
            {
                SelectedTag = UI_PersonalInfoNewWnd.TagType.Couple,
                SelectedSettingTag = UISettingCtrl.TagType.BaseSetting,
            };
            // Opens personal info on the couple tab, with the lobby as the window to return to.
            UI_PersonalInfoNewWnd.Create(UIFlag.ui_marry_lobby, cont, UIFlag.ui_marry_lobby);
        }

        private void OnClickBtnGoHoistingIntimacy(GameObject go)
        {
            // Raising intimacy needs a partner first, so without one only a short tip is shown.
            if (!isEnoughTarget1)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请先寻找情侣。"));
                return;
            }
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("情侣共舞可提升情缘等级！"), null, null);
        }

        private void OnClickBtnGoBuyRing(GameObject go)
        {
            // Opens the bag window on its mall page, returning to the lobby afterwards.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_mall, UIFlag.ui_marry_lobby, false, null, UIFlag.ui_marry_lobby);
        }

        private void OnClickBtnGoPutonRing(GameObject go)
        {
            // Same as the buy shortcut, but opens the bag page itself so a ring already owned can
            // be put on.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_bag, UIFlag.ui_marry_lobby, false, null, UIFlag.ui_marry_lobby);
        }
    }
}
