/*
 * Shows the wishing-well star exchange offers and lets the player refresh the offer list for
 * currency or exchange an offer for materials, while trying clothes on a 3D preview of their
 * character. OnShowWnd sets up a render texture, starts the asynchronous model load and fills the
 * cells and refresh price. Cells call back into OnClickItemSelf and OnClickItemExchange. Server
 * results arrive through the "OnRefreshExchangeItem" and "OnExchangeItem" messenger events, and
 * each result clears the wait indicator shown when its request was sent. Try-on state lives in
 * m_FittingClothes and is mirrored onto the model, after which every cell re-checks its equipped
 * mark.
 */
using Common;
using Common.Messenger;
using System;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;
using System.Collections.Generic;
using System.Collections;
using NewPlayer;

namespace Modules.UI
{
    public sealed class UI_StarExchangeWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private GameObject m_BtnRefreshItem;

        [SerializeField]
        private GameObject m_BtnRefreshModel;

        [SerializeField]
        private UISprite m_BtnRideDown;

        [SerializeField]
        private UISprite m_SpRefreshCurrency;

        [SerializeField]
        private UILabel m_LabelRefreshTips;

        [SerializeField]
        private UILabel m_LabelRefreshPrice;


        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;

        [SerializeField]
        private UI_Cell_WishExchangeItem[] m_ArryExchangeItem;

        [SerializeField]
        private GameObject btnLoversCloths;

        /// <summary>
        /// This is the price of the next refresh as last computed by ShowRefreshPrice.
        /// OnClickRefreshItem checks it against the player's currency.
        /// </summary>
        private uint m_CurRefreshPrice;

        /// <summary>
        /// Holds the exchange ID of the selected cell. 0 means nothing is selected; it is reset in
        /// OnHideWnd and kept across list refreshes.
        /// </summary>
        private uint m_SelectExchangeID;

        /// <summary>
        /// Tracks tried-on clothes against the equipped outfit. InitData runs on show and on model
        /// reset, and CleanData runs on hide.
        /// </summary>
        private BagFittingClothesLogic m_FittingClothes;

        /// <summary>
        /// Stays null until ShowModel's load callback fires.
        /// </summary>
        private UIPlayer selfCharacter;

        [SerializeField]
        private UITexture m_background;
        private RenderTexture renderTex;
        /// <summary>
        /// Written by HasLoversCloths through ref in CheckBtnLoverClothsState and passed to the
        /// lovers window on click.
        /// </summary>
        private uint loversShowIndex;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_star_exchange;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnRefreshItem).onClick = OnClickRefreshItem;
            UIEventListener.Get(m_BtnRefreshModel).onClick = OnClickRefreshModel;
            UIEventListener.Get(m_BtnRideDown.cachedGameObject).onClick = OnClickBtnRideDown;
            UIEventListener.Get(btnLoversCloths).onClick = OnClickBtnLoversCloths;
            m_FittingClothes = new BagFittingClothesLogic();


            // Each anchor is registered with SafeArea for the side it sits on. The top-right
            // currency anchor also passes a node path list and a false flag, both handled inside
            // SafeArea.
            Transform rootTR = base.transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR");
            int safeAreaInedx = 2;
            List<string> notMoveNodePath = new List<string>();
            notMoveNodePath.Add("CurrencyRoot/Sprite_TopCurrencyBG");
            SafeArea.AddComponent( rootTR ,(ESafeArea)safeAreaInedx , notMoveNodePath , false );

            rootTR = base.transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL");
            SafeArea.AddComponent(rootTR, ESafeArea.Left);

            rootTR = base.transform.Find("Panel_17/Anchor_CL");
            SafeArea.AddComponent(rootTR, ESafeArea.Left);

            rootTR = base.transform.Find("Panel_17/Anchor_CR");
            SafeArea.AddComponent(rootTR, ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // These must stay paired with the RemoveListener calls below using the same method
            // groups, or handlers would keep firing after the window is removed.
            Messenger<uint>.AddListener("OnRefreshExchangeItem", OnRefreshExchangeItemRes);
            Messenger<uint>.AddListener("OnExchangeItem", OnWishingWellExchangeItemRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener("OnRefreshExchangeItem", OnRefreshExchangeItemRes);
            Messenger<uint>.RemoveListener("OnExchangeItem", OnWishingWellExchangeItemRes);
        }

        public override void OnShowWnd(UIWndData wndData )
        {
            base.OnShowWnd(wndData);

            // A temporary texture at screen size that the wishing-well camera renders into and the
            // background shows. The one of the last show is released here, not in OnHideWnd.
            if (renderTex != null)
            {
                RenderTexture.ReleaseTemporary(renderTex);
            }
            // A new temporary texture is taken at the current screen size on every show and fed to
            // both the wishing-well camera and the background.
            renderTex = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
            renderTex.antiAliasing = 2;
            renderTex.filterMode = FilterMode.Bilinear;
            renderTex.wrapMode = TextureWrapMode.Clamp;

            AppInterface.GUIModule.WishingWellCtrl.SetCameraTargetTx(renderTex);
            m_background.mainTexture = renderTex;

            m_FittingClothes.InitData();
            // The model loads on the shared UI coroutine host, so InitData and the cells are
            // filled before selfCharacter exists.
            UICoroutine.uiCoroutine.StartCoroutine(ShowModel());
            InitData();
            CheckBtnLoverClothsState();

            // The ride button appears only when the unmodified outfit includes a vehicle, and
            // isRideOn is reset to true on each such show.
            if (m_FittingClothes.HasClothInOrigin(ItemCloth_3rdType.Vehicle))
            {
                isRideOn = true;
                m_BtnRideDown.color = Color.white;
                m_BtnRideDown.cachedGameObject.SetActive(true);
            }
            else
            {
                m_BtnRideDown.cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills one cell per key of the exchange data, in the dictionary's enumeration order. A
        /// value of at least 1 marks the offer as exchanged. Example: {101:0, 102:2} with 4 cells
        /// shows 101 unexchanged, 102 exchanged, and hides cells 2 and 3.
        /// </summary>
        void InitData()
        {
            Dictionary<uint,uint> dicExchangeID = CSingleton<ClientWishingWell>.Singleton.GetWishingWellExchangeData();
            List<uint> listExchangeID = new List<uint>(dicExchangeID.Keys);
            int listMaxCount = listExchangeID.Count;
            for (int i = 0, imax = m_ArryExchangeItem.Length; i < imax; ++i)
            {
                if (i < listMaxCount)
                {
                    m_ArryExchangeItem[i].Show(listExchangeID[i], dicExchangeID[listExchangeID[i]] >= 1, this);
                    m_ArryExchangeItem[i].RefreshSelected(m_SelectExchangeID);
                }
                else
                {
                    m_ArryExchangeItem[i].Hide();
                }
            }

            ShowRefreshPrice();
        }

        void ShowRefreshPrice()
        {
            List<uint> priceList = CSingleton<ClientWishingWell>.Singleton.ListRefreshPrice;
            uint maxRefreshCount = CSingleton<ClientWishingWell>.Singleton.MaxRefreshNum;
            uint curRefreshCount = CSingleton<ClientWishingWell>.Singleton.RefreshCount;
            // When the used count exceeds the maximum, nothing is updated and m_CurRefreshPrice
            // keeps its previous value.
            if (maxRefreshCount < 0 || maxRefreshCount < curRefreshCount)
            {
                Debug.LogError(string.Format("刷新次数错误  最大次数：{0}    刷新次数：{1}", maxRefreshCount, curRefreshCount));
                return;
            }


            m_LabelRefreshTips.text = string.Format(Localization.Get("[000000]剩余刷新次数：[14ff00]{0}[-]/{1}"), maxRefreshCount - curRefreshCount, maxRefreshCount);
            // The number of refreshes already used indexes the price list, clamped to its last
            // entry, so priceList must hold at least one price. Example: prices [10, 20, 50] give
            // 20 after 1 refresh and 50 after 5.
            m_CurRefreshPrice = (curRefreshCount >= priceList.Count) ? priceList[priceList.Count - 1] : priceList[(int)curRefreshCount];
            m_LabelRefreshPrice.text = m_CurRefreshPrice.ToString();
            m_SpRefreshCurrency.spriteName = CommonClass.GetCurrencySpriteName(CSingleton<ClientWishingWell>.Singleton.RefreshCurrency);
            m_SpRefreshCurrency.MakePixelPerfect();
        }

        /// <summary>
        /// Keeps the wait indicator up while polling a flag once per frame until ShowUIPlayer's
        /// callback has stored the model, given it a camera and attached it to m_CharacterCtrl.
        /// </summary>
        private IEnumerator ShowModel()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(
                CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID                
                , CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth()
                , (UIPlayer result) =>
                {
                    isLoad = true;
                    selfCharacter = result;
                    selfCharacter.CreateRoleCamera();
                    m_CharacterCtrl.TargetPlayer = selfCharacter;
                }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true );
            while (!isLoad)
            {
                yield return null;
            }
           
            UIMessageMgr.ShowMsgWait(false, "");
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (selfCharacter != null)
            {
                // The model is destroyed by its number, and the control's target is cleared even
                // when no model was loaded.
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
            }
            m_CharacterCtrl.TargetPlayer = null;
            ClearData();
            m_SelectExchangeID = 0;
            m_FittingClothes.CleanData();
        }

        public void ClearData()
        {
            for (int i = 0, imax = m_ArryExchangeItem.Length; i < imax; ++i)
            {
                m_ArryExchangeItem[i].Hide();
            }
        }

        void OnClickBtnClose( GameObject go )
        {
            // The window hides itself and then notifies the wishing-well window, which must be
            // registered as a UI_WishingWellWnd for the cast to hold.
            UIManager.HideUIWnd(UIID);
            ((UI_WishingWellWnd)UIManager.GetUIWnd(UIFlag.ui_wishingwell)).OnStarExchangeWndCallback();
        }

        private void OnClickRefreshItem( GameObject go)
        {
            uint maxRefreshCount = CSingleton<ClientWishingWell>.Singleton.MaxRefreshNum;
            // A client-side guard blocks the request once the used count reaches the maximum.
            if (CSingleton<ClientWishingWell>.Singleton.RefreshCount >= maxRefreshCount)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("ESpriteExchangeRefreshRes_NoCount"));
                return;
            }

            // The request is sent only when this check passes. The wait indicator shown next is
            // cleared by OnRefreshExchangeItemRes.
            if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                CSingleton<ClientWishingWell>.Singleton.RefreshCurrency,m_CurRefreshPrice))
            {
                CSingleton<ClientWishingWell>.Singleton.RefreshExchangeItem();
                UIMessageMgr.ShowMsgWait(true, "");
            }
        }

        /// <summary>
        /// Resets try-on state and the model to the equipped outfit, reapplies the current ride
        /// state, and rechecks every cell's equipped mark and the lovers button.
        /// </summary>
        private void OnClickRefreshModel( GameObject go)
        {
            m_FittingClothes.InitData();
            selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            RefreshRideOnState();
            for (int i = 0, imax = m_ArryExchangeItem.Length; i < imax; ++i)
            {
                m_ArryExchangeItem[i].CheckClothEquiped(this);
            }
            CheckBtnLoverClothsState();
        }

        /// <summary>
        /// Selection is pushed to the cells only when it changes. For equipable items, TryOnCloth
        /// decides whether the model puts the item on or takes it off; any other result leaves the
        /// model as is but still refreshes ride state, cell marks and the lovers button.
        /// </summary>
        public void OnClickItemSelf( uint exchangeID , ClientItemData itemData)
        {
            if (m_SelectExchangeID != exchangeID)
            {
                m_SelectExchangeID = exchangeID;
                for (int i = 0, imax = m_ArryExchangeItem.Length; i < imax; ++i)
                {
                    m_ArryExchangeItem[i].RefreshSelected(m_SelectExchangeID);
                }
            }

            if (itemData.IsEquip())
            {
                TryClothType type = m_FittingClothes.TryOnCloth(itemData);
                if (type == TryClothType.TryOn)
                {
                    selfCharacter.PutOnOneCostumes(itemData);
                }
                else if (type == TryClothType.TryOff)
                {
                    selfCharacter.PutOffOneCostumes(itemData, false);
                }
                RefreshRideOnState();
                for (int i = 0, imax = m_ArryExchangeItem.Length; i < imax; ++i)
                {
                    m_ArryExchangeItem[i].CheckClothEquiped(this);
                }
                CheckBtnLoverClothsState();
            }
        }

        /// <summary>
        /// Falls back to the item's own equipped flag when there is no fitting logic.
        /// </summary>
        public bool IsTryOnByItem(ClientItemData item)
        {
            if (m_FittingClothes != null)
            {
                return m_FittingClothes.IsTryOn(item);
            }
            return item.IsEquiped;
        }

        public void OnClickItemExchange( Item_t_wish_pool_exchange config )
        {
            // The held count of the material item, across all of the player's stacks, must reach
            // the required count before the exchange request is sent.
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(config.MaterialItem.ItemID) >= config.MaterialItem.ItemCount)
            {
                CSingleton<ClientWishingWell>.Singleton.ExchangeItem(config.f_ExchangeID);
                UIMessageMgr.ShowMsgWait(true, "");
                return;
            }
            UIMessageMgr.ShowMessageTips(Localization.Get("Wishing_StarStoneNotEnouh"));
        }

        void OnWishingWellExchangeItemRes( uint code)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // Code 0 means success. Any other code is itself used as a localization key for the
            // error tip.
            if (0 == code)
            {
                Dictionary<uint, uint> dicExchangeID = CSingleton<ClientWishingWell>.Singleton.GetWishingWellExchangeData();
                UIMessageMgr.ShowMessageTips(Localization.Get("Wishing_ExchangeSuc"));
                for (int i = 0, imax = m_ArryExchangeItem.Length; i < imax; ++i)
                {
                    // A cell whose exchange ID is no longer in the data is shown as not exchanged.
                    bool flag = dicExchangeID.ContainsKey(m_ArryExchangeItem[i].ExchangeID) ? dicExchangeID[m_ArryExchangeItem[i].ExchangeID] >= 1 : false;
                    m_ArryExchangeItem[i].RefreshExchanged(flag);
                    m_ArryExchangeItem[i].RefreshSelected(m_SelectExchangeID);
                }
                
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(code.ToString()));
            }
            
        }

        void OnRefreshExchangeItemRes(uint code )
        {
            UIMessageMgr.ShowMsgWait(false, "");
            if (code == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("Wishing_RefreshItemSuc"));
                // A successful refresh changes the offers, so every cell is hidden and refilled.
                // m_SelectExchangeID is kept and reapplied inside InitData.
                ClearData();
                InitData();
                
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(code.ToString()));
            }
            
        }

        private bool isRideOn = true;
        private void OnClickBtnRideDown(GameObject go)
        {
            // The toggle is ignored until the model has loaded.
            if (m_CharacterCtrl.TargetPlayer != null)
            {
                isRideOn = !isRideOn;
                RefreshRideOnState();
            }
        }
        private void RefreshRideOnState()
        {
            if (isRideOn)
            {
                m_CharacterCtrl.TargetPlayer.RideOnVehicle();
                m_BtnRideDown.color = Color.white;
            }
            else
            {
                m_CharacterCtrl.TargetPlayer.RideDownVehicle();
                // After dismounting, the model is asked to re-check flight through CheckCanFly.
                m_CharacterCtrl.TargetPlayer.CheckCanFly();
                m_BtnRideDown.color = Color.black;
            }
        }

        void OnClickBtnLoversCloths(GameObject go)
        {
            UI_LoversClothsShowWnd.CreateUI(loversShowIndex);
        }
        private void CheckBtnLoverClothsState()
        {
            if (m_FittingClothes != null)
            {
                // The index is reset before the ref call, so it only holds what HasLoversCloths
                // writes this time.
                loversShowIndex = 0;
                btnLoversCloths.SetActive(m_FittingClothes.HasLoversCloths(ref loversShowIndex));
            }
        }
    }
}
