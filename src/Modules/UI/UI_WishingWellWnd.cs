/*
 * Runs the wishing-well window through its three levels: a main view of three cards, a second view
 * listing the wish pools of the chosen type with one, ten and hundred wish buttons, and a preview
 * panel for the selected pool. OnShowWnd loads the card art and effects and starts InitData.
 * InitData waits for WishingWellCtrl to finish loading its model, captures two blurred backgrounds
 * and only then sets ReadyShow, after which OnReadShow plays the card tween. A wish button goes
 * through WishingWellCall, which checks coin counts, may buy coins through the mall and then sends
 * the request. The reply arrives as the "OnWishingWellCall" message; depending on the static
 * isShowAnim flag, it leads either to the coin-throw animation or straight to the reward window,
 * whose close message restores the UI. Most methods share m_SelectType and m_SelectedID, so a type
 * must be chosen before the list, prices and wish calls make sense.
 */
using Common;
using Common.Messenger;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using CommonColor;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// Besides being a UI window, the class supplies little-red-point markers through
    /// ILittleRedPointable for the two cards and the single-wish button.
    /// </summary>
    public sealed class UI_WishingWellWnd : UIWndBase, ILittleRedPointable
    {
        #region UI_Object

        [SerializeField]
        GameObject m_MainRoot;
        [SerializeField]
        GameObject m_SecondRoot;

        [SerializeField]
        GameObject m_BtnBack;

        [SerializeField]
        TweenPosition m_TpAngel;//TP表示：Tween_Position
        [SerializeField]
        TweenPosition m_TpSprite;
        [SerializeField]
        TweenPosition m_TpExchange;
        /// <summary>
        /// These three textures are not serialized; InitWndOnAwake reads them from the card tween
        /// objects, so the tweens and textures must sit on the same GameObjects.
        /// </summary>
        UITexture m_TxAngel;//TX表示：UITexture
        UITexture m_TxSprite;
        UITexture m_TxExchange;
        [SerializeField]
        UITexture m_TxBG;
        /// <summary>
        /// Created anew on every OnShowWnd and destroyed and nulled in OnHideWnd, so card art is
        /// held only while the window is shown.
        /// </summary>
        ImageAssetItem m_ImageAngel;
        ImageAssetItem m_ImageSprite;
        ImageAssetItem m_ImageExchange;
        /// <summary>
        /// ShowEffect loads each effect only while its asset field is null; OnHideWnd destroys and
        /// nulls the asset, so the next show loads it again instead of keeping a duplicate.
        /// </summary>
        Common.EffectAssetItem m_SlidingAsset;
        GameObject m_SlidingEffect;
        Common.EffectAssetItem m_SlidingAsset1;
        GameObject m_SlidingEffect1;

        [SerializeField]
        GameObject m_BtnOne;//button_sure
        [SerializeField]
        UILabel m_LabelOne;
        [SerializeField]
        GameObject m_BtnTen;//button_sure
        [SerializeField]
        UILabel m_LabelTen;
        [SerializeField]
        GameObject m_BtnHundred;//button_sure
        [SerializeField]
        UILabel m_LabelHundred;
        [SerializeField]
        UI_LabelCountDown m_FreeTips;
        [SerializeField]
        UISprite m_SpOneCurrency;
        [SerializeField]
        UISprite m_SpTenCurrency;
        [SerializeField]
        UISprite m_SpHundredCurrency;
        [SerializeField]
        UILabel m_LblOnePrice;
        [SerializeField]
        UILabel m_LblTenPrice;
        [SerializeField]
        UILabel m_LblHundredPrice;

        [SerializeField]
        GameObject m_CellRoot;
        [SerializeField]
        UIGrid m_Grid;
        /// <summary>
        /// Before any card is clicked this holds the enum's default value, and CaptureTexture uses
        /// it at show time to choose the first background.
        /// </summary>
        ClientData.eWishingWellType m_SelectType;
        [SerializeField]
        GameObject m_PrefabCell;
        /// <summary>
        /// Zero means no pool is selected; RefreshCurrentTypeWishCount does nothing in that case.
        /// ShowSecondView sets it to the first listed pool.
        /// </summary>
        uint m_SelectedID = 0;
        [SerializeField]
        GameObject m_rewardBtn;
        [SerializeField]
        GameObject m_gotobagBtn;

        [SerializeField]
        GameObject m_AnimBtn;
        [SerializeField]
        UISprite m_AnimSelectBtn;
        /// <summary>
        /// Static, so the choice is shared by every instance and survives closing the window. True
        /// plays the coin-throw animation before rewards; the toggle button shows "point_selected"
        /// when this is false.
        /// </summary>
        static bool isShowAnim = true;

        [SerializeField]
        GameObject m_currenvySprite;
        [SerializeField]
        GameObject m_currenvyAngel;
        [SerializeField]
        GameObject m_currenvyAll;

        [SerializeField]
        UI_WishingWellPreview previewPanel;

        [SerializeField]
        GameObject BtnHelp;

        [SerializeField]
        GameObject m_ObjEffect;
        [SerializeField]
        GameObject m_ObjEffect1;

        [SerializeField]
        GameObject BtnGift;
        Common.EffectAssetItem m_BtnGiftEffAsset;
        GameObject m_BtnGiftEffObj;

        [SerializeField]
        GameObject m_UpTime;
        [SerializeField]
        UILabel m_LblUpTime;

        [SerializeField]
        UILabel m_wishingCount;
        [SerializeField]
        GameObject m_wishingNode;

        /// <summary>
        /// Full-screen captures made by CaptureTexture: bg_Jl after ShowJlObject and bg_Ts after
        /// ShowTsObject. The Sprite type uses bg_Jl, and every other type uses bg_Ts.
        /// </summary>
        Texture bg_Jl;
        Texture bg_Ts;

        [SerializeField]
        UITexture m_background;
        /// <summary>
        /// True only while this window is waiting for the info reply it requested itself, so
        /// OnGetInfoHandle closes the wait indicator only when this window opened it.
        /// </summary>
        bool m_IsSendGetInfo = false;

        [SerializeField]
        GameObject m_WishRoot;
        [SerializeField]
        GameObject m_TopUIRoot;

        #endregion

        #region  MonoFunc
        protected override void SetWndFlag()
        {
            // Identifies this window to UIManager; other code compares UIID against flags like
            // this one.
            m_UIID = UIFlag.ui_wishingwell;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Each click handler replaces any earlier one on the same object, because onClick is
            // assigned rather than added to.
            UIEventListener.Get(m_BtnBack).onClick = OnClickGoBack;
            UIEventListener.Get(m_TpAngel.gameObject).onClick = OnClickSelectAngel;
            UIEventListener.Get(m_TpSprite.gameObject).onClick = OnClickSelectSprite;
            UIEventListener.Get(m_TpExchange.gameObject).onClick = OnClickSelectExchange;
            UIEventListener.Get(m_BtnOne).onClick = OnClickBtnOne;
            UIEventListener.Get(m_BtnTen).onClick = OnClickBtnTen;
            UIEventListener.Get(m_BtnHundred).onClick = OnClickHundred;
            UIEventListener.Get(m_rewardBtn).onClick = OnClickShowReward;
            UIEventListener.Get(m_gotobagBtn).onClick = OnClickGotoBag;
            UIEventListener.Get(m_AnimBtn).onClick = OnClickShowAnim;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            UIEventListener.Get(BtnGift).onClick = OnClickGift;
            m_TxAngel = m_TpAngel.GetComponent<UITexture>();
            m_TxSprite = m_TpSprite.GetComponent<UITexture>();
            m_TxExchange = m_TpExchange.GetComponent<UITexture>();
            // Info is fetched once per client session. The wait indicator stays up until the
            // "WishingWellRefreshInfo" message reaches OnGetInfoHandle.
            if (!ClientWishingWell.Singleton.IsGetInfo)
            {
                ClientWishingWell.Singleton.SendMsgGetInfo();
                UIMessageMgr.ShowMsgWait(true);
                m_IsSendGetInfo = true;
            }

            // When the free-wish countdown reaches zero, the free state is evaluated again so the
            // single button can switch to its free label.
            m_FreeTips.onFinished = OnCountDownFinished;
            // The coin's flick: HideCoinUI clears these once the coin is thrown.
            m_CoinView.panel.onClipMove = OnCoinViewMove;
            m_CoinView.onDragStarted = OnDragStarted;
            m_CoinView.onDragFinished = OnDragFinished;

            // Each anchor named by path gets a safe-area adjuster on one side. Transform.Find
            // returns null if the prefab hierarchy changes, so these paths must follow the prefab.
            Transform top = transform.Find("UI_CommonCurrency_Sprite/Panel_20/Anchor_TR");
            SafeArea.AddComponent(top, ESafeArea.Top, new List<string>{"CurrencyRoot/Sprite_TopCurrencyBG"});
            Transform left = transform.Find("UI_CommonCurrency_Sprite/Panel_20/Anchor_TL");
            SafeArea.AddComponent(left, ESafeArea.Left);
            Transform secondLeft = transform.Find("Panel_15/WishRoot/Second/Anchor_L");
            SafeArea.AddComponent(secondLeft, ESafeArea.Left);
            Transform secondRight = transform.Find("Panel_15/WishRoot/Second/Anchor_TR");
            SafeArea.AddComponent(secondRight, ESafeArea.Right);
            Transform thirdLeft = transform.Find("Panel_15/WishRoot/Third/Anchor_CL");
            SafeArea.AddComponent(thirdLeft, ESafeArea.Left);
            Transform thirdRight = transform.Find("Panel_15/WishRoot/Third/Anchor_CR");
            SafeArea.AddComponent(thirdRight, ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The message names and delegate types here must match RemoveMessage exactly, or the
            // listeners stay attached after the window is removed.
            Messenger.AddListener("WishingWellRefreshInfo", OnGetInfoHandle);
            Messenger<uint, List<RewardItemElem>>.AddListener("OnWishingWellCall", OnWishingWellCallRes);
            Messenger<EADType>.AddListener("Str_ActivityADRes", ActivityADRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("WishingWellRefreshInfo", OnGetInfoHandle);
            Messenger<uint, List<RewardItemElem>>.RemoveListener("OnWishingWellCall", OnWishingWellCallRes);
            Messenger<EADType>.RemoveListener("Str_ActivityADRes", ActivityADRes);
        }

        /// <summary>
        /// Set from the window's ExData on each show: 1 opens the Sprite pool, 2 the Angel pool, 3
        /// the exchange window, after the card tweens end; 0 or any other value opens nothing. A
        /// non-null ExData must be a boxed int, or the cast throws.
        /// </summary>
        int openShowExtent = 0;
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            openShowExtent = wndData.ExData!=null ? (int)wndData.ExData : 0;
            // The window is held back until InitData has loaded the model and captured the
            // backgrounds.
            ReadyShow = false;//有动画需要渐隐播放

            m_AnimSelectBtn.spriteName = (isShowAnim == false) ? ("point_selected") : ("point_grey");//显示自定义,false是选中状态，true是空的状态！

            m_LabelTen.text = Localization.Get("CoinTenTime");
            // Texture loads are asynchronous; each callback assigns its texture when it arrives,
            // so the cards can appear blank for a moment.
            m_ImageAngel = new ImageAssetItem("UI_BG/", "WishingCard_2");
            m_ImageAngel.Load(() =>
            {
                m_TxAngel.mainTexture = m_ImageAngel.TexObject;
            });
            m_ImageSprite = new ImageAssetItem("UI_BG/", "WishingCard_1");
            m_ImageSprite.Load(() =>
            {
                m_TxSprite.mainTexture = m_ImageSprite.TexObject;
            });
            m_ImageExchange = new ImageAssetItem("UI_BG/", "WishingCard_3");
            m_ImageExchange.Load(() =>
            {
                m_TxExchange.mainTexture = m_ImageExchange.TexObject;
            });

            // The gift button appears only when activity 27 is open and the Lua welfare table
            // exists. DestroyEft runs first so a reshow does not stack a second button effect.
            bool containsBtnActivity = ClientActivity.Singleton.ContainsOpenActId(27);
            if (GameDefine.IsOpenLua)
            {
                var tableActAD = XLuaManager.Singleton.GetLuaTable("UI_Activity_WishPoolWelfareWnd");
                var showBtnAct = containsBtnActivity && tableActAD != null;
                BtnGift.SetActive(showBtnAct);
                if (showBtnAct == true)
                {
                    DestroyEft();
                    m_BtnGiftEffAsset = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_fuli_001");
                    m_BtnGiftEffAsset.Load(() =>
                    {
                        m_BtnGiftEffObj = Instantiate(m_BtnGiftEffAsset.Prefab) as GameObject;
                        m_BtnGiftEffObj.AddComponent<UIParticlesEffectAutoSort>();
                        m_BtnGiftEffObj.transform.parent = BtnGift.transform;
                        m_BtnGiftEffObj.transform.localPosition = Vector3.zero;
                        m_BtnGiftEffObj.transform.localScale = Vector3.one;
                    });
                }
            }

            // The main view is shown on every open, whichever level was showing when the window
            // last closed.
            ShowMainView();
            ShowEffect();
            SetActiveByRoot(true);
            StartCoroutine(InitData());
            // The world map and world window are hidden while this window is up; OnHideWnd turns
            // them back on.
            AppInterface.GUIModule.WorldMapCtrl.SetActive(false);
            UIWndBase uiWndBase = UIManager.GetUIWnd(UIFlag.ui_world);
            if (uiWndBase != null) uiWndBase.SetActiveByRoot(false);
        }

        /// <summary>
        /// Loads the two sliding effects and parents each under its own anchor at zero offset and
        /// unit scale; the auto-sort component keeps the particles ordered with the NGUI panels.
        /// </summary>
        public void ShowEffect()
        {
            if (m_SlidingAsset == null)
            {
                m_SlidingAsset = new Common.EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_001");
                m_SlidingAsset.Load(() =>
                {
                    m_SlidingEffect = Instantiate(m_SlidingAsset.Prefab) as GameObject;
                    m_SlidingEffect.transform.parent = m_ObjEffect.transform;
                    m_SlidingEffect.transform.localPosition = Vector3.zero;
                    m_SlidingEffect.transform.localRotation = Quaternion.identity;
                    m_SlidingEffect.transform.localScale = Vector3.one;
                    m_SlidingEffect.AddComponent<UIParticlesEffectAutoSort>();
                    m_SlidingEffect.SetActive(true);
                });
            }
            if (m_SlidingAsset1 == null)
            {
                m_SlidingAsset1 = new Common.EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_zhixiang_lan_002");
                m_SlidingAsset1.Load(() =>
                {
                    m_SlidingEffect1 = Instantiate(m_SlidingAsset1.Prefab) as GameObject;
                    m_SlidingEffect1.transform.parent = m_ObjEffect1.transform;
                    m_SlidingEffect1.transform.localPosition = Vector3.zero;
                    m_SlidingEffect1.transform.localRotation = Quaternion.identity;
                    m_SlidingEffect1.transform.localScale = Vector3.one;
                    m_SlidingEffect1.AddComponent<UIParticlesEffectAutoSort>();
                    m_SlidingEffect1.SetActive(true);
                });
            }
        }

        /// <summary>
        /// Polls once per frame until the controller reports its model loaded, then waits for both
        /// background captures, so ReadyShow becomes true only when the backgrounds exist.
        /// </summary>
        private IEnumerator InitData()
        {
            AppInterface.GUIModule.WishingWellCtrl.LoadModel();

            while (!AppInterface.GUIModule.WishingWellCtrl.IsLoadFinished)
            {
                yield return null;
            }
            yield return StartCoroutine(CaptureTexture(m_SelectType));
            ReadyShow = true;
        }

        /// <summary>
        /// The camera target for the second view. It comes from RenderTexture.GetTemporary, so it
        /// must be returned with ReleaseTemporary rather than destroyed.
        /// </summary>
        RenderTexture renderTex;

        /// <summary>
        /// The card tween always plays. The auto-selection waits for the sprite tween's delay plus
        /// all three durations; for example, a delay of 0.2 with durations of 0.5 each gives Invoke
        /// a wait of 1.7 seconds.
        /// </summary>
        public override void OnReadShow()
        {
            base.OnReadShow();
            PlayTweenPosCard();
            if (0 != openShowExtent)
            {
                // Invoke finds the method by its string name, so renaming OnShowWaitTweenFinished
                // silently stops the auto-selection.
                Invoke("OnShowWaitTweenFinished", m_TpSprite.delay + m_TpSprite.duration + m_TpAngel.duration + m_TpExchange.duration);
            }
        }

        void OnShowWaitTweenFinished()
        {
            // Passing null as the GameObject is acceptable because none of the three select
            // handlers reads its argument.
            if(1 == openShowExtent)
                OnClickSelectSprite(null);
            else if (2 == openShowExtent)
                OnClickSelectAngel(null);
            else if(3 == openShowExtent)
                OnClickSelectExchange(null);
        }

        /// <summary>
        /// Takes two screenshots of the full screen between RenderStart and RenderEnd. It waits for
        /// the end of the frame so that the first capture sees a finished render.
        /// </summary>
        IEnumerator CaptureTexture(ClientData.eWishingWellType eType)
        {
            RapidBlurEffect.RenderStart();

            yield return new WaitForEndOfFrame();

            // The order matters: the Jl scene is shown and captured, then the Ts scene is shown
            // and captured, so the Ts objects are the ones left active afterwards.
            AppInterface.GUIModule.WishingWellCtrl.ShowJlObject();
            bg_Jl = Common.CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(gameObject.layer), new Rect(0, 0, Screen.width, Screen.height));

            AppInterface.GUIModule.WishingWellCtrl.ShowTsObject();
            bg_Ts = Common.CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(gameObject.layer), new Rect(0, 0, Screen.width, Screen.height));
            // Only Sprite uses the Jl capture; Angel and every other type use the Ts capture,
            // matching the choice in RefreshCurrencyData.
            if (eType == ClientData.eWishingWellType.Sprite)
            {
                m_TxBG.mainTexture = bg_Jl;
            }
            else
            {
                m_TxBG.mainTexture = bg_Ts;
            }
            RapidBlurEffect.RenderEnd();
        }
        /// <summary>
        /// All three tweens are stopped and set back to their start, but only the sprite card is
        /// played forward.
        /// </summary>
        void PlayTweenPosCard()//播放TP卡片再渐显UI显示
        {
            m_TpAngel.enabled = m_TpSprite.enabled = m_TpExchange.enabled = false;
            m_TpAngel.value = m_TpAngel.from;//不加这段就会瞬间播放
            m_TpSprite.value = m_TpSprite.from;
            m_TpExchange.value = m_TpExchange.from;
            m_TpAngel.ResetToBeginning();//让TP都回到分开的状态
            m_TpSprite.ResetToBeginning();
            m_TpExchange.ResetToBeginning();

            m_TpSprite.PlayForward();//再用代码控制，让IDcard缩回初始位置
        }

        public void OnFinishTweenPosCard()
        {

        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The camera goes first; the temporary render texture it drew into is then returned to
            // Unity's pool.
            AppInterface.GUIModule.WishingWellCtrl.HideCamera();
            if (renderTex != null)
            {
                RenderTexture.ReleaseTemporary(renderTex);
                renderTex = null;
            }
            // Each texture slot is cleared before its asset is destroyed, so no widget keeps a
            // reference to a texture that is gone.
            if (m_ImageAngel != null)
            {
                m_TxAngel.mainTexture = null;
                m_ImageAngel.Destroy();
                m_ImageAngel = null;
            }
            if (m_ImageSprite != null)
            {
                m_TxSprite.mainTexture = null;
                m_ImageSprite.Destroy();
                m_ImageSprite = null;
            }
            if (m_ImageExchange != null)
            {
                m_TxExchange.mainTexture = null;
                m_ImageExchange.Destroy();
                m_ImageExchange = null;
            }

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
            // The captured backgrounds are Texture objects created at run time, so Destroy is
            // needed to free them.
            if (bg_Jl != null)
            {
                Destroy(bg_Jl);
            }
            if (bg_Ts != null)
            {
                Destroy(bg_Ts);
            }
            m_TxBG.mainTexture = null;
            DestroyEft();
            // When a room window is current, that window is reactivated, and the task window is
            // reopened if it opened this one. Otherwise the previous window is restored by PreUIID
            // and the world map is turned back on.
            UIWndBase uiWndBase = CommonFunJump.Singleton.GetCurrentRoomUIWnd();
            if (uiWndBase != null)
            {
                uiWndBase.SetActiveByRoot(true);
                if (PreUIID == UIFlag.ui_task)
                {
                    UIManager.ShowUISync(UIFlag.ui_task);//打开任务界面
                }
            }
            else
            {
                if (PreUIID == UIFlag.ui_task)
                {
                    UIManager.ShowUISync(UIFlag.ui_task, UIFlag.ui_task, UIID, true);
                }
                else if (PreUIID == UIFlag.ui_guide_growth)
                {
                    UIManager.ShowUISync(UIFlag.ui_guide_growth);
                }
                else if (PreUIID == UIFlag.ui_newflash)
                {
                    UIWndBase uiWndBase1 = UIManager.GetUIWnd(UIFlag.ui_newflash);
                    if(uiWndBase1!=null)
                    {
                        uiWndBase1.CachedGameObject.SetActive(true);
                    }
                }
                else if(PreUIID == UIFlag.ui_newflash_billboard)
                {
                    UIWndBase uiWndBase1 = UIManager.GetUIWnd(UIFlag.ui_newflash_billboard);
                    if (uiWndBase1!=null)
                    {
                        (uiWndBase1 as UI_NewFlashBillboardWnd).Show();
                    }
                }
                AppInterface.GUIModule.WorldMapCtrl.SetActive(true);
            }
            // The world window was hidden in OnShowWnd and is reactivated in both branches.
            UIWndBase uiWorldWnd = UIManager.GetUIWnd(UIFlag.ui_world);
            if (uiWorldWnd != null) uiWorldWnd.SetActiveByRoot(true);
        }

        void OnDestroy()
        {
            // Destroying the window also tears down the wishing-well scene owned by the GUI
            // module.
            AppInterface.GUIModule.DestroyWishingWell();
        }
        #endregion

        #region Private Func
        /// <summary>
        /// Read by OnClickGoBack to decide between returning to the main view and closing the
        /// window.
        /// </summary>
        bool m_IsMainView = true;
        /// <summary>
        /// Also hides the currency bar and up-time label, which belong only to the second view, and
        /// shows the blurred background again.
        /// </summary>
        void ShowMainView()
        {
            m_currenvyAll.SetActive(false);
            m_MainRoot.SetActive(true);
            m_UpTime.SetActive(false);
            m_SecondRoot.SetActive(false);
            m_IsMainView = true;
            m_TxBG.cachedGameObject.SetActive(true);
        }
        /// <summary>
        /// Builds the pool list for m_SelectType. RefreshCurrencyData must run first because it
        /// fills and filters m_ListThemeData.
        /// </summary>
        private void ShowSecondView()
        {
            m_MainRoot.SetActive(false);
            m_UpTime.SetActive(true);
            m_SecondRoot.SetActive(true);
            m_IsMainView = false;
            m_TxBG.cachedGameObject.SetActive(false);

            // A new temporary render texture is taken each time the second view opens. The
            // previous one is released first, and OnHideWnd releases the last one stored in
            // renderTex.
            if (renderTex != null)
            {
                RenderTexture.ReleaseTemporary(renderTex);
            }
            // 24 bits of depth and 2x anti-aliasing; the controller's camera draws into this
            // texture and the background widget displays it.
            renderTex = RenderTexture.GetTemporary(Screen.width,Screen.height,24);
            renderTex.antiAliasing = 2;
            renderTex.filterMode = FilterMode.Bilinear;
            renderTex.wrapMode = TextureWrapMode.Clamp;
            AppInterface.GUIModule.WishingWellCtrl.SetCameraTargetTx(renderTex);
            m_background.mainTexture = renderTex;

            RefreshCurrencyData();
            // This assumes at least one pool of the chosen type is still in its up time after
            // RemoveExpiredData. If the filtered list is empty, the main view is shown again.
            if (m_ListThemeData.Count == 0)
            {
                ShowMainView();
                return;
            }
            // The first listed pool becomes the selection each time the view opens, even if
            // another pool was chosen before.
            m_SelectedID = m_ListThemeData[0].f_WishPoolID;//默认选第一个
            int ct = m_ListThemeData.Count;
            // Cells are reused across openings. For example, with three cells and five pools, two
            // cells are added; later, with two pools, the third cell is hidden rather than
            // destroyed.
            for (int i = m_ListCell.Count; i < ct; i++)//cell不够，就加啊
            {
                var go = NGUITools.AddChild(m_CellRoot, m_PrefabCell);
                m_ListCell.Add(go.GetComponent<UI_Cell_ThemeItem>());
                UIEventListener.Get(go).onClick = OnClickCell;
            }
            for (int i = 0, sz = m_ListCell.Count; i < sz; i++)//显示列表项，多余的cell隐藏
            {
                if (i >= ct) m_ListCell[i].Hide();
                else m_ListCell[i].Show(m_ListThemeData[i]);
            }
            // The grid is laid out again because Show and Hide changed which cells are active.
            m_Grid.Reposition();//显示完列表后，对列表重排

            RefreshCellSelectedState();//选择状态，显示名字
            RefreshCurrentTypeWishCount();
            // These refresh the up-time label, the wish counter and the free-wish state for the
            // new selection.
            RefreshCurrentTypeData();
        }
        private void ShowThirdView()
        {
            // Once this flag is set, the next back press closes the preview instead of leaving the
            // second view.
            m_isShowReward = true;
            m_SecondRoot.SetActive(false);
            previewPanel.Show(m_SelectedID);
        }
        List<Item_t_wish_pool> m_ListThemeData = new List<Item_t_wish_pool>();//由处理后放回的表
        List<UI_Cell_ThemeItem> m_ListCell = new List<UI_Cell_ThemeItem>();

        //界面刷新
        void RefreshCurrencyData()
        {
            uint coinItemID = 0;
            uint count = 0;
            string spriteName = string.Empty;
            if (m_SelectType == ClientData.eWishingWellType.Angel)
            {
                m_ListThemeData = Config_t_wish_pool.Singleton.AngelData;
                RemoveExpiredData();
                AppInterface.GUIModule.WishingWellCtrl.ShowTsObject();
                m_TxBG.mainTexture = bg_Ts;
                spriteName = "new/coin2_small";
                coinItemID = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.AngelCoin);
                count = ClientWishingWell.Singleton.myAngelCoinCount;
                Messenger.Broadcast("OnRefreshWishAngelCoin");
            }
            else if (m_SelectType == ClientData.eWishingWellType.Sprite)
            {
                m_ListThemeData = Config_t_wish_pool.Singleton.SpriteData;
                RemoveExpiredData();
                AppInterface.GUIModule.WishingWellCtrl.ShowJlObject();
                m_TxBG.mainTexture = bg_Jl;
                spriteName = "new/coin1_small";
                coinItemID = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteCoin);
                count = ClientWishingWell.Singleton.mySpriteCoinCount;
                Messenger.Broadcast("OnRefreshWishSpriteCoin");
            }

            // In currency mode, each button shows coins when the player owns enough for it, and
            // otherwise shows the mall price times the wish count. For example, with 12 coins and
            // a price of 30, the buttons read 1 and 10 in coins and 3000 in mall currency.
            if(ClientWishingWell.Singleton.IsUseCurrencyCall == true)
            {
                if (count > 0)
                {
                    m_SpOneCurrency.spriteName = spriteName;
                    m_LblOnePrice.text = "1";
                }
                else
                {
                    ClientGoodsData goodsData = ClientData.ClientMall.Singleton.GetGoodsByID(coinItemID);
                    if(goodsData.CurrencyType== MallCurrencyType.MallCurrencyType_Gem)
                    {
                        m_SpOneCurrency.spriteName = "new/gem";
                    }
                    else if(goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
                    {
                        m_SpOneCurrency.spriteName = "new/pt";
                    }
                    m_LblOnePrice.text = goodsData.FirstPrice.OriginalPrice.ToString();
                }
                if (count >= 10)
                {
                    m_SpTenCurrency.spriteName = spriteName;
                    m_LblTenPrice.text = "10";
                }
                else
                {
                    ClientGoodsData goodsData = ClientData.ClientMall.Singleton.GetGoodsByID(coinItemID);
                    if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
                    {
                        m_SpTenCurrency.spriteName = "new/gem";
                    }
                    else if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
                    {
                        m_SpTenCurrency.spriteName = "new/pt";
                    }
                    m_LblTenPrice.text = (goodsData.FirstPrice.OriginalPrice * 10).ToString();
                }
                if (count >= 100)
                {
                    m_SpHundredCurrency.spriteName = spriteName;
                    m_LblHundredPrice.text = "100";
                }
                else
                {
                    ClientGoodsData goodsData = ClientData.ClientMall.Singleton.GetGoodsByID(coinItemID);
                    if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
                    {
                        m_SpHundredCurrency.spriteName = "new/gem";
                    }
                    else if (goodsData.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
                    {
                        m_SpHundredCurrency.spriteName = "new/pt";
                    }
                    m_LblHundredPrice.text = (goodsData.FirstPrice.OriginalPrice * 100).ToString();
                }
            }
            else
            {
                // Outside currency mode, the buttons always show the coin icon with plain counts
                // of 1, 10 and 100.
                m_SpOneCurrency.spriteName = spriteName;
                m_SpTenCurrency.spriteName = spriteName;
                m_SpHundredCurrency.spriteName = spriteName;
                m_LblOnePrice.text = "1";
                m_LblTenPrice.text = "10";
                m_LblHundredPrice.text = "100";
            }
        }

        /// <summary>
        /// Shows the running wish count only for pools whose f_Records value is "1". A pool with no
        /// entry in the open-pool dictionary shows 0. The selected ID must be a key of configDic,
        /// or the indexer throws.
        /// </summary>
        void RefreshCurrentTypeWishCount()
        {
            if (m_SelectedID != 0)
            {
                if("1".Equals(Config_t_wish_pool.Singleton.configDic[m_SelectedID].f_Records))
                {
                    m_wishingNode.SetActive(true);
                    var dic = ClientWishingWell.Singleton.GetOpenPoolNumDic;
                    if (dic.ContainsKey(m_SelectedID))
                    {
                        m_wishingCount.text = string.Format(Localization.Get("[0F5DE0FF]当前许愿池已累计许愿[-][F73575FF]{0}[-][0F5DE0FF]次[-]"), dic[m_SelectedID]);
                    }
                    else
                    {
                        m_wishingCount.text = string.Format(Localization.Get("[0F5DE0FF]当前许愿池已累计许愿[-][F73575FF]{0}[-][0F5DE0FF]次[-]"), 0);
                    }
                }
                else
                {
                    m_wishingNode.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Filters m_ListThemeData in place, keeping only pools in their up time. The index
        /// advances only when an entry is kept; for [expired, expired, open], both expired entries
        /// are removed at index 0 and the open pool is kept.
        /// </summary>
        private void RemoveExpiredData()
        {
            for (int i = 0; i < m_ListThemeData.Count;)
            {
                if (!m_ListThemeData[i].IsInUpTime())
                {
                    m_ListThemeData.Remove(m_ListThemeData[i]);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Sets the single button for the current type. A free wish left but not yet due starts a
        /// countdown of the remaining seconds; a free wish that is due changes the label to the
        /// free text.
        /// </summary>
        void RefreshCurrentTypeData()//刷新该类型的ID
        {
            var data = ClientWishingWell.Singleton.GetWishingWellRecord(m_SelectType);
            m_LabelOne.text = Localization.Get("CoinOnce");
            if (data.m_LeftFreeCount > 0)
            {
                // Both times are in whole server seconds. A last free time of 1000 with a server
                // time of 940 gives a 60-second countdown.
                int time = (int)data.m_LastFreeTime - ClientPlayer.Singleton.SavedServerTime;
                if (time > 0)
                {
                    m_FreeTips.Show(Localization.Get("Wishing_FreeTips"), time, false, false);
                }
                else
                {
                    m_LabelOne.text = Localization.Get("CoinFree");
                    m_FreeTips.Hide();
                }
            }
            else
            {
                m_FreeTips.Hide();
            }
        }

        void OnCountDownFinished()
        {
            RefreshCurrentTypeData();
        }

        /// <summary>
        /// Shows the closing time only when both the up and down times are set and the pool is in
        /// its up time. Every branch reads the selected pool's fields, so m_SelectedID must name a
        /// pool in the config.
        /// </summary>
        void RefreshCellSelectedState()
        {
            Item_t_wish_pool poolDataItem = Config_t_wish_pool.Singleton.GetConfig(m_SelectedID);
            bool show = (!string.IsNullOrEmpty(poolDataItem.f_UpTime)) && (!string.IsNullOrEmpty(poolDataItem.f_DownTime)) && poolDataItem.IsInUpTime();
            m_UpTime.SetActive(show);
            if (show == true)
            {
                // The unit follows the whole-number parts of the TimeSpan: 1 day 5 hours reads as
                // 1 day, 3 hours 20 minutes reads as 3 hours, and 45 minutes reads as 45 minutes.
                // DateTime.Parse reads the string under the current culture.
                TimeSpan remainingTime = DateTime.Parse(poolDataItem.f_DownTime) - ClientPlayer.Singleton.CurDtServerTime;
                if (remainingTime.Days < 1)
                {
                    if (remainingTime.Hours < 1)
                    {
                        m_LblUpTime.text = string.Format(Localization.Get("限时开启：{0}分钟后关闭"), remainingTime.Minutes);
                    }
                    else
                    {
                        m_LblUpTime.text = string.Format(Localization.Get("限时开启：{0}小时后关闭"), remainingTime.Hours);
                    }
                }
                else
                {
                    m_LblUpTime.text = string.Format(Localization.Get("限时开启：{0}天后关闭"), remainingTime.Days);
                }
            }
        }

        private void OnClickCell(GameObject go)
        {
            var cell = go.GetComponent<UI_Cell_ThemeItem>();
            // A click on the already selected cell does nothing. The free-wish state is not
            // refreshed here because it depends only on the type.
            if (cell != null && cell.m_ID != m_SelectedID)
            {
                m_SelectedID = cell.m_ID;
                RefreshCellSelectedState();
                RefreshCurrentTypeWishCount();
            }
        }

        private void OnClickGotoBag(GameObject go)
        {
            // Opens the bag with this window passed as the one to return to.
            UIManager.ShowUISync(UIFlag.ui_bag, UIID, false, null, UIID);
        }

        private void OnClickShowReward(GameObject go)
        {
            ShowThirdView();
        }
        bool m_isShowReward;

        #region Btn

        bool m_isShowRewardAni;
        /// <summary>
        /// Back works in layers: it closes the preview, then the second view, then the window
        /// itself.
        /// </summary>
        void OnClickGoBack(GameObject go)
        {
            //display条播放过程中禁止点击
            if (m_isShowRewardAni)
                return;

            //如果当前display条打开,则关闭display条
            if (m_isShowReward)
            {
                // Blocks further back presses until the preview's hide animation reports
                // completion and the second view is shown again.
                m_isShowRewardAni = true;
                //关闭display条动画
                previewPanel.Hide(()=>
                {
                    m_SecondRoot.SetActive(true);
                    m_isShowRewardAni = false;
                });
                m_isShowReward = false;
                return;
            }

            //如果当前二级界面打开, 则显示一级界面
            if (m_IsMainView==false)
            {
                // The card tween replays so the return to the main view is animated, just as on
                // opening.
                PlayTweenPosCard();
                ShowMainView();
            }
            else//一级界面直接退出
            {
                UIManager.HideUIWnd(UIID);
            }
            
        }

        void OnClickSelectAngel(GameObject go)//点选Angel
        {
            m_SelectType = ClientData.eWishingWellType.Angel;
            m_currenvyAll.SetActive(true);
            m_currenvyAngel.SetActive(true);
            m_currenvySprite.SetActive(false);
            ShowSecondView();
        }
        void OnClickSelectSprite(GameObject go)//点选Sprite
        {
            m_SelectType = ClientData.eWishingWellType.Sprite;
            m_currenvyAll.SetActive(true);
            m_currenvyAngel.SetActive(false);
            m_currenvySprite.SetActive(true);
            ShowSecondView();
        }
        /// <summary>
        /// Hands off to the star exchange window and hides this one. OnStarExchangeWndCallback
        /// shows this window again later.
        /// </summary>
        void OnClickSelectExchange(GameObject go)//点选Exchange
        {
            UIManager.ShowUISync(UIFlag.ui_wishingwell, UIFlag.ui_star_exchange, UIID);
            m_currenvyAngel.SetActive(false);
            m_currenvySprite.SetActive(false);
            CachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Uses the same free test as RefreshCurrentTypeData and the button's red point. Only the
        /// paid path fires the wishing-well event with false.
        /// </summary>
        void OnClickBtnOne(GameObject go)
        {
            var data = ClientWishingWell.Singleton.GetWishingWellRecord(m_SelectType);
            if (data.m_LeftFreeCount > 0 && (int)data.m_LastFreeTime - ClientPlayer.Singleton.SavedServerTime <= 0)//免费
			{
                //免费，说明投币未飞
				WishingWellCall(eWishingWellCallType.One, true);
			}
            else
            {
                WishingWellCall(eWishingWellCallType.One);
                //投币飞
                ClientWishingWell.Singleton.WishingWellEvent?.Invoke(false);
            }
        }
        void OnClickBtnTen(GameObject go)
        {
            WishingWellCall(eWishingWellCallType.Ten);
        }
        void OnClickHundred(GameObject go)
        {
            WishingWellCall(eWishingWellCallType.Hundred);
        }

        /// <summary>
        /// Coin costs are 1, 10 or 100 for the three call types. A free call skips every cost
        /// check. When coins are short, the call either buys through the mall (currency mode) or
        /// asks the player to buy the missing coins, and the request is not sent at that point.
        /// </summary>
        void WishingWellCall(ClientData.eWishingWellCallType type, bool isFree = false)
        {
            Config_t_consume.eConsumeItemType consumeType;
            uint totalPrice = 1;
            uint myCoinCount = 0;
            if (!isFree)
            {
                string coinName = string.Empty;
                uint coinItemID = 0;
                // The default keeps consumeType assigned when the type is neither Angel nor
                // Sprite, which the delegate below requires.
                consumeType = Config_t_consume.eConsumeItemType.AngelCoin;
                if (m_SelectType == ClientData.eWishingWellType.Angel)
                {
                    consumeType = Config_t_consume.eConsumeItemType.AngelCoin;
                    coinItemID = Config_t_consume.Singleton.GetConsumeItemID(consumeType);
                    myCoinCount = ClientWishingWell.Singleton.myAngelCoinCount;
                }
                else if (m_SelectType == ClientData.eWishingWellType.Sprite)
                {
                    consumeType = Config_t_consume.eConsumeItemType.SpriteCoin;
                    coinItemID = Config_t_consume.Singleton.GetConsumeItemID(consumeType);
                    myCoinCount = ClientWishingWell.Singleton.mySpriteCoinCount;
                }

                if (type == eWishingWellCallType.Ten)
                {
                    totalPrice = 10;
                }
                if (type == eWishingWellCallType.Hundred)
                {
                    totalPrice = 100;
                }
                if (myCoinCount < totalPrice)
                {
                    if(ClientWishingWell.Singleton.IsUseCurrencyCall == true)
                    {
                        UseCurrencyBuyCoinLogic(type, coinItemID);
                        return;
                    }
                    else
                    {
                        var coin = Config_t_item.Singleton.GetConfig(coinItemID);
                        if (coin == null)
                        {
                            UIMessageMgr.ShowMessageTips(Localization.Get("ItemError_34"));
                            return;
                        }
                        coinName = coin.f_Name;
                        UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("CoinDontEnough"), coinName), delegate ()
                        {
                            // The buy dialog starts at the shortfall; owning 3 coins for a
                            // ten-wish gives 7.
                            UI_BuyCoinWnd.initCount = totalPrice - myCoinCount;
                            UI_BuyCoinWnd.CreateUI(consumeType);
                        }, null);
                        return;
                    }
                    
                }
            }

            //显示首次必得道具
            ClientItem.Singleton.FirstShowNotHaveIDs.Clear();
            var item = Config_t_wish_pool.Singleton.GetConfig(m_SelectedID);
            if(item != null)
            {
                List<uint> configList = ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? item.FirstDisplayMaleList : item.FirstDisplayFemaleList;
                for (int i = 0; i < configList.Count; i++)
                {
                    if(ClientItem.Singleton.GetItemAllCount(configList[i]) == 0)//没有道具
                    {
                        ClientItem.Singleton.FirstShowNotHaveIDs.Add(configList[i]);
                    }
                }
            }
            
            // The coin is prepared and the count type is stored before the request goes out,
            // because the reply path reads countType.
            AppInterface.GUIModule.WishingWellCtrl.ShowCoin(m_SelectType);
            AppInterface.GUIModule.WishingWellCtrl.countType = type;
            ClientWishingWell.Singleton.WishingWellCall(m_SelectedID, type);//发送call
            UIMessageMgr.ShowMsgWait(true);
        }
        /// <summary>
        /// Buys the whole number of coins the call needs at the goods' current price, not just the
        /// missing ones. When Pt is short and the tip setting is on, the conversion tip runs first,
        /// and the purchase happens only from its callback.
        /// </summary>
        void UseCurrencyBuyCoinLogic(ClientData.eWishingWellCallType type, uint itemId)
        {
            ClientGoodsData goodsData = ClientData.ClientMall.Singleton.GetGoodsByID(itemId);
            if (goodsData == null) return;
            uint tempPrice = goodsData.FirstPrice.CurrentPrice;
            uint count = 1;
            if (type == eWishingWellCallType.Ten)
            {
                count = 10;
            }
            if (type == eWishingWellCallType.Hundred)
            {
                count = 100;
            }
            uint totalPrice = tempPrice * count;
            if(goodsData != null && goodsData.CurrencyType== MallCurrencyType.MallCurrencyType_Pt)
            {
                if(ClientPlayer.Singleton.CheckCurrencyEnough(MallCurrencyType.MallCurrencyType_Pt, totalPrice)==false)
                {
                    if(ClientSetting.Singleton.IsOpenPtToGemTips())
                    {
                        // Integer division by 10: a total of 250 with 100 Pt gives 15. This is
                        // reached only when Pt does not cover the total.
                        uint convertGemCount = (totalPrice - ClientPlayer.Singleton.RoleInfo.PtCount) / 10;
                        UI_ConvertPtTips.CreateUI(delegate
                        {
                            QuickBuyCoin(itemId, count, totalPrice, type);
                        }, convertGemCount);
                        return;
                    }
                }
            }
            QuickBuyCoin(itemId, count, totalPrice, type);
        }

        void QuickBuyCoin(uint itemId, uint count, uint totalPrice, ClientData.eWishingWellCallType type)
        {
            // The count is at most 100, so it fits in the ushort. The wish request is sent only
            // from the purchase callback, after the coins have been bought.
            GameHelper.QuickBuyItem(itemId, (ushort)count,ClientData.ePriceType.ePriceType_Permanent, false, (byte index, List<RewardItemElem> items) =>
            {
                AppInterface.GUIModule.WishingWellCtrl.ShowCoin(m_SelectType);
                AppInterface.GUIModule.WishingWellCtrl.countType = type;
                ClientWishingWell.Singleton.WishingWellCall(m_SelectedID, type);//发送call
                UIMessageMgr.ShowMsgWait(true);
            });
        }

        #endregion

        public void OnStarExchangeWndCallback()
        {
            // Reverses the hiding done in OnClickSelectExchange.
            CachedGameObject.SetActive(true);
        }

        void OnGetInfoHandle()
        {
            // Info replies requested by other code are ignored here.
            if (m_IsSendGetInfo)
            {
                UIMessageMgr.ShowMsgWait(false);
                m_IsSendGetInfo = false;
            }
        }

        #endregion

        #region Coin&Reward Show
        /// <summary>
        /// Holds the latest rewards until ShowRewardWnd reads them, which can be 2.5 seconds after
        /// the camera move when the animation plays.
        /// </summary>
        List<RewardItemElem> m_ListRewards;
        /// <summary>
        /// A nonzero code is used as the localization key of the error text, and the prices are
        /// refreshed. On success, the prices, the counter and the coin bars are refreshed before
        /// the rewards are shown.
        /// </summary>
        void OnWishingWellCallRes(uint code, List<RewardItemElem> listItem)
        {
            UIMessageMgr.ShowMsgWait(false);
            if (code != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(code.ToString()));
                RefreshCurrencyData();
                return;
            }
            RefreshCurrencyData();
            RefreshCurrentTypeWishCount();
            m_ListRewards = listItem;

            //广播刷新许愿币
            if (m_SelectType == ClientData.eWishingWellType.Angel)
            {
                Messenger.Broadcast("OnRefreshWishAngelCoin");
            }
            else
            {
                Messenger.Broadcast("OnRefreshWishSpriteCoin");
            }
                

            if (isShowAnim)
            {
                ShowInsertCoinsWnd();
            }
            else
            {
                ShowRewardWnd();
            }

            // Tells the Lua activity table which call type was used and for which pool.
            if (GameDefine.IsOpenLua)
            {
                //快选结果
                var tableClientActivity = XLuaManager.Singleton.GetLuaTable(nameof(ClientActivity));
                var func = tableClientActivity.Get<Action<uint, uint>>("OnWishPoolCall");
                func?.Invoke((uint)AppInterface.GUIModule.WishingWellCtrl.countType,m_SelectedID);
            }
        }

        /// <summary>
        /// Moves the camera, passing this object and the name of the method to call back when the
        /// move ends, then hides the wish controls and the top bar until the reward window closes.
        /// </summary>
        void ShowInsertCoinsWnd()
        {
            //移动相机
            AppInterface.GUIModule.WishingWellCtrl.DoMoveCamera(CachedGameObject,
               "OnMoveCameraFinished");

            //隐藏中间转盘和按钮操作
            m_WishRoot.SetActive(false);
            m_TopUIRoot.SetActive(false);
        }


        /// <summary>
        /// The callback reached by name from the camera move; it leads on to the coin effect and
        /// the reward window.
        /// </summary>
        void OnMoveCameraFinished()
        {
            OnCoinMoveFinished();
        }

        [SerializeField]
        UIScrollView m_CoinView;
        [SerializeField]
        Transform m_TfHand;

        [SerializeField]
        TweenPosition m_TweenPosition;
        /// <summary>
        /// Keeps the 3D coin under the on-screen hand: the hand's world position is turned into a
        /// screen point by the UI camera and handed to the controller.
        /// </summary>
        void OnCoinViewMove(UIPanel panel)
        {
            Vector3 worldPosition = m_TfHand.transform.position;
            Vector3 posOnScreen = UICamera.FindCameraForLayer(gameObject.layer).cachedCamera.WorldToScreenPoint(worldPosition);
            AppInterface.GUIModule.WishingWellCtrl.SetCoinPos(posOnScreen);
        }

        /// <summary>
        /// The first drag hides the hint tween object and stops its tween.
        /// </summary>
        void OnDragStarted()
        {
            m_TweenPosition.gameObject.SetActive(false);
            m_TweenPosition.enabled = false;
        }

        /// <summary>
        /// A throw counts only when the drag momentum's magnitude exceeds m_MomentumValue and its
        /// upward part exceeds m_HeightValue. Momentum (0.01, 0.03) passes; (0.03, 0) fails because
        /// it has no upward part.
        /// </summary>
        [SerializeField]
        float m_MomentumValue = 0.02f;
        [SerializeField]
        float m_HeightValue = 0.01f;
        void OnDragFinished()
        {
            if (m_CoinView.currentMomentum.magnitude > m_MomentumValue
                && m_CoinView.currentMomentum.y > m_HeightValue)
            {
                HideCoinUI();
                //飞币
                AppInterface.GUIModule.WishingWellCtrl.InsertCoin(m_CoinView.currentMomentum,
                    CachedGameObject, "OnCoinMoveFinished");
            }
        }

        /// <summary>
        /// The 2.5-second delay lets the controller's effect play before the rewards appear. Invoke
        /// finds ShowRewardWnd by name.
        /// </summary>
        void OnCoinMoveFinished()
        {
            AppInterface.GUIModule.WishingWellCtrl.ShowEff();
            //播放完后再显示奖励界面
            Invoke("ShowRewardWnd", 2.5f);
        }

        void ShowRewardWnd()
        {
            // The close listener is added on every call, and OnItemRewardWndClose removes it, so
            // each reward window handles one close.
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIID, m_ListRewards);
            Messenger.AddListener("ItemRewardWndClose", OnItemRewardWndClose);

            //首次必得界面
            var configInfo = Config_t_wish_pool.Singleton.GetConfig(m_SelectedID);
            if (configInfo != null)
            {
                List<uint> ids = new List<uint>();
                for (int i = 0; i < m_ListRewards.Count; i++)
                {
                    ids.Add(m_ListRewards[i].m_nItemID);
                }
                // Keeps the rewarded IDs that match the config's first-display list for the
                // player's sex. Of those, only the ones missing before the call are shown, each
                // once, in the first-show window.
                List<uint> itemIds = configInfo.GetSameFirstDisplayList((byte)ClientPlayer.Singleton.RoleInfo.RoleSex, ids);
                if (itemIds.Count > 0)
                {
                    List<uint> firstShowIds = new List<uint>();
                    for (int i = 0; i < itemIds.Count; i++)
                    {
                        if (!firstShowIds.Contains(itemIds[i]))
                        {
                            if (ClientItem.Singleton.FirstShowNotHaveIDs.Contains(itemIds[i]))
                            {
                                firstShowIds.Add(itemIds[i]);
                            }
                        }
                    }
                    if (firstShowIds.Count>0)
                    {
                        UI_FirstShowWnd.CreateUI(new UI_FirstShowWnd.FirstShowParam
                        {
                            equipIDs = ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? configInfo.FirstDisplayMaleList : configInfo.FirstDisplayFemaleList,
                            firstShowIDs = firstShowIds,
                        });
                    }
                }
            }
            // Clearing here means the lack snapshot belongs to one call only.
            ClientItem.Singleton.FirstShowNotHaveIDs.Clear();
        }

        void OnItemRewardWndClose()
        {
            // Removes itself first so this close handler runs once per reward window.
            Messenger.RemoveListener("ItemRewardWndClose", OnItemRewardWndClose);

            //移动界面回来
            AppInterface.GUIModule.WishingWellCtrl.ResetAll();
            m_WishRoot.SetActive(true);
            m_TopUIRoot.SetActive(true);
            m_CoinView.gameObject.SetActive(false);
            RefreshCurrentTypeData();
        }
        void HideCoinUI()
        {
            // Detaching the handlers stops further drags from moving or throwing the coin once it
            // has been thrown.
            m_CoinView.panel.onClipMove = null;//置空代理
            m_CoinView.onDragStarted = null;
            m_CoinView.onDragFinished = null;
            m_CoinView.gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Flips the static flag; the choice stays in force for later openings of the window.
        /// </summary>
        void OnClickShowAnim(GameObject go)
        {
            if (isShowAnim == true)
            {
                isShowAnim = false;
                m_AnimSelectBtn.spriteName = "point_selected";
            }
            else
            {
                isShowAnim = true;
                m_AnimSelectBtn.spriteName = "point_grey";
            }
        }

        void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.WishWell);
        }

        private void OnClickGift(GameObject go)
        {
            if(GameDefine.IsOpenLua)
            {
                LuaHelper.OpenActivity(27);
            }
        }

        void DestroyEft()
        {
            // The asset is nulled here, so OnShowWnd can load the gift effect again.
            if (m_BtnGiftEffAsset != null)
            {
                m_BtnGiftEffAsset.Destroy();
                m_BtnGiftEffAsset = null;
            }

            if (m_BtnGiftEffObj != null)
            {
                DestroyImmediate(m_BtnGiftEffObj);
            }
        }

        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            // Marks the Sprite and Angel cards, each placed 180 to the right and 122 below its
            // widget, while that type has a free wish.
            yield return new LittleRedPoint(eFuncOpenKey.WishingWell, m_TpSprite.GetComponent<UIWidget>(), new Vector3(180, -122), ShowRedPoint_SpiritPage);
            yield return new LittleRedPoint(eFuncOpenKey.WishingWell, m_TpAngel.GetComponent<UIWidget>(), new Vector3(180, -122), ShowRedPoint_AnglePage);
            // The single-wish marker uses the same due-free test as OnClickBtnOne, for the
            // currently selected type.
            yield return new LittleRedPoint(eFuncOpenKey.WishingWell, m_BtnOne.GetComponent<UIWidget>(), new Vector3(60, 15),
                () =>
                {
                var data = ClientWishingWell.Singleton.GetWishingWellRecord(m_SelectType);
                    return data.m_LeftFreeCount > 0  
                    && (int)data.m_LastFreeTime - ClientPlayer.Singleton.SavedServerTime <= 0;
           });
        }

        bool ShowRedPoint_SpiritPage()
        {
            return ClientWishingWell.IsSpriteFree();
        }
        bool ShowRedPoint_AnglePage()
        {
            return ClientWishingWell.IsAngelFree();
        }

        void ActivityADRes(EADType type)
        {
            // A wishing ad's result sends an ordinary, non-free single wish; other ad types are
            // not for the well. It follows the same coin checks as a tap on the single-wish button.
            if (type != EADType.EADType_Wishing)
            {
                return;
            }
            WishingWellCall(ClientData.eWishingWellCallType.One, false);
        }
    }
}
