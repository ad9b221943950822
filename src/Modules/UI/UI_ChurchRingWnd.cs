/*
 * Shows a window where the player browses their rings and ring effects and previews them on a
 * two-character couple model. The ring and effect lists are built from the ring manager with the
 * equipped entry placed first. They feed two recycling scroll views whose row prefabs load on
 * first use. Opening the window starts a coroutine that asks for the partner's info, builds the
 * couple model and then attaches the equipped ring. The ring and effect buttons switch between the
 * two lists. Cells call the preview methods. Server responses arrive through Messenger events and
 * move the "used" and "current" highlights between cells.
 */
using ClientData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using UnityGMClient.Network.Utility;
using Common;
using NewPlayer;
using Modules.UI;

namespace Modules.UI
{
    /// <summary>
    /// Window class; its used/current cell fields are public so the ring and effect cells can read
    /// and set them during selection.
    /// </summary>
    public class UI_ChurchRingWnd : UIWndBase
    {
        //关闭按钮
        [SerializeField]
        private GameObject  m_BtnClose = null;

        //背景
        [SerializeField]
        private UITexture m_TxBG = null;

        //刷新按钮
        [SerializeField]
        private GameObject m_BtnRefresh = null;

        //戒指按钮
        [SerializeField]
        private GameObject m_BtnRing = null;

        //戒指效果按钮
        [SerializeField]
        private GameObject m_BtnEffects = null;

        //展示模型的控制器
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;

        /// <summary>
        /// Recycling scroll helper for ring rows; its onInitItem is bound in InitWndOnAwake and
        /// fills each row from m_ListRing.
        /// </summary>
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp = null;

        /// <summary>
        /// Clip panel of the ring list; its clip region is moved once, when the ring row prefab
        /// finishes loading.
        /// </summary>
        [SerializeField]
        private UIPanel m_RingsPanel = null;

        /// <summary>
        /// Recycling scroll helper for effect rows, filled from m_ListRingEffect.
        /// </summary>
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelpEffect = null;

        /// <summary>
        /// Clip panel of the effect list, adjusted the same way when the effect row prefab loads.
        /// </summary>
        [SerializeField]
        private UIPanel m_RingEffectPanel = null;

        //名字标签
        [SerializeField]
        private UILabel m_LblName = null;

        /// <summary>
        /// Row components created by the ring helper, in creation order, so a wrapIndex selects a
        /// row directly.
        /// </summary>
        private List<UI_Cell_RingRow> m_ChruchRingRow = new List<UI_Cell_RingRow>();

        /// <summary>
        /// Row components created by the effect helper, indexed the same way.
        /// </summary>
        private List<UI_Cell_RingEffectRow> m_ChruchRingEffectRow = new List<UI_Cell_RingEffectRow>();

        /// <summary>
        /// Rings to list: the used ring, if any, comes first and the rest follow in dictionary
        /// order.
        /// </summary>
        private List<Ring> m_ListRing = new List<Ring>();
        /// <summary>
        /// Effects to list, in the same order: the used effect first, then the others.
        /// </summary>
        private List<RingEffect> m_ListRingEffect = new List<RingEffect>();

        /// <summary>
        /// Background texture asset, created on show and destroyed on hide.
        /// </summary>
        private ImageAssetItem m_BGElem = null;

        /// <summary>
        /// Row prefab assets loaded by OnShowRingList and OnShowEffectList, destroyed together on
        /// hide.
        /// </summary>
        private List<NGUIAssetItem> m_assets = new List<NGUIAssetItem>();
        private UIPlayer mSelfCharacter = null;

        //使用中的item
        [HideInInspector]
        public UI_Cell_ChruchRingItem usedItem = null;

        //当前选中的item
        [HideInInspector]
        public UI_Cell_ChruchRingItem currentItem = null;

        //使用中的effectitem
        [HideInInspector]
        public UI_Cell_ChruchRingEffectItem usedEffectItem = null;

        //当前选中的effect item
        [HideInInspector]
        public UI_Cell_ChruchRingEffectItem currentEffectItem = null;

        /// <summary>
        /// f_IndexID of the ring being shown on the model; 0 means no ring preview.
        /// </summary>
        private ushort previewRingId = 0;
        /// <summary>
        /// f_EffectID of the effect being shown on the model; 0 means no effect.
        /// </summary>
        private uint previewEffectId = 0;

        /// <summary>
        /// Couple model driver, added to this GameObject the first time partner info arrives and
        /// reused afterwards.
        /// </summary>
        private AnimationCouple m_animCouple = null;

        /// <summary>
        /// Set to the built character once the couple model finishes loading.
        /// </summary>
        private UIPlayer couplePlayer = null;

        private EffectAssetItem effect = null;

        /// <summary>
        /// Index of the ring equipped on the server side; ClickRefreshBtn restores the preview to
        /// it, and 0 means no ring.
        /// </summary>
        private ushort currentEquipRing = 0;

        /// <summary>
        /// True while the ring tab is shown and false on the effect tab; it picks the branch in
        /// Init and ClickRefreshBtn.
        /// </summary>
        private bool isResetRing = false;

        /// <summary>
        /// Id of the equipped effect; 0 means none.
        /// </summary>
        private uint currentEquipRingEffect = 0;

        /// <summary>
        /// Polled each frame by loadModel and set true by the couple model's load callback.
        /// </summary>
        private bool isLoad = false;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_church_ring;
        }

        /// <summary>
        /// 在Awake时初始，只调用1次
        /// set UI Item
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // Button handlers are bound once here because this method runs only on Awake.
            UIEventListener.Get(m_BtnClose).onClick = ClickCloseBtn;
            UIEventListener.Get(m_BtnRefresh).onClick = ClickRefreshBtn;
            UIEventListener.Get(m_BtnRing).onClick = ClickRingBtn;
            UIEventListener.Get(m_BtnEffects).onClick = ClickEffectsBtn;

            m_ListRing.Clear();

            // The used ring is added before the loop so it shows in the first cell, and the
            // initial preview is that ring.
            if (CSingleton<ClientCouple>.Singleton.ringManager.isUsedRing)
            {
                m_ListRing.Add(CSingleton<ClientCouple>.Singleton.ringManager.usedRing);
                previewRingId = m_ListRing[0].data.f_IndexID;
            }
            foreach (KeyValuePair<uint,Ring> kv in CSingleton<ClientCouple>.Singleton.ringManager.ringDic)
            {
                // The dictionary key is compared with currentUsedLevel so the used ring, already
                // added, is not listed twice.
                if (kv.Key != CSingleton<ClientCouple>.Singleton.ringManager.currentUsedLevel)
                {
                    m_ListRing.Add(kv.Value);
                }
            }

            m_ListRingEffect.Clear();
            // Same ordering for effects: the used effect goes first and is skipped by key in the
            // loop.
            if (CSingleton<ClientCouple>.Singleton.ringManager.isUsedRingEffect)
            {
                m_ListRingEffect.Add(CSingleton<ClientCouple>.Singleton.ringManager.GetUsedRingEffect());
            }

            foreach (var kv in CSingleton<ClientCouple>.Singleton.ringManager.effectDic)
            {
                if (kv.Key != CSingleton<ClientCouple>.Singleton.ringManager.currentUsedEffectId)
                {
                    m_ListRingEffect.Add(kv.Value);
                }
            }

            //准备好WrapContentHelp
            m_WrapContentHelp.onInitItem = OnInitializeItem;

            //准备好effectitem
            m_WrapContentHelpEffect.onInitItem = OnInitializeEffectItem;

            // Safe-area components keep the currency bar and the side anchors inside the device's
            // safe area; the right currency anchor passes its background sprite path as an extra
            // entry.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" }, false, ESafeAreaOffset.All);

            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CL"), ESafeArea.Left, null, false, ESafeAreaOffset.All);
            SafeArea.AddComponent(transform.Find("Panel_17/Anchor_CR"), ESafeArea.Right, null, false, ESafeAreaOffset.All);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Every listener added here has a matching RemoveListener in RemoveMessage, with the
            // same event name and handler.
            Messenger<uint>.AddListener(ClientCouple.str_UseRingRes, UseRingCallBack);
            Messenger<uint, uint>.AddListener(ClientCouple.str_UseRingEffectRes, UseRingEffectCallBack);
            Messenger<uint>.AddListener(ClientCouple.str_OpenNewRingEffectRes, RefreshEffectIsOpenUI);
            Messenger<uint>.AddListener(ClientCouple.str_RingNotifyEquipEffect, RefreshRingEffectListUI);
            // The couple star update carries no argument, so it uses the parameterless overload,
            // which rebuilds the effect list.
            Messenger.AddListener(ClientCouple.str_UpdateCoupleStar, RefreshRingEffectListUI);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener(ClientCouple.str_UseRingRes, UseRingCallBack);
            Messenger<uint, uint>.RemoveListener(ClientCouple.str_UseRingEffectRes, UseRingEffectCallBack);
            Messenger<uint>.RemoveListener(ClientCouple.str_OpenNewRingEffectRes, RefreshEffectIsOpenUI);
            Messenger<uint>.RemoveListener(ClientCouple.str_RingNotifyEquipEffect, RefreshRingEffectListUI);
            Messenger.RemoveListener(ClientCouple.str_UpdateCoupleStar, RefreshRingEffectListUI);
        }

        //隐藏窗口
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The background is destroyed and nulled so the next OnShowWnd creates and loads it
            // again.
            if (m_BGElem != null)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
            }
            if (m_assets != null)
            {
                for (int i = 0; i < m_assets.Count; ++i)
                {
                    m_assets[i].Destroy();
                }
                // The list is cleared, so a later OnShowRingList or OnShowEffectList that still
                // needs to load a row prefab can add to it.
                m_assets.Clear();
            }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="wndData"></param>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The model load runs on the shared UI coroutine runner instead of this component.
            UICoroutine.uiCoroutine.StartCoroutine(loadModel());

            if (m_BGElem == null)
            {
                // Loaded only when no background item exists; the texture is assigned in the
                // callback once the image is ready.
                m_BGElem = new ImageAssetItem("UI_BG/", "BG_Mall_New", false, false);
                m_BGElem.Load(() =>
                {
                    m_TxBG.mainTexture = m_BGElem.TexObject;
                });
            }

            // The window always opens on the ring tab, so isResetRing is set true to match.
            OnShowRingList();
            isResetRing = true;
        }

        /// <summary>
        /// Re-applies the equipped item to the model: the equipped ring when isRestRing is true,
        /// otherwise the equipped effect.
        /// </summary>
        void Init(bool isRestRing)
        {
            if (isRestRing)
            {
                // The name label shows only when a ring is equipped; AddRing is given the label
                // transform, as ShowRingPreview also does.
                currentEquipRing = CSingleton<ClientCouple>.Singleton.ringManager.GetUsedRingIndex();
                m_LblName.gameObject.SetActive(currentEquipRing != 0);
                m_LblName.text = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleName;
                if (currentEquipRing != 0)
                {
                    m_animCouple.Character.AddRing(currentEquipRing, m_LblName.transform);
                }
            }
            else
            {
                // The effect branch attaches the equipped effect only when its id is nonzero;
                // otherwise the model is left as it is.
                currentEquipRingEffect = CSingleton<ClientCouple>.Singleton.ringManager.currentUsedEffectId;
                if (currentEquipRingEffect != 0)
                {
                    m_animCouple.Character.AddRingEffect(currentEquipRingEffect);
                }
            }
        }

        /// <summary>
        /// 动态加载item
        /// </summary>
        /// <param name="go">go.参数说明.</param>
        /// <param name="wrapIndex">第n行.</param>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // The helper reports which row object to fill and the data index range. The row reads
            // its entries from the whole m_ListRing and keeps this window for callbacks.
            m_ChruchRingRow[wrapIndex].InitData(minIndex, maxIndex, m_ListRing,this);
        }

        private void OnInitializeEffectItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            m_ChruchRingEffectRow[wrapIndex].InitData(minIndex, maxIndex, m_ListRingEffect,this);
        }

        //显示戒指list
        void OnShowRingList()
        {
            // Switches to the ring tab by hiding the effect scroll view and showing the ring
            // scroll view and its panel.
            m_WrapContentHelpEffect.gameObject.SetActive(false);
            m_RingEffectPanel.gameObject.SetActive(true);
            m_WrapContentHelp.gameObject.SetActive(true);
            m_RingsPanel.gameObject.SetActive(true);
            // The row prefab is loaded only while the helper has no prefab. Later tab switches
            // reuse the rows already created.
            if (m_WrapContentHelp.WasInitPrefab == false)
            {
                NGUIAssetItem asset = new NGUIAssetItem(UIFlag.ui_church, "UI_Cell_Ring_GoodRow");
                m_assets.Add(asset);
                asset.Load(() =>
                {
                    GameObject asset_prefab = (GameObject)asset.Prefab;
                    // Fixed layout values: the scroll content moves to (-736, 53) and the clip
                    // region center moves to (-310, -40).
                    m_WrapContentHelp.cachedTransform.localPosition = new Vector3(-736f, 53f, 0.0f);
                    Vector4 clipRegion = m_RingsPanel.baseClipRegion;
                    clipRegion.x = -310f;
                    clipRegion.y = -40f;
                    m_RingsPanel.baseClipRegion = clipRegion;
                    // PrepareCell instantiates the rows. Each is named by its index, and only rows
                    // with a UI_Cell_RingRow component are kept.
                    List<GameObject> rows = m_WrapContentHelp.PrepareCell(asset_prefab);
                    for (int i = 0, count = rows.Count; i < count; ++i)
                    {
                        rows[i].name = i.ToString();
                        UI_Cell_RingRow row = rows[i].GetComponent<UI_Cell_RingRow>();
                        if (row)
                        {
                            m_ChruchRingRow.Add(row);
                        }
                    }
                    // The item range is the ring count, so for example 5 rings give indices 0..4
                    // across the recycled rows.
                    m_WrapContentHelp.SetItemRange(m_ListRing.Count);
                    m_WrapContentHelp.ResetPanelAndClildPos();

                });
            }
            // The window is marked ready and the wait indicator is hidden right away, without
            // waiting for the row prefab load.
            ReadyShow = true;
            UIMessageMgr.ShowMsgWait(false);
        }

        //显示戒指效果list
        void OnShowEffectList()
        {
            // Switches to the effect tab by showing the effect scroll view and hiding the ring
            // scroll view and its panel.
            m_WrapContentHelpEffect.gameObject.SetActive(true);
            m_RingEffectPanel.gameObject.SetActive(true);
            m_WrapContentHelp.gameObject.SetActive(false);
            m_RingsPanel.gameObject.SetActive(false);
            // Same one-time prefab load as for rings, using the effect row prefab and
            // UI_Cell_RingEffectRow components.
            if (m_WrapContentHelpEffect.WasInitPrefab == false)
            {
                NGUIAssetItem asset = new NGUIAssetItem(UIFlag.ui_church, "UI_Cell_RingEffect_Row");
                m_assets.Add(asset);
                asset.Load(() =>
                {
                    GameObject asset_prefab = (GameObject)asset.Prefab;
                    m_WrapContentHelpEffect.cachedTransform.localPosition = new Vector3(-736f, 53f, 0.0f);
                    Vector4 clipRegion = m_RingEffectPanel.baseClipRegion;
                    clipRegion.x = -310f;
                    clipRegion.y = -40f;
                    m_RingEffectPanel.baseClipRegion = clipRegion;
                    List<GameObject> rows = m_WrapContentHelpEffect.PrepareCell(asset_prefab);
                    for (int i = 0, count = rows.Count; i < count; ++i)
                    {
                        rows[i].name = i.ToString();
                        UI_Cell_RingEffectRow row = rows[i].GetComponent<UI_Cell_RingEffectRow>();
                        if (row)
                        {
                            m_ChruchRingEffectRow.Add(row);
                        }
                    }
                    m_WrapContentHelpEffect.SetItemRange(m_ListRingEffect.Count);
                    m_WrapContentHelpEffect.ResetPanelAndClildPos();
                });
            }
        }


        /// <summary>
        /// Registers for the partner info reply, requests it by CoupleId, then yields one frame at
        /// a time until OnGetPlayerInfoRes's model callback sets isLoad. Only after that does
        /// Init(true) touch m_animCouple.
        /// </summary>
        IEnumerator loadModel()
        {
            // Reset before each load so a model built on an earlier show does not end the wait
            // early.
            isLoad = false;
            Messenger<OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            CSingleton<ClientPlayer>.Singleton.GetOtherPlayerInfoAsync(CSingleton<ClientCouple>.Singleton.CoupleId);

            while (isLoad == false)
            {
                yield return null;
            }
            Init(true);
        }

        void OnGetPlayerInfoRes(OtherPlayerInfo info)
        {
            // The listener removes itself, so only the first reply after each request is handled.
            Messenger<OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
            if (m_animCouple == null)
            {
                m_animCouple = gameObject.AddComponent<AnimationCouple>();
            }

            // The player's own equipment is read now and captured by the callbacks below.
            List<ClientItemData> selfEquip = GameHelper.GetSelfEquip();

            gameObject.SetActive(true);

            // The couple-action listener is cleared as soon as it fires, so the model reset runs
            // once per request.
            CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(() =>
            {
                CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(null);
                // Rebuilds the pair from the player's model and equipment plus the partner's model
                // and equipment from info, with the used couple actions. The completion callback
                // hands the character to the texture controller and releases loadModel.
                m_animCouple.Reset(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                    selfEquip, info.ModelID, info.Equip, CSingleton<ClientCouple>.Singleton.UsedCoupleActions, () =>
                    {
                        m_CharacterCtrl.TargetPlayer = m_animCouple.Character;
                        couplePlayer = m_animCouple.Character;
                        isLoad = true;

                    }, false);
            });
        }

        //戒指效果是否解锁了的刷新
        void RefreshEffectIsOpenUI(uint effectId)
        {
            // Passes the unlocked effect id to each effect row and stops at the first row whose
            // RefreshIsOpenUI returns true.
            foreach (var item in m_ChruchRingEffectRow)
            {
                if (item.RefreshIsOpenUI(effectId))
                {
                    break;
                }
            }
        }

        //关闭按钮
        void ClickCloseBtn(GameObject go)
        {
            Close();
        }
        //刷新按钮
        void ClickRefreshBtn(GameObject go)
        {
            // On the ring tab, the preview returns to the equipped ring and the selection
            // highlight moves back to the used cell.
            if (isResetRing)
            {
                if (currentEquipRing != 0)
                {
                    m_animCouple.Character.AddRing(currentEquipRing, m_LblName.transform);

                    // When the selected cell is already the used cell, it only needs
                    // re-highlighting. Otherwise the selected cell is un-highlighted and
                    // currentItem becomes usedItem.
                    if (usedItem == currentItem)
                    {
                        usedItem.isSelected = true;
                        usedItem.RefreshBG();
                    }
                    else
                    {
                        currentItem.isSelected = false;
                        currentItem.RefreshBG();

                        usedItem.isSelected = true;
                        usedItem.RefreshBG();

                        currentItem = usedItem;
                    }
                }

                m_LblName.gameObject.SetActive(currentEquipRing != 0);
                // The label's first child follows the same rule as the label: visible only while a
                // ring is equipped.
                if (m_LblName.gameObject.transform.childCount > 0)
                {
                    m_LblName.gameObject.transform.GetChild(0).gameObject.SetActive(currentEquipRing != 0);
                }

                // With no ring equipped, any selection highlight is cleared.
                if (currentEquipRing == 0 && currentItem != null)
                {
                    currentItem.isSelected = false;
                    currentItem.RefreshBG();
                }
            }
            // On the effect tab, the preview returns to the equipped effect and its highlight, the
            // same way as for rings.
            if (!isResetRing)
            {
                if (currentEquipRingEffect != 0)
                {
                    m_animCouple.Character.AddRingEffect(currentEquipRingEffect);

                    if (usedEffectItem == currentEffectItem)
                    {
                        usedEffectItem.isSelected = true;
                        usedEffectItem.RefreshBG();
                    }
                    else
                    {
                        currentEffectItem.isSelected = false;
                        currentEffectItem.RefreshBG();

                        usedEffectItem.isSelected = true;
                        usedEffectItem.RefreshBG();

                        currentEffectItem = usedEffectItem;
                    }
                }
                // With no effect equipped, the highlight is cleared and the effect is removed from
                // the model.
                if (currentEquipRingEffect == 0)
                {
                    if (currentEffectItem != null)
                    {
                        currentEffectItem.isSelected = false;
                        currentEffectItem.RefreshBG();
                    }

                    m_animCouple.Character.DestroyRingEffect();
                }
            }
        }

        //戒指按钮
        void ClickRingBtn(GameObject go)
        {
            // Sets the ring tab state first so Init re-applies the equipped ring. The effect
            // preview is cleared with id 0, and the equipped ring becomes the preview.
            isResetRing = true;
            Init(isResetRing);
            OnShowRingList();
            previewEffectId = 0;
            m_animCouple.Character.AddRingEffect(0);
            previewRingId = CSingleton<ClientCouple>.Singleton.ringManager.GetUsedRingIndex();
            ShowRingPreview();
        }

        //戒指效果按钮
        void ClickEffectsBtn(GameObject go)
        {
            // Init(false) re-applies the equipped effect and previews it. The ring preview id is
            // zeroed and the name label is hidden for the effect tab.
            isResetRing = false;
            Init(isResetRing);
            OnShowEffectList();
            previewEffectId = CSingleton<ClientCouple>.Singleton.ringManager.currentUsedEffectId;
            m_animCouple.Character.AddRingEffect(previewEffectId);
            previewRingId = 0;
            ShowRingPreview();
            m_LblName.gameObject.SetActive(false);
        }

        /// <summary>
        /// A code of 0 means success; any other code is shown as a message tip looked up by its
        /// string.
        /// </summary>
        void UseRingCallBack(uint code)
        {
            if (code == 0)
            {
                // When the selected cell is also the used cell, the response is read as an
                // unequip: the cell is marked unused, UseRing(0) is recorded and the ring preview
                // is cleared. ClickRefreshBtn then clears the highlight, since currentEquipRing is
                // now 0.
                if (currentItem == usedItem)
                {
                    usedItem.ring.isUse = false;
                    usedItem.RefeshIsUsedUI();
                    // The used cell's frame returns to the first item background sprite.
                    usedItem.bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[0], true);

                    CSingleton<ClientCouple>.Singleton.ringManager.UseRing(0);
                    currentEquipRing = 0;

                    usedItem.isSelected = false;
                    usedItem.RefreshBG();

                    usedItem = null;

                    previewRingId = 0;
                    ShowRingPreview();

                    ClickRefreshBtn(null);
                }
                else
                {

                    // Otherwise equipment moves to the selected cell: the old used cell loses its
                    // mark, and the selected cell becomes used and highlighted.
                    if (usedItem != null)
                    {
                        usedItem.ring.isUse = false;
                        usedItem.RefeshIsUsedUI();
                    }
                    if (currentItem != null)
                    {
                        currentItem.ring.isUse = true;
                        currentItem.isSelected = true;
                        currentItem.RefreshBG();
                        currentItem.RefeshIsUsedUI();

                        usedItem = currentItem;

                        // The ring manager is updated with f_RingID, while the preview and
                        // currentEquipRing use f_IndexID.
                        CSingleton<ClientCouple>.Singleton.ringManager.UseRing(usedItem.ring.data.f_RingID);
                        previewRingId = currentItem.ring.data.f_IndexID;
                        currentEquipRing = usedItem.ring.data.f_IndexID;

                        usedItem.isSelected = true;
                        usedItem.RefreshBG();
                    }
                    ShowRingPreview();
                }
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        /// <summary>
        /// A code of 0 means success. An effectId of 0 is an unequip; any other id must match the
        /// selected effect cell, and a mismatch is only logged.
        /// </summary>
        void UseRingEffectCallBack(uint code,uint effectId)
        {
            if (code == 0)
            {
                if (effectId == 0)
                {
                    // For an unequip, the selected cell's mark and the used cell's highlight are
                    // cleared, and id 0 removes the effect from the model.
                    currentEffectItem.effect.isUse = false;
                    currentEffectItem.RefeshIsUsedUI();

                    CSingleton<ClientCouple>.Singleton.ringManager.UseEffect(0);
                    currentEquipRingEffect = 0;

                    usedEffectItem.isSelected = false;
                    usedEffectItem.RefreshBG();

                    usedEffectItem = null;

                    previewEffectId = 0;
                    m_animCouple.Character.AddRingEffect(previewEffectId);

                }
                else
                {
                    if (usedEffectItem != null)
                    {
                        usedEffectItem.effect.isUse = false;
                        usedEffectItem.RefeshIsUsedUI();
                    }
                    // The selected cell becomes the used cell only if its f_EffectID equals the id
                    // the server returned.
                    if (effectId == currentEffectItem.effect.data.f_EffectID)
                    {
                        currentEffectItem.effect.isUse = true;
                        currentEffectItem.RefeshIsUsedUI();
                        currentEffectItem.isSelected = true;
                        currentEffectItem.RefreshBG();

                        usedEffectItem = currentEffectItem;

                        currentEquipRingEffect = usedEffectItem.effect.data.f_EffectID;
                        usedEffectItem.isSelected = true;
                        usedEffectItem.RefreshBG();

                        // The model is updated only when it is not already previewing this effect.
                        if (previewEffectId != effectId)
                        {
                            previewEffectId = effectId;
                            m_animCouple.Character.AddRingEffect(previewEffectId);
                        }
                    }
                    else
                    {
                        Debug.LogError("used effect error id：" + effectId);
                    }
                }
                // On every success the ring manager records the id returned by the server, 0
                // included.
                CSingleton<ClientCouple>.Singleton.ringManager.UseEffect(effectId);
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        void RefreshRingEffectListUI()
        {
            RefreshRingEffectListUI(0);
        }

        /// <summary>
        /// The effectId argument is not used. The list is rebuilt in the InitWndOnAwake order, and
        /// visible rows are re-laid out only if the effect rows exist.
        /// </summary>
        void RefreshRingEffectListUI(uint effectId)
        {
            m_ListRingEffect.Clear();

            if (CSingleton<ClientCouple>.Singleton.ringManager.isUsedRingEffect)
            {
                m_ListRingEffect.Add(CSingleton<ClientCouple>.Singleton.ringManager.GetUsedRingEffect());
            }

            foreach (var kv in CSingleton<ClientCouple>.Singleton.ringManager.effectDic)
            {
                if (kv.Key != CSingleton<ClientCouple>.Singleton.ringManager.currentUsedEffectId)
                {
                    m_ListRingEffect.Add(kv.Value);
                }
            }

            if (m_WrapContentHelpEffect.WasInitPrefab == true)
            {
                m_WrapContentHelpEffect.ResetPanelAndClildPos();
            }
        }

        /// <summary>
        /// Re-lays out the ring rows from m_ListRing, only once they have been created.
        /// </summary>
        public void RefreshRingListUI()
        {
            if (m_WrapContentHelp.WasInitPrefab == true)
            {
                m_WrapContentHelp.ResetPanelAndClildPos();
            }
        }

        /// <summary>
        /// The ring is re-attached only when the cell's index differs from the current preview. The
        /// label's first child is shown either way.
        /// </summary>
        public void ShowRingPreview(UI_Cell_ChruchRingItem item)
        {
            if (item.ring.data.f_IndexID != previewRingId)
            {
                previewRingId = item.ring.data.f_IndexID;
                ShowRingPreview();
            }
            if (m_LblName.gameObject.transform.childCount > 0)
            {
                m_LblName.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Changes the model's effect only when the cell's effect differs from the one being
        /// previewed.
        /// </summary>
        public void ShowRingEffectPreview(UI_Cell_ChruchRingEffectItem item)
        {
            if (previewEffectId != item.effect.data.f_EffectID)
            {
                previewEffectId = item.effect.data.f_EffectID;
                m_animCouple.Character.AddRingEffect(previewEffectId);
            }
        }

        /// <summary>
        /// The label is always shown. With previewRingId 0, nothing is attached and the label keeps
        /// its previous text.
        /// </summary>
        void ShowRingPreview()
        {
            m_LblName.gameObject.SetActive(true);
            if (previewRingId != 0)
            {
                m_LblName.text = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleName;
                m_animCouple.Character.AddRing(previewRingId, m_LblName.transform);
            }
        }
    }
}
