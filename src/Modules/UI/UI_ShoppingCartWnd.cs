/*
 * Cart window for buying or gifting mall goods. The static Create methods open it through
 * UIManager with a Content that carries the open type and the buyer's sex. OnShowWnd sets the
 * title, hides the buy button in send modes and computes price totals. It then starts a coroutine
 * that loads the row prefab once and fills the wrap content list. Buying runs through selection,
 * sex, gem shortfall and confirmation checks, then currency checks, before
 * ClientMall.MallBuyGoods; sending adds gift and VIP checks, a price prompt and a friend picker
 * that calls back SendGoodsForFriend. Rows call RefreshCartGoodsPrice, SetCheckAllBox and
 * RemoveOneGoodsInCart to keep totals and the check-all box in step.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections;
using System.Collections.Generic;
using UI.FashionDress;
using UI.ShopMall;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_ShoppingCartWnd : UIWndBase
    {
        /// <summary>
        /// Passed as wndData.ExData and cast back in OnShowWnd. BuyerSex defaults to the current
        /// player's sex, read when the Content is constructed.
        /// </summary>
        private class Content
        {
            public OpenShoppingCartType OpenType = OpenShoppingCartType.OpenShoppingCart;
            public Sex_Type BuyerSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
        }
        #region UI Property
        [SerializeField]
        UITexture m_TxBg;
        [SerializeField]
        private UILabel m_LabelTotalGold;
        [SerializeField]
        private UILabel m_LabelTotalGem;
        [SerializeField]
        private UILabel m_LabelTotalPt;
        [SerializeField]
        private UILabel m_LabelTitle;
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private GameObject m_BtnBuy;
        [SerializeField]
        private GameObject m_BtnSend;
        [SerializeField]
        private UICheckBox m_CheckBoxCheckAll;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField]
        private UI_MallSendWnd m_SendWnd;
        #endregion

        #region Member

        /// <summary>
        /// Goods for the current open type, taken from ShoppingCartData on show and set to null on
        /// hide.
        /// </summary>
        private List<ShoppingCart_Goods> m_ListCurGoods = null;
        /// <summary>
        /// Number of goods last given to the wrap content; OnInitializeItem hides any cell whose
        /// data index reaches it.
        /// </summary>
        private int m_CurDataCount = 0;
        /// <summary>
        /// Row components from the wrap content pool, filled once when the prefab loads;
        /// OnInitializeItem indexes it by wrapIndex.
        /// </summary>
        List<UI_Cell_ShoppingCartGoods> m_ListGoodsRow = new List<UI_Cell_ShoppingCartGoods>();
        private Content m_content;
        /// <summary>
        /// True for Send, SendShoppingCart and SendAll; every later RefreshPrice call passes it so
        /// totals use the send pricing.
        /// </summary>
        private bool isSend;

        private NGUIAssetItem m_asset = null;
        private ImageAssetItem m_AssetBg;

        /// <summary>
        /// Reset to Both and filled by WhetherHaveDifferentSex in the send path, then given to the
        /// send window.
        /// </summary>
        private Sex_Type _TempSex = Sex_Type.Both;

        /// <summary>
        /// Minimum VIP level for gifting, parsed from system config 221. A failed parse sets it to
        /// 0; a missing config leaves the previous value in place.
        /// </summary>
        private uint m_canSendVIPLevel = 0;

        /// <summary>
        /// Window the cart was opened from, forwarded to the send window.
        /// </summary>
        UIFlag ui_PreUIID = UIFlag.none;
        #endregion

        #region Init
        public static void Create(OpenShoppingCartType openType, Sex_Type buyerSex)
        {
            Content content = new Content()
            {
                OpenType = openType,
                BuyerSex = buyerSex,
            };

            // The Content built here is what OnShowWnd reads back from wndData.ExData.
            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_shopping_cart, UIFlag.ui_mall, false, content, UIFlag.none);
        }

        /// <summary> 商城过渡界面，因商城做按OpenType的引导，过渡界面只出现次数没有做引导
        /// </summary>
        /// <param name="openType"></param>
        /// <param name="buyerSex"></param>
        public static void BabyMallCreate(OpenShoppingCartType openType, Sex_Type buyerSex)
        {
            Content content = new Content()
            {
                OpenType = openType,
                BuyerSex = buyerSex,
            };

            UIManager.ShowUISync(UIFlag.ui_bag, UIFlag.ui_shopping_cart, UIFlag.ui_baby_mall, false, content, UIFlag.none);
        }

        public static void Create(OpenShoppingCartType openType)
        {
            // Uses the player's own sex as the buyer sex.
            Create(openType, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_shopping_cart;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            UIEventListener.Get(m_BtnBuy).onClick = OnClcikBtnBuyAll;
            UIEventListener.Get(m_BtnSend).onClick = OnClickBtnSend;

            // The wrap content calls OnInitializeItem whenever a pooled cell needs data for a new
            // position.
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            m_CheckBoxCheckAll.onChange = OnCheckAllChange;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
        }

        #endregion

        #region Message
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Listeners added here must be removed in RemoveMessage under the same names and
            // handlers.
            Messenger<byte>.AddListener("MallBuyResHandle", OnMallBuyResCallback);
            Messenger.AddListener("MallSendResHandle", OnMallSendResCallback);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte>.RemoveListener("MallBuyResHandle", OnMallBuyResCallback);
            Messenger.RemoveListener("MallSendResHandle", OnMallSendResCallback);
        }
        #endregion

        #region Show / Hide
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            ui_PreUIID = wndData.PreUIID;

            // Stays false until OnShowWndAsync has loaded rows and set the check-all box.
            ReadyShow = false;


            m_content = (Content)wndData.ExData;

            // The background loads asynchronously and is destroyed in OnHideWnd.
            m_AssetBg = new ImageAssetItem("UI_BG/", "idol_road_popwnd", true, false);
            m_AssetBg.Load(() =>
            {
                m_TxBg.mainTexture = m_AssetBg.TexObject;
            });

            // Fetched before RefreshPrice and the coroutine, which both rely on it being set.
            m_ListCurGoods = ShoppingCartData.Singleton.GetGoodsByType(m_content.OpenType);

            if (m_content.OpenType == OpenShoppingCartType.Buy)
            {
                m_LabelTitle.text = Localization.Get("ShoppingCartTitle_Buy");
            }
            else if (m_content.OpenType == OpenShoppingCartType.BuyAll)
            {
                m_LabelTitle.text = Localization.Get("ShoppingCartTitle_BuyAll");
            }
            else if (m_content.OpenType == OpenShoppingCartType.OpenShoppingCart)
            {
                m_LabelTitle.text = Localization.Get("ShoppingCartTitle_Car");
            }
            else if (m_content.OpenType == OpenShoppingCartType.Send)
            {
                m_LabelTitle.text = Localization.Get("ShoppingCartTitle_Send");
            }
            else if (m_content.OpenType == OpenShoppingCartType.SendShoppingCart)
            {
                m_LabelTitle.text = Localization.Get("ShoppingCartTitle_Send");
            }
            else if (m_content.OpenType == OpenShoppingCartType.SendAll)
            {
                m_LabelTitle.text = Localization.Get("ShoppingCartTitle_Send");
            }
            isSend = false;
            // All three send types hide the buy button and switch pricing to send mode.
            if (m_content.OpenType == OpenShoppingCartType.Send ||
                m_content.OpenType == OpenShoppingCartType.SendShoppingCart ||
                m_content.OpenType == OpenShoppingCartType.SendAll)
            {
                m_BtnBuy.SetActive(false);
                isSend = true;
            }
            else
            {
                m_BtnBuy.SetActive(true);
            }
            RefreshPrice(isSend);

            // Starts each show with the friend picker closed.
            m_SendWnd.Hide();

            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
        }

        void RefreshPrice(bool isSend = false)
        {
            // CalculateAllPrice must run first, because GetTotalPriceByType reads the totals it
            // stores.
            ShoppingCartData.Singleton.CalculateAllPrice(m_content.OpenType, isSend);
            m_LabelTotalGem.text = ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem).ToString();
            m_LabelTotalPt.text = ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt).ToString();
            m_LabelTotalGold.text = ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gold).ToString();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Setting m_asset to null below also stops a coroutine that is still waiting, since
            // its loop exits when m_asset no longer matches loadingAsset.
            m_ListCurGoods = null;
            m_SendWnd.Hide();
            for (int i = 0, imax = m_ListGoodsRow.Count; i < imax; ++i)
            {
                m_ListGoodsRow[i].HideUI();
            }

            if (null != m_AssetBg)
            {
                m_AssetBg.Destroy();
                m_AssetBg = null;
            }

            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }

        IEnumerator OnShowWndAsync()
        {
            bool prefabLoaded = true;
            NGUIAssetItem loadingAsset = null;
            // Loads the row prefab only the first time; later shows leave prefabLoaded true and
            // fill the list at once.
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                prefabLoaded = false;
                m_asset = new NGUIAssetItem(UIFlag.ui_bag, "UI_Cell_ShoppingCartGoods");
                loadingAsset = m_asset;
                m_asset.Load(() =>
                {
                    GameObject prefab = (GameObject)m_asset.Prefab;
                    // PrepareCell builds the pool from the prefab; objects without a
                    // UI_Cell_ShoppingCartGoods component are skipped.
                    List<GameObject> pool = m_WrapContentHelp.PrepareCell(prefab);
                    for (int i = 0, imax = pool.Count; i < imax; ++i)
                    {
                        UI_Cell_ShoppingCartGoods cell = pool[i].GetComponent<UI_Cell_ShoppingCartGoods>();
                        if (cell)
                        {
                            m_ListGoodsRow.Add(cell);
                        }
                    }
                    prefabLoaded = true;
                });
            }
            // Waits until the prefab load has filled m_ListGoodsRow before SetItemRange and
            // SetCheckAllBox run; stops if the window is hidden meanwhile.
            yield return null;
            while (!prefabLoaded)
            {
                if (m_asset != loadingAsset)
                {
                    yield break;
                }
                yield return null;
            }

            ResetCellPanel(true);

            SetCheckAllBox(true);

            ReadyShow = true;
        }

        void ResetCellPanel(bool isResetPanel)
        {
            // The true path, used on show, calls ResetPanelAndClildPos; removing goods passes
            // false and calls ResetChildPositions instead.
            m_CurDataCount = m_ListCurGoods.Count;
            m_WrapContentHelp.SetItemRange(m_CurDataCount);
            if (isResetPanel)
            {
                m_WrapContentHelp.ResetPanelAndClildPos();
            }
            else
            {
                m_WrapContentHelp.ResetChildPositions();
            }
        }
        #endregion

        #region CellButton

        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is the data index. With 3 goods, a cell asked for index 3 or more is
            // hidden; lower indexes show m_ListCurGoods[minIndex].
            if (minIndex >= m_CurDataCount)
            {
                m_ListGoodsRow[wrapIndex].HideUI();
            }
            else
            {
                m_ListGoodsRow[wrapIndex].ShowUI(m_ListCurGoods[minIndex], wrapIndex, this);
            }
        }

        #endregion

        #region Button CallBack

        void OnCheckAllChange(UICheckBox checkBox)
        {
            // Applies the box state to all goods of this open type, then refreshes the totals and
            // every row's price label.
            ShoppingCartData.Singleton.SetAllGoodsSelected(m_content.OpenType, m_CheckBoxCheckAll.value);
            RefreshCartGoodsPrice();
        }

        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
            // Closing through the button also clears isExitByBuyAll on the shared cart data.
            ShoppingCartData.Singleton.isExitByBuyAll = false;
        }

        private void OnClcikBtnBuyAll(GameObject go)
        {
            // Checks run in order: nothing selected, then mixed sexes for the buyer, then gem
            // shortfall, and each failure stops the purchase.
            if (!ShoppingCartData.Singleton.WhetherHaveOneGoodsSelected(m_content.OpenType))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mall_Buy_NotSelectedGoods"));
                return;
            }

            if (ShoppingCartData.Singleton.WhetherHaveDifferentSex(m_content.OpenType, m_content.BuyerSex))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mall_HasDifferentSex"));
                return;
            }

            //点卷不足额外消耗宝石
            uint haveGem = ShoppingCartData.Singleton.GetOriginPriceByType(m_content.OpenType, MallCurrencyType.MallCurrencyType_Gem);
            uint needGem = ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem);
            if (needGem > haveGem)
            {
                string ShowStr = string.Format(Localization.Get("点券不足,是否额外消耗{0}####购买？"), (needGem - haveGem).ToString());
                Messenger<MsgBoxType, string, MallCurrencyType, Callback, Callback>.Broadcast("ShowMsgBoxAndCurrency", MsgBoxType.OKAndCancel, ShowStr, MallCurrencyType.MallCurrencyType_Pt, MallBuyGoodsJudge, null);
                return;
            }

            // Every type except Buy asks for an extra confirmation before purchase.
            if (m_content.OpenType != OpenShoppingCartType.Buy)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("Mall_Buy_ConfirmAllGoods"), MallBuyGoodsJudge, null);
            }
            else
            {
                MallBuyGoodsJudge();
            }
        }

        private void MallBuyGoodsJudge()
        {
            // The three currency checks short-circuit in order gem, gold, pt, and the purchase is
            // sent only when all three pass.
            if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    MallCurrencyType.MallCurrencyType_Gem,
                    ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem),
                    false) == true
                && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    MallCurrencyType.MallCurrencyType_Gold,
                    ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gold),
                    false) == true
                && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    MallCurrencyType.MallCurrencyType_Pt,
                    ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt),
                    false) == true
                )
            {
                CSingleton<ClientMall>.Singleton.MallBuyGoods(m_content.OpenType);
            }
        }

        /// <summary>
        /// Any buy result closes the window and clears this open type's cart data; fromType is not
        /// read.
        /// </summary>
        private void OnMallBuyResCallback(byte fromType)
        {
            Messenger.Broadcast("ShowMsgBuyComplete");
            MsgBoxCallbackByBuyComplete_OK();
        }

        private void MsgBoxCallbackByBuyComplete_OK()
        {
            UIManager.HideUIWnd(UIID);
            // m_content is still set after the window hides, so the clear uses the same open type.
            ShoppingCartData.Singleton.CleanData(m_content.OpenType);
        }


        private void OnClickBtnSend(GameObject go)
        {
            if (!ShoppingCartData.Singleton.WhetherHaveOneGoodsSelected(m_content.OpenType))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mall_Send_NotSelectedGoods"));
                return;
            }

            // Reset before the ref call so the sex comes only from this cart's goods.
            _TempSex = Sex_Type.Both;
            if (ShoppingCartData.Singleton.WhetherHaveDifferentSex(m_content.OpenType, ref _TempSex))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mall_HasDifferentSex"));
                return;
            }

            if (!ShoppingCartData.Singleton.WhetherCanSend(m_content.OpenType))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("购物车内有不可赠送商品，请先删除不可赠送商品后再操作。"));
                return;
            }

            var msg = Config_t_system_config.Singleton.GetConfig(221); //赠送VIP等级限制
            // When the config is missing, the earlier value of m_canSendVIPLevel is kept; it
            // starts at 0.
            if (msg != null)
                uint.TryParse(msg.f_value, out m_canSendVIPLevel);
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel < m_canSendVIPLevel)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("需到达VIP{0}级才可赠送礼物。"), m_canSendVIPLevel));
                return;
            }
            MallSendGoods();
        }

        private void MallSendGoods()
        {
            // Recomputes totals in send mode and refreshes each row label before the price prompt.
            RefreshPrice(true);

            for (int i = 0, imax = m_ListGoodsRow.Count; i < imax; ++i)
            {
                m_ListGoodsRow[i].ShowLabelPrice();
            }

            uint total = ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem);
            // The pt total is integer-divided by 10, so 50 gems and 125 pt show 50 + 12 = 62.
            total += ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt) / 10;
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("Mall_PresentHint"), total),
                delegate
                {
                    // The friend picker opens only on OK and later calls SendGoodsForFriend with
                    // the chosen role.
                    m_SendWnd.Show(_TempSex, this, ui_PreUIID);
                });
        }

        private void MsgBoxCallbackBySendUsePt_OK()
        {
            MallSendGoods();
        }

        public void SendGoodsForFriend(uint roleID)
        {
            // A roleID of 0 means no friend was picked.
            if (roleID == 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mall_Send_SelectedFriend"));
                return;
            }

            if (
                CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    MallCurrencyType.MallCurrencyType_Gem,
                    ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem),
                    false) == true
                && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    MallCurrencyType.MallCurrencyType_Gold,
                    ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gold),
                    false) == true
                && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                    MallCurrencyType.MallCurrencyType_Pt,
                    ShoppingCartData.Singleton.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt),
                    false) == true
                )
            {
                // Sent only after the same three currency checks as buying.
                CSingleton<ClientMall>.Singleton.MallSendGoods(roleID, m_content.OpenType);
            }
        }

        private void OnMallSendResCallback()
        {
            // After OK, the send result closes the window and clears cart data, just as a purchase
            // does.
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Mall_Send_Complete"), MsgBoxCallbackByBuyComplete_OK);
        }
        #endregion

        #region Callback
        public void RefreshCartGoodsPrice()
        {
            RefreshPrice(isSend);

            for (int i = 0, imax = m_ListGoodsRow.Count; i < imax; ++i)
            {
                m_ListGoodsRow[i].ShowLabelPrice();
            }
        }

        /// <summary>
        /// false unchecks the box when it is set. true checks it only when every active row is
        /// checked and at least one row exists; it never unchecks.
        /// </summary>
        public void SetCheckAllBox(bool select)
        {
            if (!select)
            {
                if (m_CheckBoxCheckAll.value)
                {
                    m_CheckBoxCheckAll.Set(false, false);
                }
            }
            else
            {
                bool isAllSelect = true;
                for (int i = 0, imax = m_ListGoodsRow.Count; i < imax; ++i)
                {
                    // Inactive rows, such as cells past the data count, are ignored.
                    if (m_ListGoodsRow[i].cachedGameObject.activeSelf)
                    {
                        if (!m_ListGoodsRow[i].IsCheck)
                        {
                            isAllSelect = false;
                        }
                    }
                }
                if (isAllSelect)
                {
                    if (!m_CheckBoxCheckAll.value)
                    {
                        if (m_ListGoodsRow.Count > 0)
                        {
                            m_CheckBoxCheckAll.Set(true, false);
                        }
                    }
                }
            }
        }

        public void RemoveOneGoodsInCart(ShoppingCart_Goods goods)
        {
            // Removes the goods from the cart data, recomputes totals, then resets the list from
            // the new count without resetting the panel.
            ShoppingCartData.Singleton.RemoveOneGoodsData(m_content.OpenType, goods);
            RefreshPrice(isSend);
            ResetCellPanel(false);
        }
        #endregion

    }
    /// <summary>
    /// One reward cell in the egg welfare tier. Load builds a ClientItemData from the reward entry
    /// and shows its count, maturity days text and icon, and clicking the cell opens the item info
    /// window with that data.
    /// </summary>
    public class UI_Cell_Egg_Reward_Item : MonoBehaviour
    {
        [SerializeField]
        private UILabel lbl_Count;
        [SerializeField]
        private UILabel lbl_Time;
        [SerializeField]
        private UITextureEx m_Icon;
        
        private ClientItemData reward;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickRewardItem;
        }

        void OnClickRewardItem(GameObject go)
        {
            // reward is only set by Load, so this shows the most recent reward loaded into the
            // cell.
            UIManager.ShowUISync(UIFlag.ui_item_info, reward);
        }

        public void Load(RewardItemElem info)
        {
            gameObject.SetActive(true);
            reward = ClientItemData.CreateItem(info.m_nItemID, info.m_nCount, info.m_nMatune);
            lbl_Count.text = string.Format("x{0}", info.m_nCount.ToString());
            lbl_Time.text = CommonFunc.GetMatureDaysStr(info.m_nMatune);
            // The icon name comes from the item config, looked up by the reward's item ID.
            m_Icon.SetMainTexture("ItemIcon/", Config_t_item.Singleton.GetConfig(info.m_nItemID).f_IconName, true, false);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
