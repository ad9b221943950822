/*
 * Displays another player's profile in tabs. Create opens the window with the player's ID as extra
 * data. OnShowWnd resets the UI, subscribes to messages and requests that player's info. When the
 * "GetOtherRoleInfo" message arrives, the info is stored in the static m_RoleInfo, the selected
 * tab is filled, and the theme, background and beautify data are applied. Tab changes call Reset
 * again with the stored info. The player's 3D model is loaded once per showing and cached in
 * m_otherCharacter. OnHideWnd destroys the model, clears m_RoleInfo, disposes the child controls
 * and removes the photo listener.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;
using GameSocket;
using UnityGMProtocol;
using NewPlayer;
using System.Collections;


namespace Modules.UI
{
    public class UI_OtherPlayerInfoNewWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private UnityEngine.GameObject m_btnReport;
        [SerializeField] private UnityEngine.GameObject m_btnFamily;
        [SerializeField] private UnityEngine.GameObject m_btnCloths;

        [SerializeField] private UnityEngine.GameObject m_btnReport1;
        [SerializeField] private UnityEngine.GameObject m_btnReport2;

        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl = null;
        [SerializeField] private UI_TagManager m_TagManager = null;
        [SerializeField] private UI_OtherPlayer_Info m_info = null;
        [SerializeField] private UISprite m_SpriteFoldTop;
        [SerializeField] private TweenPosition m_RightTween;
        [SerializeField] private TweenPosition m_CharacterTween;
        [SerializeField] private UI_OtherPlayer_Couple m_coupleCtrl;
        [SerializeField] private UI_OtherPlayer_Crew m_CrewCtrl;
        [SerializeField] private OtherPlayer_DressedUpCtrl m_DressedUpCtrl;
        [SerializeField] private UI_BeautifyCardNewCtrl m_BeautifyCtrl;
        [SerializeField] private UI_OtherPlayer_Gift m_GiftCtrl;
        [SerializeField] private UISpriteCtrl m_SpiritCtrl;
        /// <summary>
        /// 照片
        /// </summary>
        [SerializeField] private UI_OtherPlayerPhotoCtrl m_photoCtrl;

        /// <summary>
        /// Static, so it is shared by every instance. It is set in Reset and set back to null in
        /// OnHideWnd.
        /// </summary>
        public static ClientData.OtherPlayerInfo m_RoleInfo = null;
        private UInt32 m_PlayerInfoID;
        /// <summary>
        /// The cached model of the viewed player. It is created on demand by YieldShowSelfCharacter
        /// and destroyed in OnHideWnd.
        /// </summary>
        NewPlayer.UIPlayer m_otherCharacter = null;
        private int m_selectedTagIndex = 0;
        /// <summary>
        /// True while the right-hand menu is folded away; it flips on each fold click.
        /// </summary>
        bool closeMenu = false;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_other_player_info_new;
        }

        public static void Create(UIFlag preID, object exData, UIFlag hideID = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_other_player_info_new, preID, false, exData, hideID);

        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnClose).onClick = ClickGoGack;

            UIEventListener.Get(m_btnFamily).onClick = ClickFamily;

            UIEventListener.Get(m_btnReport).onClick = ClickReport;
            UIEventListener.Get(m_btnCloths).onClick = ClickCloths;

            UIEventListener.Get(m_btnReport1).onClick = ClickReport1;
            UIEventListener.Get(m_btnReport2).onClick = ClickReport2;

            UIEventListener.Get(m_SpriteFoldTop.cachedGameObject).onClick = OnFoldTopClick;

            m_TagManager.onChooseHandle += OnChooseHandle;
            m_coupleCtrl.Init(this);

            // Both anchors are found by fixed child paths under this window. The second one also
            // receives a list containing the top currency background path.
            var transformAnchorTopLeft = transform.Find("UI_CommonCurrency/Panel_20/AnchorTopLeft");
            SafeArea.AddComponent(transformAnchorTopLeft, ESafeArea.Left);

            var transformAnchorTRight = transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR");
            SafeArea.AddComponent(transformAnchorTRight, ESafeArea.TopRight, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });
        }

        private void OnPhotoCellClick(UI_Cell_PhotoNew arg1)
        {
            // Unity's bool conversion also rejects a destroyed cell, and the photo viewer opens
            // only when the cell has a texture.
            if (arg1)
            {
                var tex = arg1.GetTexture().mainTexture;
                if (tex)
                {
                    m_photoCtrl.ShowAndReset(tex, arg1.Index, m_RoleInfo);
                }
            }
        }

        /// <summary>
        /// Reset reads m_RoleInfo, and most tabs need it to be set. A tab change therefore only
        /// works after the player info has arrived.
        /// </summary>
        private void OnChooseHandle(int index)
        {
            m_selectedTagIndex = index;
            Reset(m_RoleInfo);
        }
        /// <summary>
        /// Tab indices map as follows: 0 basic info, 1 couple, 2 crew, 3 gift, 4 UISpriteCtrl. Any
        /// other index only shows the character. The couple tab may show a model of its own; when
        /// its callback returns null, the tab falls back to this player's model.
        /// </summary>
        public void Reset(ClientData.OtherPlayerInfo roelInfo)
        {
            m_RoleInfo = roelInfo;
            if (m_selectedTagIndex == 0)
            {
                m_info.Reset(roelInfo);
                ShowSelfCharacter();
            }
            else if (m_selectedTagIndex == 1)
            {
                m_coupleCtrl.Reset(roelInfo, (uiCha) =>
                {
                    if (uiCha != null)
                    {
                        m_CharacterCtrl.TargetPlayer = uiCha;
                    }
                    else
                    {
                        ShowSelfCharacter();
                    }
                });
            }
            else if (m_selectedTagIndex == 2)
            {
                m_CrewCtrl.Reset(roelInfo);
                ShowSelfCharacter();
            }
            else if (m_selectedTagIndex == 3)
            {
                m_GiftCtrl.Reset(roelInfo);
                ShowSelfCharacter();
            }
            else if (m_selectedTagIndex == 4)
            {
                m_SpiritCtrl.InitData(false,m_RoleInfo.RoleID);
                ShowSelfCharacter();
            }
            else
            {
                ShowSelfCharacter();
            }
        }

        void ShowSelfCharacter()
        {
            UICoroutine.uiCoroutine.StartCoroutine(YieldShowSelfCharacter());
        }

        /// <summary>
        /// If the model is cached it is reused at once. Otherwise a wait message is shown, the
        /// model is requested, and the routine yields one frame at a time until the load callback
        /// sets isLoad, then removes the message. The routine runs on the shared UICoroutine
        /// runner, not on this component.
        /// </summary>
        IEnumerator YieldShowSelfCharacter()
        {
            if (m_otherCharacter != null)
            {
                m_CharacterCtrl.TargetPlayer = m_otherCharacter;
            }
            else
            {
                UIMessageMgr.ShowMsgWait(true, "");
                bool isLoad = false;
                Common.AppInterface.GUIModule.ShowUIPlayer(m_RoleInfo.ModelID, m_RoleInfo.Equip, (result) =>
                {
                    isLoad = true;
                    m_otherCharacter = result;
                    // The role camera is created before the model is handed to m_CharacterCtrl.
                    m_otherCharacter.CreateRoleCamera();
                    m_CharacterCtrl.TargetPlayer = m_otherCharacter;
                }, m_RoleInfo.LeadingSpirit, true, true, true);

                while (!isLoad)
                {
                    yield return null;
                }
                UIMessageMgr.ShowMsgWait(false, "");
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // ExData must be a boxed UInt32; unboxing any other type throws InvalidCastException.
            m_PlayerInfoID = (UInt32)wndData.ExData;
            base.OnShowWnd(wndData);
            Common.Messenger.Messenger.Broadcast("EnterOtherPlayerInfo");
            // Set back to true in OnGetPlayerInfoRes once the player's info has arrived.
            ReadyShow = false;
            // All three report buttons share one switch, GameDefine.IsAuditReportOpen.
            m_btnReport.SetActive(GameDefine.IsAuditReportOpen);
            m_btnReport1.SetActive(GameDefine.IsAuditReportOpen);
            m_btnReport2.SetActive(GameDefine.IsAuditReportOpen);
            CSingleton<ClientDanceRegiment>.Singleton.GetSelfApplyList();
            m_TagManager.SetSelectedIndex(0);
            // Both listeners are added on every show. The info listener removes itself after the
            // first reply, and the photo listener is removed in OnHideWnd.
            Messenger<UI_Cell_PhotoNew>.AddListener("OnPhotoCellClick", OnPhotoCellClick);
            Messenger<ClientData.OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);

            // The reply comes back through the "GetOtherRoleInfo" message, which is handled by
            // OnGetPlayerInfoRes.
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(m_PlayerInfoID);
        }

        private void OnGetPlayerInfoRes(ClientData.OtherPlayerInfo info)
        {
            // The listener is removed on the first reply, so later broadcasts of the same message
            // do not reset this window.
            Messenger<ClientData.OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            ReadyShow = true;
            Reset(info);
            m_DressedUpCtrl.Init(info.Theme, info.Background);
            m_BeautifyCtrl.Init(info.beautifyDic,false);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The model is detached from the texture control before it is destroyed by its number,
            // and m_otherCharacter is nulled so the next show loads a fresh one.
            m_CharacterCtrl.TargetPlayer = null;
            if (m_otherCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_otherCharacter.number);
                m_otherCharacter = null;
            }
            m_RoleInfo = null;
            m_coupleCtrl.Dispose();
            m_CrewCtrl.Dispose();
            m_DressedUpCtrl.Dispose();
            Messenger<UI_Cell_PhotoNew>.RemoveListener("OnPhotoCellClick", OnPhotoCellClick);
        }

        /// <summary>
        /// Re-shows the window that opened this one, based on m_PreUIID. From the dance ball rank,
        /// the room selection window is also re-shown if it is still open. Then this window hides
        /// and "ExitOtherPlayerInfo" is broadcast, the counterpart of the enter broadcast.
        /// </summary>
        void HideSelf()
        {
            switch (m_PreUIID)
            {
                case UIFlag.ui_chat:
                    (UIManager.GetUIWnd(UIFlag.ui_chat)).SetActiveByRoot(true);
                    break;
                case UIFlag.ui_idol_member:
                    (UIManager.GetUIWnd(UIFlag.ui_idol_member)).CachedGameObject.SetActive(true);
                    break;
                case UIFlag.ui_dance_ball_rank:
                    if (UIManager.IsUIShowing(UIFlag.ui_select_room))
                    {
                        (UIManager.GetUIWnd(UIFlag.ui_select_room)).SetActiveByRoot(true);
                    }
                    (UIManager.GetUIWnd(UIFlag.ui_dance_ball_rank)).SetActiveByRoot(true);
                    break;
                default:
                    break;
            }

            UIManager.HideUIWnd(this.UIID);
            Common.Messenger.Messenger.Broadcast("ExitOtherPlayerInfo");
        }

        private void OnFoldTopClick(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            // Folding plays the right panel forward, turns the arrow 180 degrees and plays the
            // character tween in reverse. Unfolding does the opposite.
            if (closeMenu)
            {
                m_RightTween.PlayReverse();
                m_SpriteFoldTop.cachedTransform.localEulerAngles = Vector3.zero;
                m_CharacterTween.PlayForward();
            }
            else
            {
                m_RightTween.PlayForward();
                m_SpriteFoldTop.cachedTransform.localEulerAngles = new Vector3(0, 0, 180);
                m_CharacterTween.PlayReverse();
            }
            closeMenu = !closeMenu;
            UIMessageMgr.ShowMsgWait(false, "");
        }

        void ClickFamily(GameObject go)
        {
            UI_FamilyWnd.CreateUI(m_PlayerInfoID, false, m_RoleInfo, PreUIID);
        }

        void ClickCloths(GameObject go)
        {
            // Default fashion items are removed from the equipment list; only the rest can be
            // previewed. If nothing remains, a tip is shown instead.
            List<ClientItemData> clothsDateList = Config_t_default_fashion.Singleton.EliminateDefault(m_RoleInfo.Equip);
            if (clothsDateList.Count > 0)
            {
                UI_ItemInfoPreviewWnd.ClothsShowParam param = new UI_ItemInfoPreviewWnd.ClothsShowParam()
                {
                    isItemInfo = false,
                    modelID = m_RoleInfo.ModelID,
                    curShowClothsData = clothsDateList,
                };
                UI_ItemInfoPreviewWnd.Create(param);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("当前没有需要详情展示的装备"));
            }
        }

        void ClickReport(GameObject go)
        {
            UI_ReportWnd.Create(new ClientData.ChatParam(m_RoleInfo.RoleID, m_RoleInfo.Name, ClientData.ReportType.InfoReport), UIFlag.ui_chat_player_board);
        }
        /// <summary>
        /// This and ClickReport2 file the same InfoReport as ClickReport and differ only by
        /// extraTitle. The {0} in the title is left for the report window to fill in.
        /// </summary>
        void ClickReport1(GameObject go)
        {
            UI_ReportWnd.Create(new ClientData.ChatParam(m_RoleInfo.RoleID, m_RoleInfo.Name, ClientData.ReportType.InfoReport)
            {
                extraTitle = "[FEFEFE]您正在举报[-][FF0000]{0}[-][FEFEFE]的信息[-]"
            }, UIFlag.ui_chat_player_board);
        }
        void ClickReport2(GameObject go)
        {
            UI_ReportWnd.Create(new ClientData.ChatParam(m_RoleInfo.RoleID, m_RoleInfo.Name, ClientData.ReportType.InfoReport)
            {
                extraTitle = "[FEFEFE]您正在举报[-][FF0000]{0}[-][FEFEFE]的签名[-]"
            }, UIFlag.ui_chat_player_board);
        }
        void ClickGoGack(GameObject go)
        {
            HideSelf();
        }
    }
}
