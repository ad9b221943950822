/*
 * Runs the player's own profile window. It wires the tab strip and the side buttons, and it
 * switches between the fold, beautify and dressed-up layouts. A character texture control shows a
 * 3D model of the player, or of a partner on the Couple tab. Showing the window adds message
 * listeners, picks a tab from the Content passed as extra data and calls Reset, which sends
 * control to the matching tab controller. Hiding removes those listeners, destroys the cached self
 * model and the background texture, and disposes the couple and dressed-up controllers. An edited
 * photo is encoded as JPG, hashed, recorded locally and uploaded, and a rejection reply rolls that
 * photo back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using ClientDataModel;
using Common;
using Common.Messenger;
using Newbie;
using NewPlayer;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 玩家个人资料界面
/// </summary>

namespace Modules.UI
{
    /// <summary>
    /// Implements ILittleRedPointable so the window can offer a red-dot marker for the aquarium
    /// button.
    /// </summary>
    public class UI_PersonalInfoNewWnd : UIWndBase, ILittleRedPointable
    {
        /// <summary>
        /// Start-up options passed as extra data through Create; OnShowWnd reads them to choose the
        /// first tab and, for the Setting tab, a sub-tab.
        /// </summary>
        public class Content
        {
            public TagType SelectedTag;

            /// <summary>
            /// NONE means no sub-tab is requested, and Reset then leaves the settings control's own
            /// default alone.
            /// </summary>
            public UISettingCtrl.TagType SelectedSettingTag = UISettingCtrl.TagType.NONE;
        }

        /// <summary>
        /// Values are cast to and from tab indices (OnChooseHandle, OnShowWnd, SelectInfo), so
        /// member order must match the tab order in m_TagManager.
        /// </summary>
        public enum TagType
        {
            Info,       //个人资料
            Couple,     //情侣关系
            Crew,       //兄弟战队
            Gift,       //礼物记录
            Setting,    //基础设置
            Sprite,     //精灵
            Acount,     //个人邀请关系
            Master,     //师徒关系
        }

        /// <summary>
        /// Static copy of the player's role data, refreshed in InitWndOnAwake and OnChageMoodClick;
        /// OnPhotoEditOver reads server id, role id and photo slots from it.
        /// </summary>
        public static ClientData.RoleInfoData roleInfo;
        /// <summary>
        /// Filled from GameHelper.GetMyBirthday and handed to the birthday editing window.
        /// </summary>
        public class BirthdayDate
        {
            public int m_Year;
            public int m_Month;
            public int m_Day;
        }

        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;

        [SerializeField]
        private UI_TagManager m_TagManager;

        [SerializeField]
        private UISprite m_SpriteAquarium;

        [SerializeField]
        private UISprite m_SpriteFamily;

        [SerializeField]
        private UISprite m_SpriteGallery;

        [SerializeField]
        private UISprite m_SpriteDressedUp;

        [SerializeField]
        private UISprite m_SpriteBeautify;

        [SerializeField]
        private UISprite m_SpriteClothsDetail;

        [SerializeField]
        private UISprite m_SpriteFoldTop;

        [SerializeField]
        private TweenPosition m_RightTween;

        [SerializeField]
        private TweenPosition m_FoldTopTween;

        [SerializeField]
        private TweenPosition m_FoldTopTween2;

        [SerializeField]
        private TweenPosition m_LeftTween;

        [SerializeField]
        private UISprite m_ChangeBirthday;

        [SerializeField]
        private GameObject m_ChangeMood;

        [SerializeField]
        private UIInfoCtrl_Info m_UIInfoCtrl;

        [SerializeField]
        private UICoupleCtrl m_UICoupleCtrl;

        [SerializeField]
        private UICrewCtrl m_UICrewCtrl;

        [SerializeField]
        private UIGiftCtrl m_UIGiftCtrl;

        [SerializeField]
        private UISettingCtrl m_UISettingCtrl;

        [SerializeField]
        private UISpriteCtrl m_UISpriteCtrl;

        [SerializeField]
        private UIAcountCtrl m_UIAcountCtrl;

        [SerializeField]
        private UIMasterCtrl masterCtrl;

        [SerializeField]    //美化界面
        private UISprite m_spriteBeautify;

        [SerializeField]
        private UILabel m_labelBeautify;

        [SerializeField]    //退出美化界面动画
        private TweenPosition m_CharacterTween;

        [SerializeField]
        private UI_DressedUpCtrl m_DressedUpCtrl;

        [SerializeField]
        private UI_VipSettingNewWidget m_vipSettings;

        [SerializeField]
        private UI_DecorateNewCtrl m_decorateCtrl;

        [SerializeField]
        private UI_ChatBubbleNewCtrl m_chatCtrl;

        [SerializeField]
        private UI_BeautifyCardNewCtrl m_beautifyCtrl;

        [SerializeField]    //美化界面动画
        private TweenPosition m_BeautifyRightTween;

        [SerializeField]
        private GameObject BtnHelp;

        [SerializeField]
        private UITexture m_TxBg;

        [SerializeField]
        private GameObject m_TopLeft;

        /// <summary>
        /// Objects hidden by HideObj while the right menu is folded away.
        /// </summary>
        [SerializeField]
        private GameObject[] m_Hide; //控制隐藏的按钮

        /// <summary>
        /// Shows this window synchronously under its own flag, recording preID as the window to
        /// return to and passing exData as the Content that OnShowWnd reads.
        /// </summary>
        public static void Create(UIFlag preID, Content exData, UIFlag hideID)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_personal_info_new, preID, false, exData, hideID);
        }

        public UITexture TxBg
        {
            get
            {
                return m_TxBg;
            }
        }
        public TweenPosition WndLeftAmnim { get { return m_LeftTween; } }
        public TweenPosition WndRightAmnim { get { return m_RightTween; } }
        public TweenPosition WndFoldTopAnim2 { get { return m_FoldTopTween2; } }

        protected sealed override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_personal_info_new;
        }

        /// <summary>
        /// Set by the OnPhotoCellClick message; OnPhotoEditOver writes the new avatar to this cell
        /// and uses its Index as the upload slot.
        /// </summary>
        UI_Cell_PhotoNew m_SelectPhoto;  //当前选中的照片


        private TagType m_selectedTag = TagType.Info;
        /// <summary>
        /// Player model loaded by YieldShowSelfCharacter and reused by later Reset calls; OnHideWnd
        /// destroys it and sets it back to null.
        /// </summary>
        private NewPlayer.UIPlayer m_selfCharacter = null;
        private Content m_content = null;
        /// <summary>
        /// True while the beautify panels are open; ClickGoGack uses it so the close button leaves
        /// beautify mode instead of closing the window.
        /// </summary>
        private bool isInBeautifyWnd;
        /// <summary>
        /// Fold state of the right menu, flipped by OnFoldTopClick and forced back to false when
        /// beautify or dressed-up mode opens.
        /// </summary>
        private bool closeMenu = false;
        private ImageAssetItem m_BgImage;

        /// <summary>
        /// Runs once when the window wakes. It binds the button handlers and sets the visibility of
        /// the Acount and Master tabs from their flags. It then initialises the beautify and
        /// dressed-up controllers from the player singleton, loads the background and requests the
        /// popularity rank.
        /// </summary>
        public sealed override void InitWndOnAwake()
        {
            Debug.Log("名字能否变色：" + CSingleton<ClientPlayer>.Singleton.RoleInfo.NameColorItemID.ToString());
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnClose).onClick = ClickGoGack;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            UIEventListener.Get(m_SpriteFoldTop.gameObject).onClick = OnFoldTopClick;
            UIEventListener.Get(m_SpriteAquarium.gameObject).onClick = OnAquariumClick;
            UIEventListener.Get(m_SpriteFamily.gameObject).onClick = OnFamilyClick;
            UIEventListener.Get(m_ChangeBirthday.gameObject).onClick = OnChangeBirthdayClick;
            UIEventListener.Get(m_ChangeMood).onClick = OnChageMoodClick;
            UIEventListener.Get(m_spriteBeautify.gameObject).onClick = OnBeautifyClick;
            UIEventListener.Get(m_SpriteGallery.gameObject).onClick = OnGalleryClick;
            UIEventListener.Get(m_SpriteDressedUp.gameObject).onClick = OnDressedUpClick;
            UIEventListener.Get(m_SpriteClothsDetail.gameObject).onClick = OnClothsDetailClick;
            showMasterTag = false;

            GameObject acount = GameObject.Find("Acount");
            GameObject master = m_TagManager.transform.Find("Master").gameObject;
            acount.gameObject.SetActive(showAccountTag);
            master.SetActive(showMasterTag);
            // hideInactive must be set before Reposition so the grid closes the gaps left by the
            // hidden tabs instead of keeping empty slots.
            UIGrid grid = m_TagManager.GetComponent<UIGrid>();
            grid.hideInactive = true;
            grid.Reposition();

            // From here on, every tab click goes through OnChooseHandle, which updates
            // m_selectedTag and calls Reset.
            m_TagManager.onChooseHandle += OnChooseHandle;

            // Cached before ExchangeInit and before any photo upload that reads it.
            roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;

            m_labelBeautify.text = Localization.Get("美化");
            m_beautifyCtrl.Init(CSingleton<ClientPlayer>.Singleton.mineDecorateDic, true);
            m_DressedUpCtrl.Init(CSingleton<ClientPlayer>.Singleton.GetCurrDressedUp, true, true, true);
            ExchangeInit();

            BgImageInit();

            CSingleton<ClientPlayer>.Singleton.SendMsgGetPopularityRank();

            // Each anchor group is pushed in from the screen edge named by ESafeArea; the currency
            // anchor also gets one child path passed in a list.
            SafeArea.AddComponent(transform.Find("Panel_25/LeftBtnRoot"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_25/Message"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_25/DressedUp/Left"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_25/DressedUp/Right"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_25/Beautify"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"), ESafeArea.Right, new List<string>() { "CurrencyRoot/Sprite_TopCurrencyBG" });
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_27/AnchorTopLeft"), ESafeArea.Left);
        }

        /// <summary>
        /// The index is converted through its decimal text: Enum.Parse accepts numeric strings, so
        /// index 2 becomes Crew. A number with no named member still parses, and Reset then reaches
        /// its default case and throws.
        /// </summary>
        private void OnChooseHandle(int index)
        {
            m_selectedTag = (TagType)Enum.Parse(typeof(TagType), index.ToString());
            Reset();
        }

        /// <summary>
        /// Routes to the controller of m_selectedTag. Most tabs show the player's own model. Couple
        /// lets its controller supply a partner model through the callback and falls back to the
        /// self model when it passes null. Master does nothing here. The method also runs on the
        /// RefreshPlayerInfo message and after leaving beautify mode.
        /// </summary>
        private void Reset()
        {
            switch (m_selectedTag)
            {
                case TagType.Info:
                    ShowSelfCharacter();
                    m_UIInfoCtrl.Reset();
                    break;
                case TagType.Couple:
                    m_UICoupleCtrl.Reset((uiCha) =>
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
                    break;
                case TagType.Crew:
                    ShowSelfCharacter();
                    m_UICrewCtrl.Reset();
                    break;
                case TagType.Gift:
                    ShowSelfCharacter();
                    break;
                case TagType.Setting:
                    // Only applies a settings sub-tab when the window was opened with Content that
                    // named one.
                    if (m_content != null && m_content.SelectedSettingTag != UISettingCtrl.TagType.NONE)
                    {
                        m_UISettingCtrl.SetDefaultSelect(m_content.SelectedSettingTag);
                    }
                    ShowSelfCharacter();
                    break;
                case TagType.Sprite:
                    m_UISpriteCtrl.InitData();
                    ShowSelfCharacter();
                    break;
                case TagType.Acount:
                    m_UIAcountCtrl.InitInfo();
                    ShowSelfCharacter();
                    break;
                case TagType.Master:
                    break;
                default:

                    throw new InvalidOperationException("Unknown tag type: " + m_selectedTag.ToString());
            }

        }

        /// <summary>
        /// Model loading may take several frames, so it runs as a coroutine on this component.
        /// </summary>
        void ShowSelfCharacter()
        {
            StartCoroutine(YieldShowSelfCharacter());
        }

        /// <summary>
        /// With a cached model the texture target is set at once. Otherwise the method shows the
        /// wait mask, hides the texture and starts loading the model with the current clothes and
        /// leading spirit. It then yields one frame at a time until the load callback sets isLoad,
        /// and only then shows the texture and removes the mask.
        /// </summary>
        IEnumerator YieldShowSelfCharacter()
        {
            if (m_selfCharacter != null)
            {


                m_CharacterCtrl.TargetPlayer = m_selfCharacter;
            }
            else
            {
                UIMessageMgr.ShowMsgWait(true, "");
                m_CharacterCtrl.ui_Tx.cachedGameObject.SetActive(false);
                bool isLoad = false;
                AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                                                                 CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(),
                    (result) =>
                    {
                        // The flag is set inside the callback because that is the only sign the
                        // asynchronous load has finished; the loop below waits on it.
                        isLoad = true;
                        // Storing the result here lets later tab switches reuse the model instead
                        // of loading it again.
                        m_selfCharacter = result;
                        m_selfCharacter.CreateRoleCamera();

                        m_CharacterCtrl.TargetPlayer = m_selfCharacter;

                    }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, true, true, true
                );
                while (!isLoad)
                {
                    yield return null;
                }
                m_CharacterCtrl.ui_Tx.cachedGameObject.SetActive(true);
                UIMessageMgr.ShowMsgWait(false, "");

            }
        }

        /// <summary>
        /// Every listener added here has a matching RemoveListener in OnHideWnd, so a change to one
        /// list must be mirrored in the other. EnterPlayerInfo is broadcast here, and HideSelf
        /// broadcasts ExitPlayerInfo as its pair.
        /// </summary>
        public sealed override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            Messenger.AddListener("RefreshPlayerInfo", Reset);
            Messenger.AddListener("RefreshCoupleCards", RefreshCoupleCards);
            Messenger.AddListener("ChangeInfoRes", ChangeInfoResHandle);
            Messenger.AddListener("OnChangeMoodSuc", RefreshMood);

            Messenger.AddListener("OnChangeHeadFrameSuc", RefreshHeadFrame);

            Messenger.Broadcast("EnterPlayerInfo");

            // The as-cast gives null for missing or non-Content extra data, which selects the Info
            // tab below.
            m_content = wndData != null ? (wndData.ExData as Content) : null;
            if (m_content != null)
            {
                // The tab strip highlight and m_selectedTag are set together so the visible tab
                // matches what Reset shows.
                m_TagManager.SetSelectedIndex((int)m_content.SelectedTag);
                m_selectedTag = m_content.SelectedTag;
            }
            else
            {
                m_selectedTag = TagType.Info;
            }

            // The world map is hidden while this window is open; OnHideWnd turns it back on except
            // in the cases listed there.
            AppInterface.GUIModule.WorldMapCtrl.SetActive(false);
            SetActiveByRoot(true);

            Reset();
        }

        /// <summary>
        /// Undoes OnShowWnd. The target is cleared before the self model is destroyed, so the
        /// texture control stops pointing at it. The world map comes back unless the previous
        /// window was the LBS map or the idol member window. Decoration is applied again and the
        /// background texture is freed.
        /// </summary>
        public sealed override void OnHideWnd()
        {
            base.OnHideWnd();

            Messenger.RemoveListener("ChangeInfoRes", ChangeInfoResHandle);
            Messenger.RemoveListener("RefreshPlayerInfo", Reset);
            Messenger.RemoveListener("RefreshCoupleCards", RefreshCoupleCards);
            Messenger.RemoveListener("OnChangeMoodSuc", RefreshMood);
            Messenger.RemoveListener("OnChangeHeadFrameSuc", RefreshHeadFrame);



            m_CharacterCtrl.TargetPlayer = null;
            if (m_selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_selfCharacter.number);
                m_selfCharacter = null;
            }

            // When the window was opened from the LBS map or the idol member window, the world map
            // is left inactive.
            if (PreUIID != UIFlag.ui_lbsmap && PreUIID != UIFlag.ui_idol_member)
            {
                AppInterface.GUIModule.WorldMapCtrl.SetActive(true);
            }
            CSingleton<ClientPlayer>.Singleton.UseDecorate();
            ClearData();
            m_UICoupleCtrl.Dispose();
            m_DressedUpCtrl.Dispose();
        }


        /// <summary>
        /// ClearData runs first, so any earlier image is destroyed and m_BgImage is null before the
        /// check. A new load therefore starts, and its callback assigns the texture once the asset
        /// is ready.
        /// </summary>
        public void BgImageInit()
        {
            ClearData();
            if (m_BgImage == null)
            {
                m_BgImage = new ImageAssetItem("Personal/Bg", "personal_default_bg");
                m_BgImage.Load(() => { m_TxBg.mainTexture = m_BgImage.TexObject; });
            }
        }

        /// <summary>
        /// Destroys the background asset and clears the texture reference; calling it when nothing
        /// is loaded does nothing.
        /// </summary>
        public void ClearData()
        {
            if (m_BgImage != null)
            {
                m_BgImage.Destroy();
                m_BgImage = null;
                m_TxBg.mainTexture = null;

            }

        }


        void RefreshCoupleCards()
        {
            m_UICoupleCtrl.RefreshCoupleCards();
        }

        /// <summary>
        /// The close button works as a back button: in beautify mode it calls OnBeautifyClick to
        /// return to the card view, otherwise it closes the window.
        /// </summary>
        void ClickGoGack(GameObject go)
        {
            if (isInBeautifyWnd) OnBeautifyClick(null);
            else HideSelf();
        }
        void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.PersonalInfo);
        }

        void OnFamilyClick(GameObject go)
        {
            UI_FamilyWnd.CreateUI(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, true, null, PreUIID);

        }

        /// <summary>
        /// Toggles the right menu. While unfolded, the right panel tweens forward (out) and the
        /// character tween reverses; while folded, both run the other way. SetFoldTopState reads
        /// closeMenu before it flips, so the call must stay above the toggle. Folding also hides
        /// the m_Hide objects.
        /// </summary>
        void OnFoldTopClick(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            if (closeMenu)
            {
                m_RightTween.PlayReverse();
                m_CharacterTween.PlayForward();
            }
            else
            {
                m_RightTween.PlayForward();
                m_CharacterTween.PlayReverse();
            }
            SetFoldTopState();
            closeMenu = !closeMenu;
            HideObj(closeMenu);
            UIMessageMgr.ShowMsgWait(false, "");
        }

        /// <summary>
        /// Passes this window as the previous one and m_PreUIID as data, so the aquarium window can
        /// return here.
        /// </summary>
        void OnAquariumClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_aquarium, UIFlag.ui_aquarium, m_UIID, true, m_PreUIID, m_UIID);
        }

        /// <summary>
        /// Decides from the state before the toggle. Unfolded (false) turns the arrow 180 degrees,
        /// doubles its scale and plays the fold tween forward. Folded (true) sets rotation and
        /// scale back and reverses the tween.
        /// </summary>
        void SetFoldTopState()
        {
            if (closeMenu)
            {
                m_SpriteFoldTop.cachedTransform.localEulerAngles = Vector3.zero;
                m_SpriteFoldTop.cachedTransform.localScale = Vector3.one;
                m_FoldTopTween.PlayReverse();
            }
            else
            {
                m_SpriteFoldTop.cachedTransform.localEulerAngles = new Vector3(0, 0, 180);
                m_SpriteFoldTop.cachedTransform.localScale = new Vector3(2, 2, 2);
                m_FoldTopTween.PlayForward();
            }
        }

        void OnChangeBirthdayClick(GameObject go)
        {

            int month;
            int day;
            int year;

            // Reads the stored birthday into the three locals that seed the editing window.
            GameHelper.GetMyBirthday(out year, out month, out day);
            UI_FixBirthdayWnd.Create(new BirthdayDate()
            {
                m_Year = year,
                m_Month = month,
                m_Day = day
            });

        }

        void OnChageMoodClick(GameObject go)
        {
            // Reloaded first so the mood window starts from the current mood value.
            roleInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            UI_FixMoodWnd.Create(new UI_FixMoodWnd.MoodIndex()
            {
                m_moodIndex = roleInfo.Mood
            });
        }
        /// <summary>
        /// 美化界面事件
        /// </summary>
        /// <param name="go"></param>
        public void OnBeautifyClick(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            m_CharacterTween.PlayForward();
            closeMenu = false;
            if (!m_vipSettings.Show)
            {
                m_RightTween.PlayForward();
                m_FoldTopTween2.PlayForward();
                m_BeautifyRightTween.PlayReverse();
                m_SpriteFoldTop.cachedTransform.localEulerAngles = Vector3.zero;
                m_SpriteFamily.cachedTransform.gameObject.SetActive(false);
                m_SpriteGallery.cachedTransform.gameObject.SetActive(false);
                m_SpriteDressedUp.cachedTransform.gameObject.SetActive(false);
                m_SpriteAquarium.cachedTransform.gameObject.SetActive(false);
                isInBeautifyWnd = true;
            }
            else
            {
                m_RightTween.PlayReverse();
                m_FoldTopTween2.PlayReverse();
                m_BeautifyRightTween.PlayForward();
                m_SpriteFoldTop.cachedTransform.localEulerAngles = Vector3.zero;
                m_SpriteFamily.cachedTransform.gameObject.SetActive(true);
                m_SpriteGallery.cachedTransform.gameObject.SetActive(true);
                m_SpriteDressedUp.cachedTransform.gameObject.SetActive(true);
                m_SpriteAquarium.cachedTransform.gameObject.SetActive(true);
                isInBeautifyWnd = false;
            }


            // Read once before flipping, so all three controls and the label get the same new
            // state.
            bool show = m_vipSettings.Show;
            m_vipSettings.Show = !show;
            m_decorateCtrl.Show = !show;
            m_chatCtrl.Show = !show;
            m_labelBeautify.text = m_vipSettings.Show ? Localization.Get("名片") : Localization.Get("美化");
            if (m_vipSettings.Show)
            {
                if (m_selfCharacter != null)
                {
                    // The model is dismounted before it is handed to m_vipSettings.Reset.
                    m_selfCharacter.RideDownVehicle();
                }

                m_vipSettings.Reset(m_selfCharacter);
                m_decorateCtrl.Reset();
                m_chatCtrl.Reset();
            }
            else
            {
                if (m_selfCharacter != null)
                {
                    m_selfCharacter.model.Fly();
                    m_selfCharacter.RideOnVehicle();
                }
                Reset();
                m_chatCtrl.HideChat();
                // Called before UseDecorate, so decoration is applied after the decorate control
                // has been reset.
                m_decorateCtrl.ResetChanged();
                CSingleton<ClientPlayer>.Singleton.UseDecorate();
            }

            UIMessageMgr.ShowMsgWait(false, "");
        }
        /// <summary>
        /// 图鉴按钮点击事件
        /// </summary>
        /// <param name="go"></param>
        void OnGalleryClick(GameObject go)
        {
            // The gallery opens only when the handbook function switch is on; otherwise a tip is
            // shown.
            if (CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_HandBook))
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, m_UIID, true, m_PreUIID, m_UIID);
            else
                UIMessageMgr.ShowMessageTips(Localization.Get("图鉴暂未开启"));
        }

        /// <summary>
        /// SelectInfo first switches to the Info tab and hides the other tabs. The side panels then
        /// tween out and the dressed-up control is shown.
        /// </summary>
        void OnDressedUpClick(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            SelectInfo();
            closeMenu = false;
            m_SpriteFoldTop.cachedTransform.localEulerAngles = Vector3.zero;
            m_LeftTween.PlayForward();
            m_RightTween.PlayForward();
            m_FoldTopTween2.PlayForward();
            m_CharacterTween.PlayForward();
            m_DressedUpCtrl.Show = true;
            m_DressedUpCtrl.ShowDressedUp();
            UIMessageMgr.ShowMsgWait(false, "");
        }

        void OnClothsDetailClick(GameObject go)
        {
            // Default fashion items are filtered out, and the preview opens only if at least one
            // equipped item remains.
            List<ClientItemData> curShowClothsData = Config_t_default_fashion.Singleton.EliminateDefault(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            if (curShowClothsData.Count > 0)
            {
                UI_ItemInfoPreviewWnd.Create(new UI_ItemInfoPreviewWnd.ClothsShowParam()
                {
                    isItemInfo = false,
                    modelID = CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                    curShowClothsData = curShowClothsData
                });
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("当前没有需要详情展示的装备"));
            }
        }

        /// <summary>
        /// Index 0 is the Info tab, matching TagType.Info, so the strip highlight and m_selectedTag
        /// agree before Reset.
        /// </summary>
        public void SelectInfo()
        {
            BtnState(false);
            m_selectedTag = TagType.Info;
            m_TagManager.SetSelectedIndex(0);
            Reset();
        }
        /// <summary>
        /// Index 0 (Info) is never changed. The tabs named Acount and Master follow their own flags
        /// whatever isOpen is, the other tabs follow isOpen, and the top-left group follows it too.
        /// </summary>
        public void BtnState(bool isOpen)
        {
            for (int i = 0; i < m_TagManager.TagArray.Count; i++)
            {
                if (i != 0)
                {
                    GameObject tagObject = m_TagManager.TagArray[i].m_Cell.gameObject;
                    if (tagObject.name == "Acount")
                    {
                        tagObject.SetActive(showAccountTag);
                    }
                    else if (tagObject.name == "Master")
                    {
                        tagObject.SetActive(showMasterTag);
                    }
                    else
                    {
                        tagObject.SetActive(isOpen);
                    }
                }
            }
            m_TopLeft.SetActive(isOpen);
        }

        /// <summary>
        /// Hides this window and then brings back the one it was opened from. The task window is
        /// shown again and the chat window is reactivated. The idol member and illustration windows
        /// are restored only if they still exist. ExitPlayerInfo is broadcast in every case.
        /// </summary>
        void HideSelf()
        {
            UIManager.HideUIWnd(UIID);
            if (PreUIID == UIFlag.ui_task)
            {
                UIManager.ShowUISync(UIFlag.ui_task, UIFlag.ui_task, UIID, true, null, UIID);
            }
            else if (PreUIID == UIFlag.ui_chat)
            {
                UIWndBase w = UIManager.GetUIWnd(UIFlag.ui_chat);
                w.CachedGameObject.SetActive(true);
            }
            else if (PreUIID == UIFlag.ui_idol_member)
            {
                UIWndBase w = UIManager.GetUIWnd(UIFlag.ui_idol_member);
                if (w != null)
                {
                    w.SetActiveByRoot(true);
                }
            }
            else if (PreUIID == UIFlag.ui_illustration)
            {
                UIWndBase w = UIManager.GetUIWnd(UIFlag.ui_illustration);
                if (w != null)
                {
                    w.SetActiveByRoot(true);
                }
            }
            Messenger.Broadcast("ExitPlayerInfo");
        }

        /// <summary>
        /// Runs on the ChangeInfoRes message and shows the save-success tip.
        /// </summary>
        void ChangeInfoResHandle()
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("PersonInfoSaveInfoSuc"));
        }
        /// <summary>
        /// Null checks let these refresh calls come from messages without a bound info control
        /// causing an error.
        /// </summary>
        public void RefreshName()
        {
            if (null != m_UIInfoCtrl)
            {
                m_UIInfoCtrl.ResetName();
            }
        }
        public void RefreshMood()
        {
            if (m_UIInfoCtrl != null)
            {
                m_UIInfoCtrl.ResetMood();
            }
        }
        public void RefreshHeadFrame()
        {
            if (m_UIInfoCtrl != null)
            {
                m_UIInfoCtrl.ResetHeadFrame();
            }
        }
        /// <summary>
        /// For each unlocked beautify card id, it looks up the card config. It considers only
        /// configs with a nonzero f_Exchange and a type other than 5. When the player's merge
        /// dictionary has an entry keyed by that f_Exchange, the entry is marked exchanged.
        /// </summary>
        public void ExchangeInit()
        {
            for (int i = 0, imax = CSingleton<ClientPlayer>.Singleton.unlockedList.Count; i < imax; i++)
            {
                Item_t_beautify_card mConfig = null;
                mConfig = Config_t_beautify_card.Singleton.GetConfig(CSingleton<ClientPlayer>.Singleton.unlockedList[i]);
                if (mConfig != null && mConfig.f_Exchange != 0 && mConfig.f_Type != 5)
                {
                    if (CSingleton<ClientPlayer>.Singleton.GetAllMerge.ContainsKey(mConfig.f_Exchange))
                    {
                        CSingleton<ClientPlayer>.Singleton.GetAllMerge[mConfig.f_Exchange].m_isExchange = true;
                    }
                    else
                    {
                        CSingleton<ClientPlayer>.Singleton.GetAllMerge[mConfig.f_Exchange].m_isExchange = false;
                    }
                }
            }
        }

        /// <summary>
        /// The photo messages use the base register and remove hooks, unlike the listeners tied to
        /// OnShowWnd and OnHideWnd.
        /// </summary>
        public sealed override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<UI_Cell_PhotoNew>.AddListener("OnPhotoCellClick", OnPhotoCellClick);
            Messenger<Texture, uint>.AddListener("OnPhotoEditOver", OnPhotoEditOver);
        }
        public sealed override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<UI_Cell_PhotoNew>.RemoveListener("OnPhotoCellClick", OnPhotoCellClick);
            Messenger<Texture, uint>.RemoveListener("OnPhotoEditOver", OnPhotoEditOver);
        }

        private void OnPhotoCellClick(UI_Cell_PhotoNew data)
        {
            m_SelectPhoto = data;
        }


        /// <summary>
        /// The order of steps matters. The chosen cell shows the new texture first, then it is
        /// encoded as JPG and the MD5 of the bytes is computed. The hash is stored on roleInfo for
        /// slot _index and the local cache is updated. The upload request then carries server id,
        /// player id, the cell's Index and the hash.
        /// </summary>
        private void OnPhotoEditOver(Texture data, uint _index)
        {
            if (m_SelectPhoto != null)
                m_SelectPhoto.SetAvartar(data);
            // The texture is cast to Texture2D because EncodeToJPG is defined on Texture2D.
            Texture2D tex = data as Texture2D;
            byte[] bytes = tex.EncodeToJPG();

            string textureMD5 = PhotoCreatHelp.GetMD5HashFromFile(bytes);

            Hashtable _table = new Hashtable();
            _table.Add("serverid", roleInfo.SereverID);  //服务器id
            _table.Add("playerid", roleInfo.RoleID);//玩家ID
            _table.Add("index", m_SelectPhoto.Index);   //上传哪一张照片
            _table.Add("textureMD5", textureMD5);

            roleInfo.SetPhotoValue(_index, textureMD5);

            PhotoLoadHelp.instance.UpdatePhotoItem((int)roleInfo.SereverID, roleInfo.RoleID, m_SelectPhoto.Index, false, tex);

            WebServer.instance.PostFile("photo", "upload", _table, bytes, (result) =>
          {
              // A reply is handled only when it has no transport error and a non-empty body.
              if (string.IsNullOrEmpty(result.error) && !string.IsNullOrEmpty(result.text))
              {
                  bool isTrue = false;
                  // A body that parses as a boolean ("true" or "false", either value) ends
                  // handling with no further action.
                  if (bool.TryParse(result.text, out isTrue))
                  {

                      return;
                  }
                  JSONNode info = JSON.Parse(result.text);
                  int res = info["code"].AsInt;
                  // A code of -1 with msgCode 1005 marks the picture as rejected. The rejection
                  // message is shown, the photo is removed from the local cache and from roleInfo
                  // for the selected slot, and the photo detail view is told to close.
                  if (res == -1)   //出错
                  {
                      int msgCode = info["msgCode"].AsInt;
                      if (msgCode == 1005)
                      {
                          UIMessageMgr.ShowMessageBoxOnlyOK("这是一张不合规图片，请勿上传！", () =>
                          {
                          });
                          PhotoLoadHelp.instance.DeletePhotoItem((int)roleInfo.SereverID, roleInfo.RoleID, m_SelectPhoto.Index);
                          roleInfo.DeletePhoto(m_SelectPhoto.Index);
                          Messenger.Broadcast("Str_OnPhotoDetailCtrlClose");
                      }
                  }
              }
          });
        }



        /// <summary>
        /// Passing true deactivates each m_Hide object and false activates it, as the fold toggle
        /// needs.
        /// </summary>
        public void HideObj(bool hide)
        {
            for (int i = 0, imax = m_Hide.Length; i < imax; i++)
            {
                m_Hide[i].SetActive(!hide);
            }
        }
        /// <summary>
        /// Lets other code move the character forward or back with the same tween that the fold and
        /// beautify actions use.
        /// </summary>
        public void ChangeCharacterTween(bool forward)
        {
            if (forward)
            {
                m_CharacterTween.PlayForward();
            }
            else
            {
                m_CharacterTween.PlayReverse();
            }
        }
        public void HideMessage(bool hide)
        {

        }


        /// <summary>
        /// These flags set the visibility of the Acount and Master tabs in InitWndOnAwake and
        /// BtnState; both start false.
        /// </summary>
        bool showAccountTag = false;
        bool showMasterTag = false;


        /// <summary>
        /// Shows the red dot when the aquarium reports that all rewards can be claimed.
        /// </summary>
        private bool ShowAquariumPoint()
        {
            return CSingleton<ClientFish>.Singleton.CheckAquariumCanRewardAll();
        }

        /// <summary>
        /// Yields one red-dot entry for the aquarium button, offset by (25, 25) and not tied to any
        /// function-open key; ShowAquariumPoint decides when it is visible.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(
                eFuncOpenKey.None,
                m_SpriteAquarium,
                new Vector3(25, 25, 0),
                ShowAquariumPoint
            );
        }
    }
}
