/*
 * Runs the world-chat strip of the HUD. It shows a pooled, scrolling list of recent chat lines
 * from ClientChat. It shows a horn banner for world-channel messages, which hides itself after
 * five unscaled seconds. It also holds a row of notification buttons that RefrieshPos lays out
 * right to left whenever one appears or disappears. RegisterMessage and RemoveMessage must
 * subscribe and unsubscribe the same Messenger keys and ClientMaster events. Chat rows, emoji
 * symbols and stickers come from queues, which are refilled on recycle. OnShowWnd starts a
 * five-second repeating check that decides whether the travel-world button is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityGMClient;
using ClientData;
using Common;
using Room;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using Common.Interface;
using Realtime.MMVoice;
using Protocol;
using System.Linq;
using System;
using System.Text;
using UnityGMClient.Network;
using Common.Coroutine;


namespace Modules.UI 
{
    public class UI_WorldChat_Ctrl : UIWndBase,ILittleRedPointable
    {
        /// <summary>
        /// Channel picker popup. The channel-list button opens it, and it is hidden again every
        /// time this window is shown or hidden.
        /// </summary>
        [SerializeField]
        UI_Chat_ChannelList m_ChannelList;
        /// <summary>
        /// Background tween of the strip. The expand button plays it forward or in reverse, and its
        /// GameObject is also the click target that opens the full chat window.
        /// </summary>
        [SerializeField]
        TweenHeight m_ThBG;
        [SerializeField]
        GameObject m_BtnOpenMusicBox;
        /// <summary>
        /// Unlike the other Half_* values, RefrieshPos subtracts this one from the row's Y, not
        /// from the X cursor.
        /// </summary>
        [SerializeField]
        float Half_MusicBoxWidth;
        [SerializeField]
        GameObject m_BtnNewMail;
        /// <summary>
        /// Half the horizontal footprint of a notification button. RefrieshPos moves its X cursor
        /// left by one half before placing a button and by the other half after, so neighbouring
        /// buttons sit edge to edge.
        /// </summary>
        [SerializeField]
        float Half_NewMailWidth;
        [SerializeField]
        GameObject m_BtnLoveLetter;
        /// <summary>
        /// RefrieshPos checks this icon's activeSelf, not the button's, to decide whether the
        /// love-letter button takes a slot. The red pocket button and its icon below work the same
        /// way.
        /// </summary>
        [SerializeField]
        GameObject m_BtnLoveLetterIcon;
        [SerializeField]
        float Half_LoveLetterWidth;
        [SerializeField]
        GameObject m_BtnRedPocket;
        [SerializeField]
        GameObject m_BtnRedPocketIcon;
        [SerializeField]
        float Half_RedPocketWidth;
        /// <summary>
        /// Travel-world event button. RefreshTravelWorldOpenHideState turns it on or off, and
        /// RefrieshPos places it only while isActiveAndEnabled is true.
        /// </summary>
        [SerializeField]
        TravelWorldActivityListerner TravelWorldPlane;
        [SerializeField]
        float Half_TravelWorldPlaneWidth;
        [SerializeField]
        GameObject m_BtnDGQuickApply;
        [SerializeField]
        float Half_DGQuickApplyWidth;
        /// <summary>
        /// Shown while ClientFamily reports a pending applicant. Clicking it walks through the
        /// applicants one message box at a time.
        /// </summary>
        [SerializeField]
        GameObject m_BtnRecvFamilyApply;
        [SerializeField]
        float Half_RecvFamilyWidth;
        /// <summary>
        /// The three master buttons are null-checked wherever they are used, so the window still
        /// works when they are left unassigned.
        /// </summary>
        [SerializeField]
        GameObject m_BtnRecvMasterApply;
        [SerializeField]
        float Half_RecvMasterWidth;
        [SerializeField]
        GameObject m_BtnRecvMasterInvite;
        [SerializeField]
        GameObject m_BtnRecvMasterMail;
        [SerializeField]
        float Half_RecvMasterMailWidth;
        [SerializeField]
        GameObject m_BtnExpand;
        [SerializeField]
        GameObject m_BtnChannelList;
        /// <summary>
        /// InitWndOnStart toggles this template on and off once.
        /// </summary>
        [SerializeField]
        GameObject m_PrefabCell;
        /// <summary>
        /// Templates instantiated under m_SymbolRoot when the symbol or sticker pool is empty.
        /// m_SymbolRoot is also where recycled cells are parked.
        /// </summary>
        [SerializeField]
        GameObject m_PrefabSymbol;
        [SerializeField]
        GameObject m_PrefabSticker;
        [SerializeField]
        GameObject m_SymbolRoot;

        [SerializeField]
        UIScrollView m_View;

        [SerializeField]
        UILabel m_LblPrivateInfoCount;

        [SerializeField]
        UILabel m_LblGroupInfoCount;

        [SerializeField]
        GameObject m_ObjPrivateCountNode;

        [SerializeField]
        GameObject m_BtnPrivate;
        [SerializeField]
        GameObject m_BtnGroup;
        [SerializeField]
        GameObject m_BtnVoiceWorld;
        [SerializeField]
        GameObject m_BtnVoicUnion;
        [SerializeField]
        UISprite m_SpriteHornBG;
        [SerializeField]
        UILabel m_LabelHornContent;
        /// <summary>
        /// Free symbol and sticker cells waiting for reuse. The two lists below hold the cells
        /// currently attached to the horn label, so they can be hidden and returned before the next
        /// banner is built.
        /// </summary>
        Queue<UI_Cell_ChatSymbol> m_SymbolPools = new Queue<UI_Cell_ChatSymbol>();
        Queue<UI_Cell_ChatSticker> m_StickerPools = new Queue<UI_Cell_ChatSticker>();
        List<UI_Cell_ChatSymbol> m_HornSymbolList = new List<UI_Cell_ChatSymbol>();
        List<UI_Cell_ChatSticker> m_HornStickerList = new List<UI_Cell_ChatSticker>();
        [SerializeField]
        UIScrollView m_HornView;
        [SerializeField]
        UISprite m_Sp_Exp;
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UISprite m_PlayerSex;
        [SerializeField]
        private UILabel m_LabelName;


        /// <summary>
        /// Seconds a horn banner stays up before Update hides it. Each new world message restarts
        /// the count.
        /// </summary>
        private float m_MaxShowTime = 5.0f;

        private ChatInfo m_ChatInfo;

        /// <summary>
        /// Free chat row cells for dynamicFlexibleSizeScrollView, handed out by GetChatItemCtrl and
        /// refilled by RecycleChatInfoCell.
        /// </summary>
        Queue<UI_Cell_WorldChat> chatItemPools = new Queue<UI_Cell_WorldChat>();

        /// <summary>
        /// VIP icon attached to the horn name label. It is created for the first VIP sender; after
        /// that it is only given a new level, and non-VIP senders set it to level 0.
        /// </summary>
        UI_VIPIcon m_vipIcon;

        EffectAssetItem m_mysticShopAsset;
        Transform m_mysticShopEffect;

        /// <summary>
        /// Messenger keys and a room extend tag shared with other code. Str_RefreshActivityPos and
        /// Str_DGQuickApplyShowOrHide are subscribed in RegisterMessage, and OpenPlayerApplyUI is
        /// passed when entering the dance-group room.
        /// </summary>
        public static string OpenPlayerApplyUI = "OpenPlayerApplyUI";
        public static string Str_RefreshActivityPos = "Str_RefreshActivityPos";
        public static string Str_TravelWorldOpenOrHide = "Str_TravelWorldOpenOrHide";
        public static string Str_DGQuickApplyShowOrHide = "Str_DGQuickApplyShowOrHide";

        /// <summary>
        /// Prepended to the horn sender's name only for VIP senders. It leaves blank width at the
        /// start of the label, where the VIP icon is attached.
        /// </summary>
        private static string StrVipSpace = @"　　　";
        private static string StrColon = " ：";
        #region Audio

        [SerializeField]
        GameObject voiceCtrlNode;
        [SerializeField]
        UISprite m_SPK;
        [SerializeField]
        UISprite m_Mic;
        [SerializeField]
        GameObject worldUnionNode;
        /// <summary>
        /// Speaker and microphone toggles. SetBGMState lowers the background music to a third while
        /// either one is on.
        /// </summary>
        bool isOpenSPK = true;
        bool isOpenMIC = false;

        #endregion
        [SerializeField]
        protected UISprite btnOptimize;
        [SerializeField]
        UISprite btnHide;
        
        [SerializeField]
        Transform m_PanelParent;
        [SerializeField]
        GameObject m_Root;

        [SerializeField] GameObject m_Panel_2;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_world_chat_ctrl;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // Activating and at once deactivating the template lets Unity run its Awake the first
            // time while leaving it hidden.
            m_PrefabCell.SetActive(true);
            m_PrefabCell.SetActive(false);
            // The quick-apply button starts hidden, and the family button is synced to
            // ClientFamily before any broadcast arrives.
            ShowDGQuickApplyHandle(false);
            RecvFamilyApplyHandle();
            
        }
        /// <summary>
        /// Count labels for the three master buttons. They are written even while their button is
        /// hidden.
        /// </summary>
        [SerializeField] UILabel masterApplyRedPointCount;
        [SerializeField] UILabel masterInviteRedPointCount;
        [SerializeField] UILabel masterMailRedPointCount;
        /// <summary>
        /// 注册消息
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Every AddListener here has a matching RemoveListener in RemoveMessage with the same
            // key, type arguments and handler, so keep the two lists in step when adding a
            // subscription.
            Messenger<ChatInfo, bool>.AddListener("OnRefreshChat", OnRefreshChatInfo);
            Messenger<long>.AddListener("OnMailReceiveNew", OnMailReceiveNew);
            Messenger.AddListener("OnMailClicked", OnMailClicked);
            Messenger<List<RewardItemElem>>.AddListener("Str_OnOpenPackageResHandle", OnOpenPackageResHandle);
            Messenger.AddListener("InitRealVoiceMsgState", InitRealVoiceMsgState);
            Messenger.AddListener("RefreshWorldChatTips", RefreshPriveInfoTips);
            Messenger.AddListener("RefreshWorldGroupChatTips", RefreshGroupInfoTips);

            Messenger<bool>.AddListener("IsShowGodBlessUI", RefreshMusicBtnStatus);
            // This broadcast triggers a full rebuild of the chat list through ShowChatInfo.
            Messenger.AddListener("ClearnTotlaScreen", ShowChatInfo);

            Messenger.AddListener(Str_RefreshActivityPos, RefrieshPos);
            Messenger<bool>.AddListener(Str_DGQuickApplyShowOrHide, ShowDGQuickApplyHandle);

            Messenger.AddListener(ClientFamily.strRecvFamilyApplyRes, RecvFamilyApplyHandle);

            Messenger<PhotoItem>.AddListener("OnHeadIconChange", OnHeadIconChange);
            Messenger.AddListener("OnRefreshExp", OnRefreshRoleExp);
            Messenger<bool>.AddListener("IsShowFishUI", RefreshRootStatus);

            Messenger<bool>.AddListener("ShowWorldChatShowState", ShowWorldChatShowState);
            
            // These are C# events on the ClientMaster singleton. RemoveMessage detaches each one
            // with -=, which only works because the handlers are method groups rather than inline
            // lambdas.
            CSingleton<ClientMaster>.Singleton.MasterInfoRes += OnMasterInfoRes;
            CSingleton<ClientMaster>.Singleton.SyncMasterBaseInfo += SyncMasterBaseInfo;
            CSingleton<ClientMaster>.Singleton.NotifyGiftInvalid += NotifyGiftInvalid;
            CSingleton<ClientMaster>.Singleton.NotifyReceiveGift += RefreshMasterGiftCount;
            CSingleton<ClientMaster>.Singleton.GetMasterMailRewardRes += GetMasterMailRewardRes;
            
            CSingleton<ClientMaster>.Singleton.ReplyApplyRes += ReplyApplyRes;
            // Apply and cancel-apply both end in NotifyApply, which recomputes the button from the
            // current apply map.
            CSingleton<ClientMaster>.Singleton.NotifyApply += NotifyApply;
            CSingleton<ClientMaster>.Singleton.NotifyCancelApply += NotifyApply;

            // Invites, apprentice replies, invalid apprentices and base-info syncs all lead to
            // NotifyBeInvited.
            CSingleton<ClientMaster>.Singleton.NotifyBeInvited += NotifyBeInvited;
            CSingleton<ClientMaster>.Singleton.ReplyApprenticeRes += ReplyApprenticeRes;
            CSingleton<ClientMaster>.Singleton.NotifyApprentInvalid += NotifyApprentInvalid;

            

        }

        /// <summary>
        /// 反注消息
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<ChatInfo, bool>.RemoveListener("OnRefreshChat", OnRefreshChatInfo);
            Messenger<long>.RemoveListener("OnMailReceiveNew", OnMailReceiveNew);
            Messenger.RemoveListener("OnMailClicked", OnMailClicked);
            Messenger<List<RewardItemElem>>.RemoveListener("Str_OnOpenPackageResHandle", OnOpenPackageResHandle);
            Messenger.RemoveListener("InitRealVoiceMsgState", InitRealVoiceMsgState);
            Messenger.RemoveListener("RefreshWorldChatTips", RefreshPriveInfoTips);
            Messenger.RemoveListener("RefreshWorldGroupChatTips", RefreshGroupInfoTips);
            Messenger<bool>.RemoveListener("IsShowGodBlessUI", RefreshMusicBtnStatus);
            Messenger.RemoveListener("ClearnTotlaScreen", ShowChatInfo);
            Messenger.RemoveListener(Str_RefreshActivityPos, RefrieshPos);
            Messenger<bool>.RemoveListener(Str_DGQuickApplyShowOrHide, ShowDGQuickApplyHandle);
            Messenger.RemoveListener(ClientFamily.strRecvFamilyApplyRes, RecvFamilyApplyHandle);
            Messenger<PhotoItem>.RemoveListener("OnHeadIconChange", OnHeadIconChange);
            Messenger.RemoveListener("OnRefreshExp", OnRefreshRoleExp);
            Messenger<bool>.RemoveListener("IsShowFishUI", RefreshRootStatus);
            Messenger<bool>.RemoveListener("ShowWorldChatShowState", ShowWorldChatShowState);

            // This must detach the same handlers attached in RegisterMessage. Otherwise the
            // singleton keeps a reference to this window and keeps calling it.
            CSingleton<ClientMaster>.Singleton.MasterInfoRes -= OnMasterInfoRes;
            CSingleton<ClientMaster>.Singleton.SyncMasterBaseInfo -= SyncMasterBaseInfo;
            CSingleton<ClientMaster>.Singleton.NotifyGiftInvalid -= NotifyGiftInvalid;
            CSingleton<ClientMaster>.Singleton.NotifyReceiveGift -= RefreshMasterGiftCount;
            CSingleton<ClientMaster>.Singleton.GetMasterMailRewardRes -= GetMasterMailRewardRes;
            
            CSingleton<ClientMaster>.Singleton.ReplyApplyRes -= ReplyApplyRes;
            CSingleton<ClientMaster>.Singleton.NotifyApply -= NotifyApply;
            CSingleton<ClientMaster>.Singleton.NotifyCancelApply -= NotifyApply;

            CSingleton<ClientMaster>.Singleton.NotifyBeInvited -= NotifyBeInvited;
            CSingleton<ClientMaster>.Singleton.ReplyApprenticeRes -= ReplyApprenticeRes;
            CSingleton<ClientMaster>.Singleton.NotifyApprentInvalid -= NotifyApprentInvalid;
        }


        /// <summary>
        /// 初始化窗体
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // The strip always starts collapsed. OnClickBtnExpand flips this flag on each click.
            m_IsExpand = false;
            UIEventListener.Get(m_BtnExpand).onClick = OnClickBtnExpand;
            UIEventListener.Get(m_BtnChannelList).onClick = OnClickBtnChannelList;
            // Tapping the background of the strip opens the full chat window.
            UIEventListener.Get(m_ThBG.gameObject).onClick = OnClickOpenChatWnd;

            UIEventListener.Get(m_BtnVoiceWorld).onPress = OnPressBtnVoiceWorld;
            UIEventListener.Get(m_BtnVoiceWorld).onDrag = OnDragBtnVoice;

            UIEventListener.Get(m_BtnVoicUnion).onPress = OnPressBtnVoiceUnion;
            UIEventListener.Get(m_BtnVoicUnion).onDrag = OnDragBtnVoice;

            UIEventListener.Get(m_BtnPrivate).onClick = OnClickBtnPrivate;
            UIEventListener.Get(m_BtnGroup).onClick = OnClickBtnGroup;

            UIEventListener.Get(m_SPK.cachedGameObject).onClick = OnClickSPKBtn;
            UIEventListener.Get(m_Mic.cachedGameObject).onClick = OnClickMICBtn;

            UIEventListener.Get(m_BtnOpenMusicBox).onClick = ClickOpenMusicBox;

            UIEventListener.Get(m_BtnNewMail).onClick = ClickNewMail;

            UIEventListener.Get(btnOptimize.cachedGameObject).onClick = OnClickBtnOptimize;

            UIEventListener.Get(btnHide.cachedGameObject).onClick = OnClickBtnHide;

            UIEventListener.Get(m_BtnDGQuickApply).onClick = ClickDGQucickApply;

            UIEventListener.Get(m_BtnRecvFamilyApply).onClick = ClickBtnRecvFamilyApply;

            // Master buttons may be unassigned, so they are bound only when present. The apply and
            // invite buttons share ClickBtnRecvMasterApply, which picks what to show from
            // HasMaster.
            if (m_BtnRecvMasterApply != null)
            {
                UIEventListener.Get(m_BtnRecvMasterApply).onClick = ClickBtnRecvMasterApply;
            }
            if (m_BtnRecvMasterInvite != null)
            {
                UIEventListener.Get(m_BtnRecvMasterInvite).onClick = ClickBtnRecvMasterApply;
            }
            if (m_BtnRecvMasterMail != null)
            {
                UIEventListener.Get(m_BtnRecvMasterMail).onClick = ClickBtnRecvMasterMail;
            }

            #region 3.0改版

            // The scroll view borrows and returns row cells through these callbacks. Pooling of
            // chat rows lives in this class, while layout lives in the scroll view.
            dynamicFlexibleSizeScrollView.recycleChatInfoCell = RecycleChatInfoCell;
            dynamicFlexibleSizeScrollView.recycleAllChatInfoCell = RecycleAllChatInfoCell;
            dynamicFlexibleSizeScrollView.getItemCtrl = GetChatItemCtrl;

            dynamicFlexibleSizeScrollView.onInitItem = OnInitItem;
            dynamicFlexibleSizeScrollView.onHideAllItem = OnHideAllItem;

            // Keeps the bottom-left and top-right anchors inside the device safe area on the left
            // and right edges.
            SafeArea.AddComponent(this.transform.Find("Panel_2/Anchor_BL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(this.transform.Find("Panel_2/Anchor_TR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);       

            #endregion
        }

        /// <summary>
        /// 重置界面显示
        /// </summary>
        public override void ResetUIData()
        {
            // Re-reads the unread counts so the private and group badges match ClientChat.
            RefreshPriveInfoTips();
            RefreshGroupInfoTips();
        }
        [SerializeField]
        UI_Cell_Chat_GodBless_New cell_Chat_GodBless;
        /// <summary>
        /// 刷新界面显示
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            
            // Inside a Japan or Hawaii room the music box button is turned off; in other rooms its
            // state is left as it is.
            if (Common.AppInterface.RoomModule.GetRoom()!=null)
            {
                if (Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Japan || Common.AppInterface.RoomModule.GetRoom().EModel == eRoomModel.Hawaii)
                {
                    m_BtnOpenMusicBox.SetActive(false);
                }
            }
            // When ExData is present it is read as ChatCtrlExtend and decides the voice controls,
            // the cloth-optimise toggle and the hide button. Without it, all three stay off.
            if (wndData.ExData != null)
            {
                ChatCtrlExtend extend = wndData.ExData as ChatCtrlExtend;
                SetVoiceBtnNodeState(extend.isOpenVoice);
                if (extend.isOpenOptimize)
                {
                    btnOptimize.cachedGameObject.SetActive(true);
                    RefreshBtnOptimize();
                }
                else
                {
                    btnOptimize.cachedGameObject.SetActive(false);
                }

                btnHide.cachedGameObject.SetActive(extend.isOpenHideBtn);
            }
            else
            {
                SetVoiceBtnNodeState(false);
                btnOptimize.cachedGameObject.SetActive(false);
                btnHide.cachedGameObject.SetActive(false);
            }
            
            // The mail button mirrors ClientMail's pending flag each time the window is shown.
            m_BtnNewMail.SetActive(CSingleton<ClientMail>.Singleton.IsGetNewMail);
            m_ChannelList.Hide();
            ShowChatInfo();
            m_SpriteHornBG.cachedGameObject.SetActive(false);
            // Tweens on the voice buttons are stopped. The two voice buttons and the private badge
            // are then reset to y = 110, the same resting height HideHornContent uses for the
            // voice buttons.
            TweenPosition tp = m_BtnVoiceWorld.GetComponent<TweenPosition>();
            if (tp != null)
            {
                tp.enabled = false;
            }
            tp = m_BtnVoicUnion.GetComponent<TweenPosition>();
            if (tp != null)
            {
                tp.enabled = false;
            }
            Vector3 v3;
            v3 = m_BtnVoiceWorld.transform.localPosition;
            v3.y = 110;
            m_BtnVoiceWorld.transform.localPosition = v3;
            v3 = m_BtnVoicUnion.transform.localPosition;
            v3.y = 110;
            m_BtnVoicUnion.transform.localPosition = v3;
            v3 = m_BtnPrivate.transform.localPosition;
            v3.y = 110;
            m_BtnPrivate.transform.localPosition = v3;
            RefreshPriveInfoTips();
            RefreshGroupInfoTips();

            HideHornContent();
            
            // IsInvoking stops a second repeat from being stacked each time the window is shown.
            // The check runs at once and then every 5 seconds.
            if (!IsInvoking("RefreshTravelWorldOpenHideState"))
            {
                InvokeRepeating("RefreshTravelWorldOpenHideState", 0, 5);
            }

            RefrieshPos();

            


            // The master buttons are resynced from ClientMaster. Passing null to ReplyApplyRes
            // hides the apply button until OnMasterInfoRes supplies real data.
            RefreshMasterGiftCount();
            NotifyBeInvited();
            ReplyApplyRes(null);

        }

        /// <summary>
        /// 显示聊天信息
        /// </summary>
        void ShowChatInfo()
        {
            // Returns every live row to the pool before rebuilding, so ShowAllItems starts from an
            // empty view.
            dynamicFlexibleSizeScrollView.RecycleAllChatInfoCell();
            List<ChatInfo> totalList = new List<ChatInfo>();
            totalList.Clear();

            // Copies the Total-tag list minus the channels the player has hidden. The source list
            // from ClientChat is not modified.
            List<ChatInfo> totalInfoList = CSingleton<ClientChat>.Singleton.GetChatInfoByTag(eChatTagType.Total);
            for (int i = 0, count = totalInfoList.Count; i < count; i++)
            {
                if (CSingleton<ClientChat>.Singleton.CheckChannelHide(totalInfoList[i].Channel))
                    continue;
                totalList.Add(totalInfoList[i]);
            }
            if (null != dynamicFlexibleSizeScrollView)
            {
                dynamicFlexibleSizeScrollView.isBigHorn = false;
                dynamicFlexibleSizeScrollView.currChatTag = eChatTagType.Total;
                dynamicFlexibleSizeScrollView.ShowAllItems(totalList);
            }
        }

        /// <summary>
        /// Each time the GameObject is enabled, the scroll view snaps back to its start position.
        /// </summary>
        void OnEnable()
        {
            m_View.ResetPosition();
        }

        /// <summary>
        /// 隐藏窗体
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            m_ChannelList.Hide();
        }

        /// <summary>
        /// 获取表情资源
        /// </summary>
        /// <returns></returns>
        public UI_Cell_ChatSymbol GetSymbolCell()
        {
            // Takes from the pool first. Only an empty queue makes a new cell from the prefab
            // under m_SymbolRoot.
            if (m_SymbolPools.Count > 0)
                return m_SymbolPools.Dequeue();
            else
            {
                GameObject go = NGUITools.AddChild(m_SymbolRoot, m_PrefabSymbol);
                return go.GetComponent<UI_Cell_ChatSymbol>();
            }
        }

        /// <summary>
        /// 回收表情资源
        /// </summary>
        /// <param name="cell"></param>
        public void RecycleSymbolCell(UI_Cell_ChatSymbol cell)
        {
            // Cells are parked under the shared root at the origin but are not deactivated here.
            // Callers call Hide first, as the horn code does.
            cell.cachedTransform.parent = m_SymbolRoot.transform;
            cell.cachedTransform.localPosition = Vector3.zero;
            m_SymbolPools.Enqueue(cell);
        }

        /// <summary>
        /// 获取表情资源
        /// </summary>
        /// <returns></returns>
        public UI_Cell_ChatSticker GetStickerCell()
        {
            // Same pooling rule as GetSymbolCell, using the sticker prefab and queue.
            if (m_StickerPools.Count > 0)
                return m_StickerPools.Dequeue();
            else
            {
                GameObject go = NGUITools.AddChild(m_SymbolRoot, m_PrefabSticker);
                return go.GetComponent<UI_Cell_ChatSticker>();
            }
        }

        /// <summary>
        /// 回收表情资源
        /// </summary>
        /// <param name="cell"></param>
        public void RecycleStickerCell(UI_Cell_ChatSticker cell)
        {
            cell.cachedTransform.parent = m_SymbolRoot.transform;
            cell.cachedTransform.localPosition = Vector3.zero;
            m_StickerPools.Enqueue(cell);
        }
        /// <summary>
        /// 是否展开
        /// </summary>
        bool m_IsExpand;

        /// <summary>
        /// 扩展 按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickBtnExpand(GameObject go)
        {
            // Expanding lets the list grow to 144 units and rotates the arrow to 180 degrees.
            // Collapsing restores 54 units and 0 degrees. The flag flips after either branch, so
            // clicks alternate.
            if (!m_IsExpand)
            {
                dynamicFlexibleSizeScrollView.MaxHeight = 144;
                m_ThBG.PlayForward();
                TweenRotation.Begin(m_BtnExpand, 0.2f, Quaternion.Euler(new Vector3(0f, 0f, 180f)));
            }
            else
            {
                dynamicFlexibleSizeScrollView.MaxHeight = 54;
                m_ThBG.PlayReverse();
                TweenRotation.Begin(m_BtnExpand, 0.2f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
            }
            m_IsExpand = !m_IsExpand;
        }

        /// <summary>
        /// 点击打开频道列表
        /// </summary>
        /// <param name="go"></param>
        void OnClickBtnChannelList(GameObject go)
        {
            m_ChannelList.Show();
        }

        /// <summary>
        /// 打开聊天窗体
        /// </summary>
        /// <param name="go"></param>
        void OnClickOpenChatWnd(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat, UIFlag.ui_world, false, null);
        }

        /// <summary>
        /// Opens private chat with the last entry of ClientChat's private role list. With an empty
        /// list the click does nothing.
        /// </summary>
        void OnClickBtnPrivate(GameObject go)
        {
            // 打开悄悄话界面
            List<PrivChatInfo> list = CSingleton<ClientChat>.Singleton.GetPrivRoleInfo();
            if (list.Count > 0)
            {
                PrivChatInfo info = list[list.Count - 1];
                ChatParam param = new ChatParam(info.m_RoleID, info.m_Name, info.m_VipLevel, info.m_bHideVIP, info.m_Sex, false);
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat, UIFlag.none, false, param);
            }

        }

        void OnClickBtnGroup(GameObject go)
        {
            // Group chat opens only while there are unread group messages.
            if (CSingleton<ClientChat>.Singleton.GroupChatTipsCount > 0 )
            {
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat, UIFlag.none, false, eChatTagType.Group);
            }
        }

        void OnPressBtnVoiceWorld(GameObject go, bool isPress)
        {
            return;
        }

        void OnDragBtnVoice(GameObject go, Vector2 delta)
        {
            return;
        }

        void OnPressBtnVoiceUnion(GameObject go, bool isPress)
        {
            // Outside a dance group, releasing the union voice button shows the join prompt.
            // Pressing it alone shows nothing.
            if (!CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
            {
                if (!isPress) UIMessageMgr.ShowMessageTipsById("DanceGroup_Join");
                return;
            }
            return;
        }

        /// <summary>
        /// 刷新聊天信息
        /// </summary>
        void OnRefreshChatInfo(ChatInfo info,bool isAutoPlay)
        {
            // World-channel messages refresh the horn banner even when that channel is hidden from
            // the list, because the hide check comes after this.
            if (info.Channel == eChatChannel.World)
            {
                ShowHornContent(info); //更新喇叭显示
            }

            if (CSingleton<ClientChat>.Singleton.CheckChannelHide(info.Channel))
                return;

            // The new message is added as a single row. The whole list is rebuilt from ClientChat
            // only when the view isn't locked or when the local player sent the message.
            if (null != dynamicFlexibleSizeScrollView)
            {
                dynamicFlexibleSizeScrollView.isBigHorn = false;
                dynamicFlexibleSizeScrollView.currChatTag = eChatTagType.Total;
                dynamicFlexibleSizeScrollView.ShowSingleItem(info, true);
                if (!dynamicFlexibleSizeScrollView.isLock || info.IsSenderSelf)
                {
                    ShowChatInfo();
                }
            }

            return;
        }

        public void OpenPlayerBoard(UInt32 roleID,string chatContent)
		{
            // A role ID of 0 is ignored, so no player board opens.
            if(roleID == 0)
                return;
            UI_Chat_PlayerBoardWnd.CreateUI(roleID, UIFlag.ui_world, chatContent);
        }

        #region 喇叭Content

        public void ShowHornContent(ChatInfo info)
        {
            // Cells from the previous banner are hidden and returned to their pools before the new
            // banner is laid out.
            for (int i = 0, count = m_HornSymbolList.Count; i < count; i++)
            {
                m_HornSymbolList[i].Hide();
                RecycleSymbolCell(m_HornSymbolList[i]);
            }
            m_HornSymbolList.Clear();

            for (int i = 0, count = m_HornStickerList.Count; i < count; i++)
            {
                m_HornStickerList[i].Hide();
                RecycleStickerCell(m_HornStickerList[i]);
            }
            m_HornStickerList.Clear();

            // The voice buttons are raised to y = 220 while the banner is up. HideHornContent puts
            // them back at 110.
            m_BtnVoicUnion.transform.localPosition = new Vector3(-105, 220, 0);
            m_BtnVoiceWorld.transform.localPosition = new Vector3(-179, 220, 0);

            // The horn background is turned on only for HornType 1. Other types leave it as it
            // was, and HideHornContent turns it off.
            if (info.HornType == 1)
            {
                m_SpriteHornBG.cachedGameObject.SetActive(true);
            }


            bool isVoice = info.IsVoice;

            List<SymbolInfo> symbolList = new List<SymbolInfo>();
            List<StickerInfo> stickerList = new List<StickerInfo>();

            StringBuilder nameSb = new StringBuilder();
            StringBuilder valueSb = new StringBuilder();

            // When the sender is the local player, VIP padding depends on ClientPlayer's VIP
            // level. For anyone else it depends on the message's IsVIP flag.
            if (info.IsSenderSelf )
            {
                if(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel > 0)
                {
                    nameSb.Append(StrVipSpace);
                }
            }
            else if (info.IsVIP)
            {
                nameSb.Append(StrVipSpace);
            }

            nameSb.Append(info.SenderRoleName);
            // The closing colour tag is appended at the end and the sex-indexed opening colour is
            // inserted at the front. The label text is therefore colour, padding, name, then the
            // closing tag.
            int n = nameSb.Length;
            nameSb.Insert(n, ChatCommonDef.BBColorBlack);
            nameSb.Insert(0, ChatCommonDef.NameColor_World[(byte)info.SenderRoleSex]);

            m_LabelName.text = nameSb.ToString();
            // The same builder is reused for the message body. Voice messages leave it empty.
            nameSb.Clear();

            if (!isVoice)
            {
                nameSb.Append(info.OriginContent);
            }

            string srcStr = nameSb.ToString();
            string tempStr = "";
            // When sensitive words are found, srcStr comes back through ref in its filtered form
            // and replaces the body.
            bool haveSensitiveWords = FilterSensitiveWords.IsContainSensitiveWords(ref srcStr, out tempStr);

            if (haveSensitiveWords)
            {
                nameSb.Remove(0, nameSb.Length);
                nameSb.Append(srcStr);
            }

            // Voice and text use different layout routines, and both write the final label text
            // into valueSb. The text routine also fills symbolList and stickerList with positions
            // for inline emoji.
            if (isVoice)
            {
                ChatCommonDef.CalculateVoiceMgsSize(m_LabelHornContent, info.IsSenderSelf, nameSb.ToString(), ref valueSb);
            }
            else
            {
                ChatCommonDef.CalculateSymbolSize(m_LabelHornContent, nameSb.ToString(), ref symbolList, ref stickerList, ref valueSb, true);
            }


            // If layout dropped a first line, every symbol is moved up by one NGUI line height so
            // it stays lined up with the shifted text.
            if (ChatCommonDef.RemoveFirstLine(ref valueSb))
            {
                for (int i = 0, count = symbolList.Count; i < count; i++)
                {
                    symbolList[i].pos.y += NGUIText.finalLineHeight;
                }
            }

            // The sender's head photo loads through a callback into OnHeadIconChange. The local
            // player's server ID is passed for the lookup.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.SenderRoleID, info.SenderRoleSex, (_data) =>OnHeadIconChange(_data));

            // The experience bar reads the local player's role from ClientPlayer, not the message
            // sender's.
            OnRefreshRoleExp();

            Sex_Type sex = info.SenderRoleSex;
            ShowSex(sex);

            ShowPlayerNameEffect(info.NameColor);



            if (info.IsVIP)
            {
                if (m_vipIcon == null)
                {
                    m_vipIcon = UI_VIPIcon.AddNewVipIcon(info.VIPLevel, m_LabelName.cachedTransform, new Vector3(30.0f, -13, 0), 0.8f);
                }
                else
                {
                    m_vipIcon.SetVipLevel(info.VIPLevel);
                }
            }
            else
            {
                if (m_vipIcon != null)
                {
                    m_vipIcon.SetVipLevel(0);
                }

            }



            m_LabelHornContent.text = valueSb.ToString();


            UI_Cell_ChatSymbol symbol = null;
            // Each laid-out symbol gets a pooled cell, scaled to 0.9 and parented to the content
            // label so the positions from layout apply relative to it. Each cell is recorded for
            // the next recycle.
            for (int i = 0, count = symbolList.Count; i < count; i++)
            {
                symbol = GetSymbolCell();
                symbol.cachedTransform.localScale = new Vector3(0.9f, 0.9f, 1);
                symbol.cachedTransform.parent = m_LabelHornContent.cachedTransform;
                symbol.Show(symbolList[i]);
                m_HornSymbolList.Add(symbol);
            }

            UI_Cell_ChatSticker sticker = null;
            for (int i = 0, count = stickerList.Count; i < count; i++)
            {
                sticker = GetStickerCell();
                sticker.cachedTransform.localScale = new Vector3(0.9f, 0.9f, 1);
                sticker.cachedTransform.parent = m_LabelHornContent.cachedTransform;
                sticker.Show(stickerList[i],true);
                m_HornStickerList.Add(sticker);
            }
            // Resetting the horn view after filling it moves long content back to its start.
            m_HornView.ResetPosition();

            // Starts the countdown that Update checks. Every new message resets it to zero, so a
            // steady flow of world messages keeps the banner up.
            m_IsShowHorn = true;
            m_ElapseTime = 0;
        }

        public void HideHornContent()
        {
            m_IsShowHorn = false;
            m_ElapseTime = 0;

            for (int i = 0, count = m_HornSymbolList.Count; i < count; i++)
            {
                m_HornSymbolList[i].Hide();
                RecycleSymbolCell(m_HornSymbolList[i]);
            }
            m_HornSymbolList.Clear();

            for (int i = 0, count = m_HornStickerList.Count; i < count; i++)
            {
                m_HornStickerList[i].Hide();
                RecycleStickerCell(m_HornStickerList[i]);
            }
            m_HornStickerList.Clear();

            m_BtnVoicUnion.transform.localPosition = new Vector3(-105, 110, 0);
            m_BtnVoiceWorld.transform.localPosition = new Vector3(-179, 110, 0);

            m_SpriteHornBG.cachedGameObject.SetActive(false);
        }

        bool m_IsShowHorn;
        float m_ElapseTime;
        /// <summary>
        /// Uses unscaled time so the banner still disappears when Time.timeScale is zero or slowed.
        /// </summary>
        void Update()
        {
            if (m_IsShowHorn)
            {
                m_ElapseTime += Time.unscaledDeltaTime;
                if (m_ElapseTime >= m_MaxShowTime)
                {
                    HideHornContent();
                }
            }
        }
        #endregion

        #region 聊天内容
        /// <summary>
        /// Called by the scroll view when it needs a row. It reuses a pooled UI_Cell_WorldChat or
        /// instantiates dynamicChatItemPrefab under cellInfoRoot.
        /// </summary>
        DFSItemCtrl GetChatItemCtrl()
        {
            if (chatItemPools.Count > 0)
                return chatItemPools.Dequeue();
            else
            {
                GameObject go = NGUITools.AddChild(cellInfoRoot, dynamicChatItemPrefab);
                return go.GetComponent<UI_Cell_WorldChat>();
            }
        }

        /// <summary>
        /// Cells arriving here must be UI_Cell_WorldChat, because HideUI is called on the cast
        /// result without a check.
        /// </summary>
        void RecycleChatInfoCell(DFSItemCtrl cell)
        {
            cell.cachedTransform.parent = cellInfoRoot.transform;
            cell.cachedTransform.localPosition = Vector3.zero;
            UI_Cell_WorldChat _cell = cell as UI_Cell_WorldChat;
            _cell.HideUI();
            chatItemPools.Enqueue(_cell);
        }

        /// <summary>
        /// Hides and returns each world-chat cell, skipping any other type. It then empties the
        /// caller's list so the scroll view holds no references to pooled cells.
        /// </summary>
        void RecycleAllChatInfoCell(List<DFSItemCtrl> list)
        {
            for (int i = 0, count = list.Count; i < count; i++)
            {
                UI_Cell_WorldChat _cell = list[i] as UI_Cell_WorldChat;
                if (null != _cell)
                {
                    _cell.HideUI();
                    RecycleChatInfoCell(_cell);
                }
            }
            list.Clear();
        }

        void OnInitItem(DFSItemCtrl item, ChatInfo data, int index)
        {
            // Binds a row to its data, this controller and its index. m_ChatInfo ends up holding
            // the data of the most recently initialised row.
            if (null != item && data != null)
            {
                (item as UI_Cell_WorldChat).SetData(data, this, index);
            }
            m_ChatInfo = data;
        }

        void OnHideAllItem(List<DFSItemCtrl> itemList)
        {
            if (null != itemList)
            {
                for (int i = 0, count = itemList.Count; i < count; i++)
                {
                    (itemList[i] as UI_Cell_WorldChat).HideUI();
                }
            }
        }


        void ClickOpenMusicBox(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_music_player, null);
        }

        float newMailTime;
        /// <summary>
        /// The new-mail button appears on every notification. The sound plays at most once per two
        /// seconds, and only for builds whose package enum name starts with CN.
        /// </summary>
        void OnMailReceiveNew(long _data)
        {
            m_BtnNewMail.SetActive(true);
            if (Time.time - newMailTime > 2f)
            {
                newMailTime = Time.time;
                if (GameConfig.PackageEnum.ToString().StartsWith("CN"))
                {
                    AudioManager.PlayAudio("newmail", eAudioChannel.Sound_UI);
                }
            }
            m_MailID = _data;
            RefrieshPos();
        }

        void OnMailClicked()
        {
            m_BtnNewMail.SetActive(false);
            CSingleton<ClientMail>.Singleton.IsGetNewMail = false;
            RefrieshPos();
        }

        /// <summary>
        /// Static, so the last mail ID is shared by every instance of this window. ClickNewMail
        /// opens that mail.
        /// </summary>
        static long m_MailID;
        void ClickNewMail(GameObject _go)
        {
            // Clears the pending flag first, then opens the society window on its mail tab,
            // focused on m_MailID.
            CSingleton<ClientMail>.Singleton.IsGetNewMail = false;
            m_BtnNewMail.SetActive(false);
            RefrieshPos();
            SocietyParam param = new SocietyParam();
            param.societyTagType = SocietyTagType.Mail;
            param.mailID = m_MailID;
            UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_world, param);
        }

        void ShowDGQuickApplyHandle(bool show)
        {
            // A request to show is turned into a hide whenever the player isn't on the world map.
            if (show)
                show = CSingleton<ClientPlayer>.Singleton.IsInWordMap;
            if (m_BtnDGQuickApply.activeSelf != show)
            {
                m_BtnDGQuickApply.SetActive(show);
                RefrieshPos();
            }
            RefrieshPos();
        }
        void ClickDGQucickApply(GameObject go)
        {
            // Dance-group members go straight into the dance-group room with OpenPlayerApplyUI as
            // the extend tag. Everyone else gets the dance-group list.
            if (CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
            {
                RoomParam param = new RoomParam();
                param.m_StageName = ClientDanceRegiment.DanceGroupStageName;
                param.extend = new RoomParamExtend();
                param.extend.extend = OpenPlayerApplyUI;
                Common.AppInterface.RoomModule.EnterRoom(eRoomModel.DanceGroup, param);
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_dance_regiment_list);
            }

        }

        #endregion

        /// <summary>
        /// Normalises a reward list before showing it. Entries with the same item ID are merged
        /// into stacks no larger than the item's f_MaxStackCount. Then a first-show window may open
        /// for gift items the player didn't own.
        /// </summary>
        void OnOpenPackageResHandle(List<RewardItemElem> rewardList)
        {
            //二次处理
            List<RewardItemElem> resrewardList = new List<RewardItemElem>();
            for (int i = 0; i < rewardList.Count; i++)
            {
                Item_t_item itemt = Config_t_item.Singleton.GetConfig(rewardList[i].m_nItemID);
                RewardItemElem resrewarditem = null;
                // Looks for an existing result entry of this item that is not yet a full stack.
                for (int j = 0; j < resrewardList.Count; j++)
                {
                    //存在相同道具&不满足最大堆叠数需求
                    if (resrewardList[j].m_nItemID == rewardList[i].m_nItemID && resrewardList[j].m_nCount != itemt.f_MaxStackCount)
                    {
                        resrewarditem = resrewardList[j];
                        break;
                    }
                }
                // Worked example with a max stack of 99 and input A×150, A×30. The first pass adds
                // A×150, splits off a new A×51 and trims the original to 99. The second pass finds
                // A×51 and grows it to 81, giving A×99, A×81. The trimmed element is the caller's
                // own object.
                if (resrewarditem == null)
                {
                    resrewardList.Add(rewardList[i]);
                    if (rewardList[i].m_nCount > itemt.f_MaxStackCount)
                    {
                        //超出最大堆叠数分解成多份
                        RewardItemElem elem = new RewardItemElem()
                        {
                            m_nItemID = rewardList[i].m_nItemID,
                            m_nMatune = rewardList[i].m_nMatune,
                            m_nCount = rewardList[i].m_nCount - itemt.f_MaxStackCount
                        };
                        rewardList[i].m_nCount = itemt.f_MaxStackCount;
                        resrewardList.Add(elem);
                    }
                }
                else
                {
                    // Merging can push the partial stack past the limit. The excess becomes a new
                    // entry and the merged entry is capped at the maximum.
                    resrewarditem.m_nCount += rewardList[i].m_nCount;
                    if (resrewarditem.m_nCount > itemt.f_MaxStackCount)
                    {
                        //超出最大堆叠数分解成多份
                        RewardItemElem elem = new RewardItemElem()
                        {
                            m_nItemID = resrewarditem.m_nItemID,
                            m_nMatune = resrewarditem.m_nMatune,
                            m_nCount = resrewarditem.m_nCount - itemt.f_MaxStackCount
                        };
                        resrewarditem.m_nCount = itemt.f_MaxStackCount;
                        resrewardList.Add(elem);
                    }
                }
            }
            // The reward window gets the normalised list. Entries of the caller's list may already
            // have been trimmed in place.
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIID, resrewardList);


            //检查礼包
            Item_t_gift gift = Config_t_gift.Singleton.GetConfig(CSingleton<ClientItem>.Singleton.CurrentUseItemID);
            // The item that produced this reward is looked up as a gift and reset to 0 at once, so
            // a later reward isn't matched to the same gift.
            CSingleton<ClientItem>.Singleton.CurrentUseItemID = 0;
            if (gift != null)
            {
                List<uint> rewards = new List<uint>();
                for (int i = 0; i < resrewardList.Count; i++)
                {
                    rewards.Add(resrewardList[i].m_nItemID);
                }
                // The gift narrows the reward IDs to its first-display items for the player's sex.
                List<uint> showRws = gift.GetSameFirstDisplayList((byte)CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex, rewards);
                if (showRws.Count > 0)
                {
                    //判断是否未拥有
                    List<uint> notontained = new List<uint>();
                    // Keeps only the first-display items that ClientItem recorded as not owned,
                    // without duplicates.
                    for (int i = 0; i < showRws.Count; i++)
                    {
                        if (notontained.Contains(showRws[i])) continue;

                        if (CSingleton<ClientItem>.Singleton.FirstShowNotHaveIDs.Contains(showRws[i]))
                        {
                            notontained.Add(showRws[i]);
                        }
                    }
                    if (notontained.Count > 0)
                    {
                        UI_FirstShowWnd.CreateUI(new UI_FirstShowWnd.FirstShowParam
                        {
                            equipIDs = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy
                                    ? gift.FirstDisplayMaleList
                                    : gift.FirstDisplayFemaleList,
                            firstShowIDs = notontained
                        });
                    }
                }
            }
            // The not-owned set is cleared after every reward, whether or not a gift or window was
            // involved.
            CSingleton<ClientItem>.Singleton.FirstShowNotHaveIDs.Clear();
        }

        float clickBtnOptimizeTime;

        protected virtual void OnClickBtnOptimize(GameObject go)
        {
            // Half-second debounce: a click less than 0.5 s after the last accepted one is
            // ignored.
            if (Time.time > clickBtnOptimizeTime + 0.5f)
            {
                clickBtnOptimizeTime = Time.time;
                // Flips the shared cloth-optimise setting in ClientSetting, not a local flag.
                CSingleton<ClientSetting>.Singleton.IsOpenClothOptimize = !CSingleton<ClientSetting>.Singleton.IsOpenClothOptimize;
                RefreshBtnOptimize();
            }            
        }

        void RefreshBtnOptimize()
        {
            // While cloth optimisation is on, the button shows the off sprite; while it is off, it
            // shows the on sprite.
            btnOptimize.spriteName = CSingleton<ClientSetting>.Singleton.IsOpenClothOptimize ? "btn_optimize_off" : "btn_optimize_on";
        }

        void OnClickBtnHide(GameObject go)
        {
            // Broadcasts a request to change the HUD display state to hidden. This window only
            // sends it.
            Messenger<bool>.Broadcast("OnChangeUIDisplayState", false);
        }

        private void SetVoiceBtnNodeState(bool isShow)
        {
            // Voice controls and the world/union voice node are shown one at a time. Hiding the
            // voice controls re-applies the current BGM volume.
            voiceCtrlNode.SetActive(isShow);
            worldUnionNode.SetActive(!isShow);
            if (!isShow)
            {
                AudioManager.SetAudioVolume(eAudioChannel.BGM, AudioManager.GetAudioVolume(eAudioChannel.BGM));
            }
        }

        void OnClickSPKBtn(GameObject go)
        {
            isOpenSPK = !isOpenSPK;
            SetSPKState(isOpenSPK);
        }

        void OnClickMICBtn(GameObject go)
        {
            isOpenMIC = !isOpenMIC;
            SetMicState(isOpenMIC);
        }

        void InitRealVoiceMsgState()
        {
            // Resets both toggles to off, which through SetBGMState also puts BGM back to its full
            // value.
            isOpenMIC = false;
            isOpenSPK = false;
            SetMicState(isOpenMIC);
            SetSPKState(isOpenSPK);
        }

        /// <summary>
        /// Both the mic and speaker setters re-evaluate BGM first, because the volume depends on
        /// both toggles together.
        /// </summary>
        private void SetMicState(bool isOPenMic)
        {
            SetBGMState();
            m_Mic.spriteName = isOPenMic ? "new/wnd/mic_open" : "new/wnd/mic_close";
        }

        private void SetSPKState(bool isOpenSpk)
        {
            SetBGMState();
            m_SPK.spriteName = isOpenSpk ? "new/wnd/spk_open" : "new/wnd/spk_close";
        }

        private void SetBGMState()
        {
            // With speaker and mic both off, BGM is set back to the value GetAudioVolume returns.
            // With either on, it is set to a third of that, so 0.9 becomes 0.3.
            if (!isOpenSPK && !isOpenMIC)
            {
                AudioManager.SetAudioVolume(eAudioChannel.BGM, AudioManager.GetAudioVolume(eAudioChannel.BGM));
                return;
            }
            AudioManager.SetAudioVolume(eAudioChannel.BGM, AudioManager.GetAudioVolume(eAudioChannel.BGM) / 3);
        }

        /// <summary>
        /// 刷新悄悄话提示信息（是否有未读的悄悄话消息）
        /// </summary>
        private void RefreshPriveInfoTips()
        {
            // The badge shows the unread private count capped at WorldPrivInfoLimit; for example,
            // 150 with a limit of 99 reads 99. Zero hides the button. Positions are refreshed
            // afterwards because the group badge's place depends on this one.
            int nCount = CSingleton<ClientChat>.Singleton.PrivateChatTipsCount;
            if (nCount > 0)
            {
                if (nCount > ClientChat.WorldPrivInfoLimit)
                    nCount = ClientChat.WorldPrivInfoLimit;

                m_LblPrivateInfoCount.text = nCount.ToString();

                m_BtnPrivate.SetActive(true);
            }
            else
            {
                m_BtnPrivate.SetActive(false);
            }
            RefreshBtnTipsPos();
        }

        /// <summary>
        /// 刷新私信聊天信息提示
        /// </summary>
        private void RefreshGroupInfoTips()
        {
            int nCount = CSingleton<ClientChat>.Singleton.GroupChatTipsCount;
            if (nCount > 0)
            {
                if (nCount > ClientChat.WorldPrivInfoLimit)
                    nCount = ClientChat.WorldGroupInfoLimit;

                m_LblGroupInfoCount.text = nCount.ToString();

                m_BtnGroup.SetActive(true);
            }
            else
            {
                m_BtnGroup.SetActive(false);
            }
            RefreshBtnTipsPos();
        }

        private void RefreshBtnTipsPos()
        {
            // When both badges show, the group badge sits at x = 116 on the private badge's row.
            // When only the group badge shows, it takes the private badge's place.
            if (m_BtnPrivate.activeSelf)
            {
                if (m_BtnGroup.activeSelf)
                {


                    m_BtnGroup.transform.localPosition = new Vector3(116, m_BtnPrivate.transform.localPosition.y, 0);
                }
            }
            else
            {
                if (m_BtnGroup.activeSelf)
                {
                    m_BtnGroup.transform.localPosition = m_BtnPrivate.transform.localPosition;
                }
            }
        }

        /// <summary>
        /// Hides the travel-world button in the home courtyard or home room. Otherwise it compares
        /// the server time of day with the first two rows of the firework refresh table.
        /// </summary>
        void RefreshTravelWorldOpenHideState()
        {
            int mCount = 0;
            //1:TravelWorld firework1;  2:TravelWorld firework2
            int RefreshIndex = 0;
            bool isRefresh1 = false;
            bool isRefresh2 = false;

            var roomType = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType;

            if (roomType == CreateRoomType.HomeCourtyard || roomType == CreateRoomType.Hoom_Room)
            {
                TravelWorldPlane.gameObject.SetActive(false);
                return;
            }
            // Each window is half-open, [start, end), on the server's time of day. Parse reads the
            // config strings as TimeSpan values.
            TimeSpan ts = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[0].f_RefreshStartTime);
            TimeSpan tl = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[0].f_RefreshEndTime);
            var nowTime = CSingleton<ClientPlayer>.Singleton.CurDtServerTime.TimeOfDay;

            isRefresh1 = nowTime >= ts && nowTime < tl;
            
            ts = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[1].f_RefreshStartTime);
            tl = TimeSpan.Parse(Config_t_world_firework_refresh.Singleton.Array[1].f_RefreshEndTime);
            nowTime = CSingleton<ClientPlayer>.Singleton.CurDtServerTime.TimeOfDay;
            isRefresh2 = nowTime >= ts && nowTime < tl;
            // mCount counts open windows and RefreshIndex records the first open one, 1 or 2. With
            // both open, mCount is 2 and RefreshIndex is 1. With only the second open, they are 1
            // and 2.
            if (isRefresh1)
            {
                mCount++;
                if (RefreshIndex == 0)
                    RefreshIndex += 1;
            }
            if (isRefresh2)
            {
                mCount++;
                if (RefreshIndex == 0)
                    RefreshIndex += 2;
            }
            // The button stays hidden in Japan and Hawaii rooms even when a window is open. The
            // count and index are still passed to Init.
            bool isJapan = roomType == CreateRoomType.Japan || roomType == CreateRoomType.Hawaii;
            TravelWorldPlane.gameObject.SetActive(mCount > 0 && !isJapan);
            RefrieshPos();
            TravelWorldPlane.Init(mCount, RefreshIndex);
        }

        void RefreshMusicBtnStatus(bool isBlessing)
        {
            // The music box hides while the blessing UI is shown and returns when it closes.
            NGUITools.SetActive(m_BtnOpenMusicBox, !isBlessing);
            RefrieshPos();
        }

        /// <summary>
        /// Layout scratch values. RefrieshPos resets both at the start of every call.
        /// </summary>
        float curHalfWidth;
        float pos = -10;
        /// <summary>
        /// Lays out the visible notification buttons on one row. The row's Y is 80, or 50 when the
        /// music box is showing inside a room, minus Half_MusicBoxWidth. The X cursor starts at -10
        /// and jumps to -52 for the mail button. It then moves left by each visible button's half
        /// width before and after placing it.
        /// </summary>
        public void RefrieshPos()
        {
            curHalfWidth = 0;
            pos = -10;
            int positionY = 80;
            if (m_BtnOpenMusicBox.activeSelf)
            {
                if (Room.RoomBase.IsInRoom)
                {
                    positionY = 50;
                }
                m_BtnOpenMusicBox.transform.localPosition = new Vector3(-52f, positionY, 0);
            }

            // Example with mail half-width 30 and love-letter half-width 25, both visible. Mail
            // goes at -52 and the cursor moves to -82. The love letter goes at -107 and the cursor
            // moves to -132 for the next button. Without mail, the first button is centred at -10
            // minus its half width.
            positionY -= (int )Half_MusicBoxWidth;
            if (m_BtnNewMail.activeSelf)
            {
                pos = -52f;
                m_BtnNewMail.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_NewMailWidth;
            }
            if (m_BtnLoveLetterIcon.activeSelf)
            {
                pos -= Half_LoveLetterWidth;
                m_BtnLoveLetter.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_LoveLetterWidth;
            }
            if (m_BtnRedPocketIcon.activeSelf)
            {
                pos -= Half_RedPocketWidth;
                m_BtnRedPocket.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_RedPocketWidth;
            }
            if (TravelWorldPlane.isActiveAndEnabled)
            {
                pos -= Half_TravelWorldPlaneWidth;
                TravelWorldPlane.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_TravelWorldPlaneWidth;
            }
            if (m_BtnDGQuickApply.activeSelf)
            {
                pos -= Half_DGQuickApplyWidth;
                m_BtnDGQuickApply.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_DGQuickApplyWidth;
            }
            if (m_BtnRecvFamilyApply.activeSelf)
            {
                pos -= Half_RecvFamilyWidth;
                m_BtnRecvFamilyApply.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_RecvFamilyWidth;
            }
            if((m_BtnRecvMasterApply != null) && m_BtnRecvMasterApply.activeSelf)
            {
                pos -= Half_RecvMasterWidth;
                m_BtnRecvMasterApply.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_RecvMasterWidth;
            }
            if((m_BtnRecvMasterInvite != null) && m_BtnRecvMasterInvite.activeSelf)
            {
                pos -= Half_RecvMasterWidth;
                m_BtnRecvMasterInvite.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_RecvMasterWidth;
            }
            if((m_BtnRecvMasterMail != null) && m_BtnRecvMasterMail.activeSelf)
            {
                pos -= Half_RecvMasterMailWidth;
                m_BtnRecvMasterMail.transform.localPosition = new Vector3(pos, positionY, 0);
                pos -= Half_RecvMasterMailWidth;
            }
        }

        /// <summary>
        /// Scroll view that lays out variable-height chat rows. The callbacks wired in
        /// InitWndOnAwake supply and take back its cells.
        /// </summary>
        [SerializeField]
        DynamicFlexibleSizeScrollView dynamicFlexibleSizeScrollView;
        [SerializeField]
        GameObject dynamicChatItemPrefab;
        [SerializeField]
        GameObject cellInfoRoot;

        /// <summary>
        /// Syncs the family button to HasApplicant. Positions are refreshed only when the button
        /// shows.
        /// </summary>
        void RecvFamilyApplyHandle()
        {
            m_BtnRecvFamilyApply.SetActive(CSingleton<ClientFamily>.Singleton.HasApplicant);
            if (m_BtnRecvFamilyApply.activeSelf)
            {
                RefrieshPos();
            }
        }

        void ClickBtnRecvFamilyApply(GameObject go)
        {
            ShowNextFamilyApple();
        }

        /// <summary>
        /// Each accept or refuse sends the answer and calls back here. Applicants are shown one
        /// message box at a time until FirstApplyFamilyPlayer is null. Then the button is synced to
        /// HasApplicant.
        /// </summary>
        void ShowNextFamilyApple()
        {
            BasePlayerInfo info = CSingleton<ClientFamily>.Singleton.FirstApplyFamilyPlayer;
            if (info != null)
            {
                string strMsg = Localization.Get("{0}邀请你成为家属");
                // Sex 0 picks the first name colour; any other value picks the second.
                string strOwner = ChatCommonDef.NameColor_World[info.m_nSex == 0 ? 0 : 1] + info.m_strName + ChatCommonDef.BBColorEndStr;
                strMsg = string.Format(strMsg, strOwner);
                // The callbacks are accept, refuse and a third; the last two both refuse.
                Messenger<string, string, Callback, Callback, Callback>
                                    .Broadcast("ShowMsgBoxAccept", "", strMsg, AcceptFamilyApply, RefuseFamilyApply, RefuseFamilyApply);
            }
            else
            {
                m_BtnRecvFamilyApply.SetActive(CSingleton<ClientFamily>.Singleton.HasApplicant);
            }
            RefrieshPos();
        }

        /// <summary>
        /// Accept sends true and refuse sends false. Both then move on to the next applicant.
        /// </summary>
        void AcceptFamilyApply()
        {
            CSingleton<ClientFamily>.Singleton.SendMsgAppectFamilyApple(true);
            ShowNextFamilyApple();
        }

        void RefuseFamilyApply()
        {
            CSingleton<ClientFamily>.Singleton.SendMsgAppectFamilyApple(false);
            ShowNextFamilyApple();
        }

        void RefreshRootStatus(bool isFishing)
        {
            // Fishing hides the root, the music box and the panel parent together, and showing
            // restores all three.
            NGUITools.SetActive(m_Root, !isFishing);
            NGUITools.SetActive(m_BtnOpenMusicBox, !isFishing);
            NGUITools.SetActive(m_PanelParent.gameObject, !isFishing);
            RefrieshPos();
        }

        public IEnumerable<LittleRedPoint> GetLittleRedPoint()
        {
            // One red point tied to the DanceGroup feature key. It lights up while the dance
            // group's ask list has players.
            yield return new LittleRedPoint(eFuncOpenKey.DanceGroup, transform, sortingOrder: 100, new Vector3(999999, 9999999), () => { return CSingleton<ClientDanceRegiment>.Singleton.HavePlayersInAskList(); });
        }

        void ShowWorldChatShowState(bool isShow)
        {
            // Shows or hides the whole Panel_2 strip, then lays the buttons out again.
            NGUITools.SetActive(m_Panel_2, isShow);
            RefrieshPos();
        }

        void OnHeadIconChange(PhotoItem _data)
        {
            m_TxIcon.mainTexture = _data.texture;
        }

        /// <summary>
        /// Fills the experience bar with progress between the current and next level thresholds.
        /// Thresholds of 100 and 300 with 150 exp give 0.25. With no next-level config the bar is
        /// full.
        /// </summary>
        void OnRefreshRoleExp()
        {
            uint cur_Level = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
            Item_t_level fun1 = Config_t_level.Singleton.GetConfig(cur_Level);
            Item_t_level fun2 = Config_t_level.Singleton.GetConfig(cur_Level+1);
            if (fun2 == null)
            {
                m_Sp_Exp.fillAmount = 1;
                return;
            }
            else
            {
                m_Sp_Exp.fillAmount = (CSingleton<ClientPlayer>.Singleton.RoleInfo.Exp - fun1.f_RoleExp) * 1.0f / (fun2.f_RoleExp - fun1.f_RoleExp);
            }
        }

        void ShowSex(Sex_Type sex)
        {
            if (null != m_PlayerSex)
            {
                // Only ST_MALE shows the boy icon; every other value shows the girl icon.
                if (sex == Sex_Type.ST_MALE)
                {
                    m_PlayerSex.spriteName = "chat_bubble2/gender_boy";
                }
                else
                {
                    m_PlayerSex.spriteName = "chat_bubble2/gender_girl";
                }
            }
        }

        void ShowPlayerNameEffect(uint id)
        {
            UI_ChatInfoNameEffect effect = m_LabelName.GetComponent<UI_ChatInfoNameEffect>();
            // An id of 0 leaves any existing name effect as it is. Any other id reuses or adds a
            // UI_ChatInfoNameEffect component and starts it.
            if (id != 0)
            {
                if (null == effect)
                {
                    effect = m_LabelName.gameObject.AddComponent<UI_ChatInfoNameEffect>();
                }
                effect.StartNameEffect(id);
            }
        }

        //Start:----------------------------师徒-------------------------

        void ClickBtnRecvMasterApply(GameObject go)
        {
            // A player with a master sees the first entry the apply map enumerates, and an empty
            // map logs an error instead. A player without one sees the first pending invite.
            if(CSingleton<ClientMaster>.Singleton.HasMaster)
            {
                var masterInfo = CSingleton<ClientMaster>.Singleton.MasterInfo;
                if(masterInfo.m_mapApply.Count > 0)
                {
                    var data = new MasterApplyInfo();
                    var first = masterInfo.m_mapApply.First();
                    data.apply = first.Value;
                    UI_MasterApplyWnd.CreateUI(data);
                }
                else
                {
                    Debug.LogError($"count:{masterInfo.m_mapApply.Count} ");
                }                
            }
            else
            {
                var listInvite = CSingleton<ClientMaster>.Singleton.ListInvite;
                if(listInvite.Count > 0)
                {
                    UI_MasterApplyWnd.CreateUI(new MasterApplyInfo(){invite = listInvite.First()});                    
                }
            }            
        }

        /// <summary>
        /// A master info response refreshes both the apply button and the gift badge.
        /// </summary>
        private void OnMasterInfoRes(MasterInfo masterInfo)
        {
            ReplyApplyRes(masterInfo);
            RefreshMasterGiftCount();
        }

        void ReplyApplyRes(MasterInfo masterInfo)
        {
            // A null response or one with ID 0 hides the apply button; otherwise NotifyApply
            // recomputes it.
            if (m_BtnRecvMasterApply != null)
            {
                if (masterInfo != null && masterInfo.m_nID != 0)                
                {
                    NotifyApply();
                }
                else
                {                                                            
                    m_BtnRecvMasterApply.SetActive(false);
                }
            } 
        }
        void NotifyApply()
        {
            if(m_BtnRecvMasterApply != null)
            {
                var masterInfo = CSingleton<ClientMaster>.Singleton.MasterInfo;
                int count = masterInfo != null ? masterInfo.m_mapApply.Count : 0;
                // The button is visible only when there are applications and the local player is
                // the leader. The count label is set either way.
                m_BtnRecvMasterApply.SetActive(count > 0 && masterInfo!= null && masterInfo.SelfIsLeader);
                masterApplyRedPointCount.text = count.ToString();
            }
        }

        /// <summary>
        /// These handlers ignore their payloads and re-read the ClientMaster singleton state
        /// instead.
        /// </summary>
        void ReplyApprenticeRes()
        {
            NotifyBeInvited();
        }

        void NotifyApprentInvalid()
        {
            NotifyBeInvited();
        }

        void NotifyBeInvited()
        {
            if (m_BtnRecvMasterInvite != null)
            {
                var listInvite = CSingleton<ClientMaster>.Singleton.ListInvite;
                // The invite button shows while any invite is pending, with the count on its
                // badge.
                m_BtnRecvMasterInvite.SetActive(listInvite.Count > 0);
                masterInviteRedPointCount.text = listInvite.Count.ToString();
            }
        }

        void NotifyGiftInvalid(uint id)
        {
            RefreshMasterGiftCount();
        }

        void RefreshMasterGiftCount()
        {
            if(m_BtnRecvMasterMail != null)
            {
                // The gift-mail button and its badge follow ClientMaster's GiftMailCount.
                var count = CSingleton<ClientMaster>.Singleton.GiftMailCount;
                m_BtnRecvMasterMail.SetActive(count > 0);
                masterMailRedPointCount.text = count.ToString();
            }
            
        }

        void GetMasterMailRewardRes(List<RewardItemElem> listRewards)
        {
            RefreshMasterGiftCount();
        }

        void SyncMasterBaseInfo()
        {
            NotifyBeInvited();
        }

        void ClickBtnRecvMasterMail(GameObject go)
        {
            UI_MasterMailWnd.CreateUI();
        }

        //End:----------------------------师徒-------------------------
    }
}
