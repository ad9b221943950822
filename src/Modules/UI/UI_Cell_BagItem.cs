/*
 * Drives one cell of the bag grid, showing a single item with its icon, name, count or ring
 * engraving label, limit-gift countdown and the action buttons that fit the cell's selected state.
 * ShowUI fills the cell, then CheckClothEquiped, CheckLimitGift and SetStyle work out selection,
 * gift limits and which buttons are visible. HideUI blanks the cell so it can be reused. Clicks
 * are not handled here but broadcast through Messenger for the bag window to act on. The cell also
 * registers with LittleRedPointManager under its own hash-code key and follows
 * ClientItem.NewGetEvent, so the new-item red point appears or clears while the cell shows an
 * item.
 */
namespace Modules.UI
{
    using ClientData;
    using Common.Messenger;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityGMClient.Network.Utility;

    public class UI_Cell_BagItem : MonoBehaviour, ILittleRedPointable
    {
        /// <summary>
        /// Scene references wired in the inspector; Awake registers click handlers on several of
        /// them, so the matching ones must be assigned before the cell wakes.
        /// </summary>
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelMature;
        [SerializeField]
        private UILabel m_LabelStylish;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private UISprite m_SpriteBG;
        [SerializeField]
        private UISprite m_SpriteStylishBG;
        [SerializeField]
        private GameObject m_IsEquipped;
        [SerializeField]
        private GameObject m_BtnTip;
        [SerializeField]
        private UISprite m_BtnUse;
        [SerializeField]
        private UISprite m_BtnRenew;
        [SerializeField]
        private UISprite m_BtnResolve;   //分解按钮
        [SerializeField]
        private UISprite m_BtnPresent;   //赠送按钮
        [SerializeField]
        private UISprite m_SpriteItemLevel; //道具等级标签
        [SerializeField]
        private GameObject lightTagObj;     //某些道具展示灯光
        [SerializeField]
        private UISprite spLimit;           //限时类型图标
        [SerializeField]
        private UILabel lblLimitValue;
        [SerializeField]
        private GameObject matureRoot;
        [SerializeField]
        private GameObject tagFlight;
        [SerializeField]
        private GameObject tagDiscolorTag;
        [SerializeField]
        private GameObject btnActivateFlight;
        [SerializeField]
        private UISprite m_mask; // 不满足使用条件时置灰
        [SerializeField]
        private GameObject floatTrackTips;

        /// <summary>
        /// Selection flag read by SetStyle; CheckClothEquiped and RefreshCellItemStyle overwrite
        /// it, and ShowUI and HideUI reset it.
        /// </summary>
        private bool m_IsSelected;
        /// <summary>
        /// Caches the cell's GameObject on first access and returns that cached reference
        /// afterwards.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = base.gameObject;
                }
                return this.m_Obj;
            }
        }
        public bool IsSelected
        {
            get
            {
                return this.m_IsSelected;
            }
            set
            {
                this.m_IsSelected = value;
            }
        }
        private GameObject m_Obj;
        /// <summary>
        /// Filled through the ref argument of BagWndData_Def.GetStringOfLeftTime in SetStyle;
        /// together with selection it decides whether the renew button shows.
        /// </summary>
        private bool m_IsOverdue;
        private ClientData.ClientItemData m_ItemData;
        private Common.ImageAssetItem m_IconElem;
        /// <summary>
        /// Countdown component added to the limit label on demand and removed again in HideUI or
        /// LimitCDFinished, so at most one is kept per cell.
        /// </summary>
        private UI_LabelCountDown limitCD;
        /// <summary>
        /// Set by CheckLimitGift and read by OnClickBtnUse to choose between using the item and
        /// showing why a gift cannot be opened yet.
        /// </summary>
        private byte limitTips;     //0-非限时类型/可以使用 2-达到指定等级可以使用 3-Vip等级可以使用 4-在线时间限制的礼包 5-获得后一段时间可以使用的礼包 6-指定时间后开启的礼包

        /// <summary>
        /// Reflects whether the equipped marker is active, which CheckClothEquiped turns on only
        /// for owned items that the bag window reports as tried on.
        /// </summary>
        public bool equipped
        {
            get
            {
                return this.m_IsEquipped.activeSelf;
            }
        }
        public ClientData.ClientItemData ItemData
        {
            get
            {
                return this.m_ItemData;
            }
        }
        public bool IsOverdue
        {
            get
            {
                return this.m_IsOverdue;
            }
        }
        /// <summary>
        /// Hooks every button plus the cell body to its handler and registers the cell as a
        /// red-point source once for its lifetime.
        /// </summary>
        private void Awake()
        {
            UIEventListener.Get(this.m_BtnTip).onClick = OnClickBtnTip;
            UIEventListener.Get(this.m_BtnUse.cachedGameObject).onClick = OnClickBtnUse;
            UIEventListener.Get(this.m_BtnRenew.cachedGameObject).onClick = OnClickBtnRenew;
            UIEventListener.Get(this.m_BtnResolve.cachedGameObject).onClick = OnClickBtnResolve;
            UIEventListener.Get(this.m_BtnPresent.cachedGameObject).onClick = OnClickBtnPresent;
            UIEventListener.Get(this.gameObject).onClick = OnClickItem;
            UIEventListener.Get(btnActivateFlight).onClick = OnClickBtnActivateFlight;
            LittleRedPointManager.Singleton.Register(this);
        }


        /// <summary>
        /// The add flag is replaced by a lookup, so the red point keyed by this cell's hash code
        /// shows exactly while the current item's SingleID is still in the just-got set.
        /// </summary>
        void OnNewGet(bool add)
        {
            if (add)
                add = CSingleton<ClientData.ClientItem>.Singleton.ContainJustGetItem(this.m_ItemData.SingleID);
            else
                add = CSingleton<ClientData.ClientItem>.Singleton.ContainJustGetItem(this.m_ItemData.SingleID);
            LittleRedPointManager.Singleton.Show(GetHashCode().ToString(), add);
        }

        /// <summary>
        /// Fills the cell for one item. The order matters: CheckClothEquiped sets IsSelected and
        /// tagFlight is set before SetStyle, because SetStyle reads both when choosing buttons and
        /// the discolor tag.
        /// </summary>
        public void ShowUI(ClientData.ClientItemData item, UI_BagWnd bagWnd)
        {
            if (item.IsEquip())
            {
                this.m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                this.m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }
            // The value returned by SetIsShowCount(false) is what the cell stores and later passes
            // on in broadcasts.
            this.m_ItemData = item.SetIsShowCount(false);
            // Showing the item reports it to ClientItem as shown; the red point is still driven
            // separately by the just-got lookup in OnNewGet.
            CSingleton<ClientData.ClientItem>.Singleton.AddjustGetItemsShowed(this.m_ItemData.SingleID);
            this.m_IsSelected = false;
            this.m_LabelName.text = item.ConfigData.f_Name;
            // Stacks show a grey count label, for example a count of 5 gives "x5"; single items
            // show a label only when they are rings.
            if (item.Count > 1u)
            {
                this.m_SpriteStylishBG.cachedGameObject.SetActive(false);
                this.m_LabelCount.cachedGameObject.SetActive(true);
                this.m_LabelCount.text = "x" + item.Count.ToString();
                this.m_LabelCount.color = new Color32(63, 63, 63, 255);
            }
            else
            {
                this.m_SpriteStylishBG.cachedGameObject.SetActive(false);
                if (item.IsCloth3rdType_ByType(ClientData.ItemCloth_3rdType.Ring))
                {
                    this.m_LabelCount.cachedGameObject.SetActive(true);
                    // A ring already used by the couple system gets a red label, an unused ring a
                    // grey one.
                    if (CSingleton<ClientData.ClientCouple>.Singleton.HasUsedRing(item.SingleID))
                    {
                        this.m_LabelCount.text = Localization.Get("已刻名");
                        this.m_LabelCount.color = new Color32(255, 0, 0, 255);
                    }
                    else
                    {
                        this.m_LabelCount.text = Localization.Get("未刻名");
                        this.m_LabelCount.color = new Color32(63, 63, 63, 255);

                    }
                }
                else
                {
                    this.m_LabelCount.cachedGameObject.SetActive(false);
                }
            }
            if (item.ConfigData.f_LightEffect != 0)
            {
                lightTagObj.SetActive(true);
            }
            else
            {
                lightTagObj.SetActive(false);
            }
            // Releases any previous icon asset before loading a new one, since reused cells would
            // otherwise keep the last item's texture.
            this.ClearTxIcon();
            this.m_IconElem = new Common.ImageAssetItem("ItemIcon/", CSingleton<ClientData.ClientItem>.Singleton.GetItemIconName(item.ConfigData), true, false);
            // The texture is assigned in the load callback, so the icon appears only once loading
            // finishes.
            this.m_IconElem.Load(delegate
            {
                this.m_TxIcon.mainTexture = this.m_IconElem.TexObject;
            });
            this.CheckClothEquiped(bagWnd);

            // The flight tag needs both the flight feature switch to be open and the item to be
            // listed as a flight item.
            tagFlight.SetActive(CSingleton<ClientData.ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight) && Config_t_activateflying.Singleton.IsFlightItem(m_ItemData.ItemID));
            this.SetStyle();
            CheckLimitGift();

            // The level sprite is optional in the prefab, so it is only set when assigned; its
            // name is built from the item's label type.
            if (m_SpriteItemLevel)
            {
                m_SpriteItemLevel.spriteName = "itemLevel_" + m_ItemData.ConfigData.f_LabelType.ToString();
            }
            floatTrackTips.SetActive(item.ConfigData.IsTrack);
            this.cachedGameObject.SetActive(true);
            // Removing before adding keeps a single subscription of this handler even though
            // ShowUI runs many times on a reused cell.
            CSingleton<ClientData.ClientItem>.Singleton.NewGetEvent -= OnNewGet;
            CSingleton<ClientData.ClientItem>.Singleton.NewGetEvent += OnNewGet;
            OnNewGet(true);
        }

        /// <summary>
        /// Blanks the cell for reuse: hides it, clears selection and icon, and drops any running
        /// limit countdown so a later item does not inherit it.
        /// </summary>
        public void HideUI()
        {
            this.cachedGameObject.SetActive(false);
            this.m_IsSelected = false;
            this.ClearTxIcon();

            limitTips = 0;
            if (limitCD != null)
            {
                Destroy(limitCD);
                limitCD = null;
            }
        }

        /// <summary>
        /// Undoes the event subscription and red-point entry made for this cell, then releases the
        /// icon asset.
        /// </summary>
        private void OnDestroy()
        {
            CSingleton<ClientData.ClientItem>.Singleton.NewGetEvent -= OnNewGet;
            LittleRedPointManager.Singleton.RemoveEventDrive(GetHashCode().ToString());
            this.ClearTxIcon();
        }

        /// <summary>
        /// Only acts when an icon asset is held, destroying it and clearing the texture so no stale
        /// image stays on the widget.
        /// </summary>
        private void ClearTxIcon()
        {
            if (this.m_IconElem != null)
            {
                this.m_IconElem.Destroy();
                this.m_IconElem = null;
                this.m_TxIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// 刷新单个格子的选中状态
        /// </summary>
        /// <param name="_isSelected"></param>
        public void RefreshCellItemStyle(bool _isSelected)
        {
            // Updates the flag before restyling because SetStyle reads IsSelected to decide which
            // buttons to show.
            IsSelected = _isSelected;
            SetStyle();
        }

        /// <summary>
        /// Marks the cell selected and equipped only when the bag window reports the item as tried
        /// on and the item is owned; every other case clears both.
        /// </summary>
        public void CheckClothEquiped(UI_BagWnd bagWnd)
        {
            if (this.ItemData == null)
            {
                return;
            }
            if (bagWnd.IsTryOnByItem(this.ItemData))
            {
                if (this.ItemData.IsOwn)
                {

                    this.IsSelected = true;
                    this.m_IsEquipped.SetActive(true);
                    return;
                }

            }
            this.IsSelected = false;
            this.m_IsEquipped.SetActive(false);
        }

        /// <summary>
        /// Fills the limit icon and label for gift packets whose config has a limit type.
        /// limitValue comes from the config string and stays 0 if parsing fails. If no case
        /// matches, show stays false, the limit icon hides and the mature-time root shows instead.
        /// </summary>
        private void CheckLimitGift()
        {
            bool show = false;
            limitTips = 0;
            if (ItemData.IsExpendable2ndType_ByType(ClientData.ItemExpendable_2ndType.Packet))//礼包类型
            {
                Item_t_gift giftCfg = Config_t_gift.Singleton.GetConfig(ItemData.ItemID);
                if (giftCfg != null)
                {
                    int limitValue = 0;
                    int.TryParse(giftCfg.f_LimitValue, out limitValue);
                    // Online-time gift: progress is the client's LeftOnlineTime plus the gift's
                    // stored onlineTime. For example, a limit of 3600 with 1000 seconds reached
                    // starts a 2600-second countdown; with no gift record the label simply says
                    // usable.
                    if (giftCfg.f_LimitType == 4)//时间礼包-指定在线时长
                    {
                        spLimit.spriteName = "limit_1";
                        show = true;
                        ClientData.LimitTimeGiftData gift = CSingleton<ClientData.ClientItem>.Singleton.GetLimitTimeGiftData(ItemData.SingleID);
                        if (gift != null)
                        {
                            int onlineTime = CSingleton<ClientData.ClientItem>.Singleton.LeftOnlineTime + gift.onlineTime;
                            if (onlineTime >= limitValue)
                            {
                                lblLimitValue.text = Localization.Get("可使用");
                            }
                            else
                            {
                                if (limitCD == null)
                                {
                                    limitCD = lblLimitValue.cachedGameObject.AddComponent<UI_LabelCountDown>();
                                    limitCD.onFinished = LimitCDFinished;
                                }
                                limitTips = 4;
                                limitCD.Show("{0}:{1}:{2}", limitValue - onlineTime, true, false, 1, null);
                            }
                        }
                        else
                        {
                            lblLimitValue.text = Localization.Get("可使用");
                        }
                    }
                    // Time-since-obtained gift: elapsed time is the saved server time minus the
                    // gift's createTime, and the countdown covers what remains of limitValue.
                    if (giftCfg.f_LimitType == 5)//指定获取后时间倒数
                    {
                        spLimit.spriteName = "limit_1";
                        show = true;
                        ClientData.LimitTimeGiftData gift = CSingleton<ClientData.ClientItem>.Singleton.GetLimitTimeGiftData(ItemData.SingleID);
                        if (gift != null)
                        {
                            int gotTime = CSingleton<ClientData.ClientPlayer>.Singleton.SavedServerTime - gift.createTime;
                            if (gotTime >= limitValue)
                            {
                                lblLimitValue.text = Localization.Get("可使用");
                            }
                            else
                            {
                                if (limitCD == null)
                                {
                                    limitCD = lblLimitValue.cachedGameObject.AddComponent<UI_LabelCountDown>();
                                    limitCD.onFinished = LimitCDFinished;
                                }
                                limitTips = 5;
                                limitCD.Show("{0}:{1}:{2}", limitValue - gotTime, true, false, 1, null);
                            }
                        }
                        else
                        {
                            lblLimitValue.text = Localization.Get("可使用");
                        }
                    }
                    else if (giftCfg.f_LimitType == 2)//达到指定等级
                    {
                        spLimit.spriteName = "limit_2";
                        if (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.Level >= limitValue)
                        {
                            lblLimitValue.text = Localization.Get("可使用");
                        }
                        else
                        {
                            limitTips = 2;
                            // The label shows the required level first and the current level
                            // second, for example "30/12" for a limit of 30 at level 12.
                            lblLimitValue.text = string.Format(Localization.Get("{0}/{1}级"), (giftCfg.f_LimitValue).ToString(), CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.Level.ToString());
                        }
                        show = true;
                    }
                    else if (giftCfg.f_LimitType == 3)//达到指定Vip等级
                    {
                        spLimit.spriteName = "limit_3";
                        if (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.VipLevel >= limitValue)
                        {
                            lblLimitValue.text = Localization.Get("可使用");
                        }
                        else
                        {
                            limitTips = 3;
                            lblLimitValue.text = string.Format(Localization.Get("V{0}/V{1}"), (giftCfg.f_LimitValue).ToString(), CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.VipLevel.ToString());
                        }
                        show = true;
                    }
                    else if (giftCfg.f_LimitType == 6)//在某个指定时间后开启的礼包
                    {
                        // Fixed-date gift: compares server time with the configured open time, and
                        // the countdown runs for the whole seconds left until that time.
                        spLimit.spriteName = "limit_1";
                        show = true;
                        if (CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime >= giftCfg.LimitOpenTime)
                        {
                            lblLimitValue.text = Localization.Get("可使用");
                        }
                        else
                        {
                            if (limitCD == null)
                            {
                                limitCD = lblLimitValue.cachedGameObject.AddComponent<UI_LabelCountDown>();
                                limitCD.onFinished = LimitCDFinished;
                            }
                            limitTips = 6;
                            int leftTime = (int)(giftCfg.LimitOpenTime - CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime).TotalSeconds;
                            limitCD.Show("{0}:{1}:{2}", leftTime, true, true, 1, null);
                        }
                    }
                }
            }
            spLimit.cachedGameObject.SetActive(show);
            matureRoot.SetActive(!show);
        }

        /// <summary>
        /// When the countdown ends the label switches to usable and limitTips is cleared so the
        /// gift can be used.
        /// </summary>
        private void LimitCDFinished()
        {
            if (limitCD != null)
            {
                Destroy(limitCD);
                limitCD = null;
            }
            limitTips = 0;
            lblLimitValue.text = Localization.Get("可使用");
        }


        /// <summary>
        /// Recomputes the mature-time label and the overdue flag, then shows or hides each button
        /// from selection, ownership and item flags. Use appears when selected and the item can be
        /// used or discolored, present only when selected, giftable and Use is hidden, renew when
        /// selected and overdue.
        /// </summary>
        private void SetStyle()
        {
            this.m_LabelMature.text = BagWndData_Def.GetStringOfLeftTime(this.m_ItemData.MatureTimestamp, ref this.m_IsOverdue);
            bool isMature = this.m_IsSelected && this.m_IsOverdue;
            bool isShowUseBtn = (this.m_IsSelected && this.ItemData.CanUse) || (this.m_IsSelected && this.ItemData.canDiscolor);
            bool isShowGiftBtn = this.m_IsSelected && this.m_ItemData.IsPresent && !isShowUseBtn;

            m_BtnPresent.gameObject.SetActive(isShowGiftBtn);
            m_BtnUse.gameObject.SetActive(isShowUseBtn);
            // Relies on tagFlight having been set first in ShowUI, so a flight item never shows
            // the discolor tag.
            tagDiscolorTag.SetActive(ItemData.canDiscolor && !tagFlight.activeSelf);//飞行道具才没有染色标志
            // The grey mask marks items not owned; OnClickItem also reads it to send such clicks
            // to the tip instead of to selection.
            m_mask.gameObject.SetActive(!ItemData.IsOwn);
            this.m_BtnRenew.gameObject.SetActive(isMature);
            this.m_BtnResolve.gameObject.SetActive(this.m_IsSelected);

            if (this.m_IsSelected)
            {
                // The resolve button is tinted black for items marked NoResolve and white
                // otherwise, but it stays visible while selected either way.
                m_BtnResolve.color = m_ItemData.NoResolve ? UnityEngine.Color.black : UnityEngine.Color.white;
            }
            // The activate button appears only when flight is open, the item is a flight item and
            // it has not been activated yet.
            btnActivateFlight.SetActive(CSingleton<ClientData.ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight) && Config_t_activateflying.Singleton.IsFlightItem(m_ItemData.ItemID) && !CSingleton<ClientData.ClientPlayer>.Singleton.isActivatedFlyItem(m_ItemData.ItemID));
        }

        private void OnClickBtnTip(UnityEngine.GameObject go)
        {
            Messenger<ClientData.ClientItemData>.Broadcast("BagWndOnClickTip", this.m_ItemData);
        }

        /// <summary>
        /// Blocked gifts show a message matching limitTips instead of broadcasting. Discolorable
        /// items always broadcast, whatever limit is set.
        /// </summary>
        private void OnClickBtnUse(UnityEngine.GameObject go)
        {
            if (limitTips == 0 || ItemData.canDiscolor)//非限时物品直接使用，
            {
                Messenger<ClientData.ClientItemData>.Broadcast("BagWndOnClickSell", this.m_ItemData);
            }
            else if (limitTips == 4)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("时间礼包需要达到指定的在线时长才可开启。"));
            }
            else if (limitTips == 5)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("时间礼包需要在获取指定时间后才可开启。"));
            }
            else if (limitTips == 2)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("等级礼包需要达到指定等级才可开启。"));
            }
            else if (limitTips == 3)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("VIP等级礼包需要达到指定VIP等级才可开启。"));
            }
            else if (limitTips == 6)
            {
                Item_t_gift giftCfg = Config_t_gift.Singleton.GetConfig(ItemData.ItemID);
                // The fixed-date message prints the raw f_LimitValue string from the gift config.
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("礼包需要在 {0} 之后才能开启。"), giftCfg.f_LimitValue));
            }
        }

        private void OnClickBtnRenew(UnityEngine.GameObject go)
        {
            Messenger<ClientData.ClientItemData>.Broadcast("BagWndOnClickRenew", this.m_ItemData);
        }

        private void OnClickBtnResolve(UnityEngine.GameObject go)
        {
            Messenger<UI_Cell_BagItem>.Broadcast("BagWndOnClickResolve", this);
        }

        private void OnClickBtnPresent(UnityEngine.GameObject go)
        {
            Messenger<UI_Cell_BagItem>.Broadcast("BagWndOnClickPresent", this);
        }

        /// <summary>
        /// Clicking clears the item's just-got mark first. Unowned items, shown with the mask, open
        /// the tip; owned ones broadcast a selection request to the bag window.
        /// </summary>
        private void OnClickItem(GameObject go)
        {
            if (m_ItemData != null)
            {
                CSingleton<ClientData.ClientItem>.Singleton.RemoveJustGetItem(m_ItemData.SingleID);
            }

            if (m_mask.gameObject.activeSelf)
            {
                OnClickBtnTip(null);
                return;
            }
            Messenger<UI_Cell_BagItem>.Broadcast("BagWndOnClickItem", this);
        }

        private void OnClickBtnActivateFlight(GameObject go)
        {
            UI_ActivateFlight.CreateUI(m_ItemData.ItemID);
        }

        #region ILittleRedPointable 红点

        /// <summary>
        /// Yields one red point anchored on the cell's widget at a fixed offset, keyed by the same
        /// hash-code string that OnNewGet and OnDestroy use.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.Bag, gameObject.GetComponent<UIWidget>(), new Vector3(74f, 104f), GetHashCode().ToString());
        }

        #endregion
        /// <summary>
        /// Exposes the loaded texture of the current icon asset.
        /// </summary>
        public UnityEngine.Texture2D Icon { get => m_IconElem.TexObject; }
    }
}
