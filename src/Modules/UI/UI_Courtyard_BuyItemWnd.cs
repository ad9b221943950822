/*
 * Purchase dialog for courtyard items. It takes a CourtyBuyHelp from the window data and fills in
 * the icon, name, unit price and a tip line, then lets the player pick a quantity and sends a buy
 * request. When enterShop is set, the price comes from the home purchase table, payment is a mall
 * currency, and the request goes through SendGetHomePurchaseShopItem. Otherwise the seed,
 * furniture or fertilizer table gives an item-based price, and a HomeBuyItems message is sent. The
 * confirm click does not close the window; it closes when one of the two response messages hooked
 * in RegisterMessage arrives. Every quantity change passes through the clamped CurNum property and
 * refreshes the input and the total cost together.
 */
using ClientData;
using Common;
using Common.Messenger;
using Modules.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Courtyard_BuyItemWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private UITextureEx m_Tex_BG;
        [SerializeField] private UITextureEx m_TexIcon_BG;
        [SerializeField] private GameObject m_Btn_Close;
        [SerializeField] private GameObject m_Btn_Sure;
        [SerializeField] private GameObject m_Btn_Cancel;
        [SerializeField] private UITexture m_Tex_Icon;
        [SerializeField] private UILabel m_Label_Name;
        [SerializeField] private UIInput m_Input;
        [SerializeField] private GameObject m_Btn_Add;
        [SerializeField] private GameObject m_Btn_Redice;
        [SerializeField] private UISprite m_Icon_Cost;
        [SerializeField] private UILabel m_Label_Cost;
        [SerializeField] private UITexture m_CoinIcon_Item;
        [SerializeField] private GameObject m_Obj_Tip;
        [SerializeField] private UILabel m_Label_Tip;
        [SerializeField] private UILabel m_Label_Time;
        [SerializeField] private UILabel m_LabelShow_Count;

        /// <summary>
        /// Icon asset for the item being bought; it is destroyed and replaced on each ShowInfo and
        /// released in OnHideWnd.
        /// </summary>
        private ImageAssetItem imageAsset;
        /// <summary>
        /// Icon asset for the currency item in the non-shop path, handled the same way as
        /// imageAsset.
        /// </summary>
        private ImageAssetItem coinAsset;

        private uint curNum;

        /// <summary>
        /// Read in OnShowWnd and kept between shows, so a show with null window data reuses the
        /// previous request.
        /// </summary>
        private CourtyBuyHelp curInfo;

        /// <summary>
        /// Only set in the shop path; OnClickSure reads its currencyType only when enterShop is
        /// true.
        /// </summary>
        private CurrencyItem currency;

        /// <summary>
        /// Currency item ID in the non-shop path, checked by CheckItemCurrencyEnough; in the shop
        /// path it holds the table's currency value, but funds are checked through
        /// currency.currencyType instead.
        /// </summary>
        private uint currencyID;

        /// <summary>
        /// Unit price; the total that is shown and checked is always CurNum * price in uint
        /// arithmetic.
        /// </summary>
        private uint price;

        /// <summary>
        /// Quantity clamped to 1..99 on every assignment: setting 150 stores 99 and setting 0
        /// stores 1. OnClickAdd and OnClickSubmit apply their own lower caps before assigning.
        /// </summary>
        private uint CurNum
        {
            get
            {
                return curNum;
            }
            set
            {
                if (value > 99)
                {
                    curNum = 99;
                    return;
                }
                if (value < 1)
                {
                    curNum = 1;
                    return;
                }
                curNum = value;
            }
        }

        /// <summary>
        /// Opens the dialog under ui_courtyard; info travels as the window's ExData and is picked
        /// up in OnShowWnd.
        /// </summary>
        public static void Create(CourtyBuyHelp info)
        {
            UIManager.ShowUISync(UIFlag.ui_courtyard, UIFlag.ui_courtyard_plant_buyseed, UIFlag.none, false, info, UIFlag.none);
        }

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_courtyard_plant_buyseed;
            }
        }

        /// <summary>
        /// Wires the buttons and the input's submit event once, when the window object wakes; the
        /// handlers stay for the life of the object.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Close).onClick = new UIEventListener.VoidDelegate(OnClickReturn);
            UIEventListener.Get(m_Btn_Add).onClick = new UIEventListener.VoidDelegate(OnClickAdd);
            UIEventListener.Get(m_Btn_Redice).onClick = new UIEventListener.VoidDelegate(OnClickRedice);
            UIEventListener.Get(m_Btn_Cancel).onClick = new UIEventListener.VoidDelegate(OnClickCancel);
            UIEventListener.Get(m_Btn_Sure).onClick = new UIEventListener.VoidDelegate(OnClickSure);
            EventDelegate.Add(m_Input.onSubmit, new EventDelegate.Callback(OnClickSubmit));
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null)
            {
                curInfo = (CourtyBuyHelp)wndData.ExData;
            }
            // Without a request nothing is redrawn, and the widgets keep whatever they last
            // showed.
            if (curInfo == null)
            {
                return;
            }
            ShowInfo();
        }

        /// <summary>
        /// Listens for the two purchase responses so the window can close after the server answers;
        /// RemoveMessage unhooks the same pair.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<List<HomeItemInfo>>.AddListener("str_OnBuyItemRes", OnUpdateItem);
            Messenger.AddListener("OnPurchaseShopItemRes", OnPurchaseShopItemRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<List<HomeItemInfo>>.RemoveListener("str_OnBuyItemRes", OnUpdateItem);
            Messenger.RemoveListener("OnPurchaseShopItemRes", OnPurchaseShopItemRes);
        }

        private void ShowInfo()
        {
            // Reset to 1 first so that types which do not set a quantity, such as furniture, start
            // at one; the seed and fertilizer cases may overwrite it.
            this.CurNum = 1;
            this.m_Tex_BG.SetMainTexture("CommonTex", "panel_bg_new", true, false, false);
            this.m_TexIcon_BG.SetMainTexture("CommonTex/", "bg_icon_pink", true, false, false);
            this.m_Obj_Tip.SetActive(false);
            // The input is re-enabled on every show because the furniture case turns it off.
            this.m_Input.GetComponent<BoxCollider>().enabled = true;
            // The sprite cost icon is for mall currencies in the shop path; the texture icon is
            // for currency items otherwise.
            this.m_Icon_Cost.gameObject.SetActive(this.curInfo.enterShop);
            this.m_CoinIcon_Item.gameObject.SetActive(!this.curInfo.enterShop);
            if (!this.curInfo.enterShop)
            {
                switch (this.curInfo.itemType)
                {
                    case EHomeItemType.EHomeItemType_Seed:
                        {
                            if (!this.curInfo.enterShop)
                            {
                                // One-click buy starts with the free field count; a count of 0
                                // still becomes 1 through the CurNum setter.
                                this.CurNum = this.curInfo.isOneClickBuy ? CSingleton<ClientCourtyard>.Singleton.GetFreeField() : 1;
                                // The price field is parsed into a reward element whose count is
                                // the unit price and whose item ID is the currency item.
                                RewardItemElem rewardItemElem = GameHelper.ParseRewardItem(Config_t_home_seed.Singleton.GetConfig(curInfo.itemID).f_Price);
                                price = rewardItemElem.m_nCount;
                                currencyID = rewardItemElem.m_nItemID;
                                m_Obj_Tip.SetActive(true);
                                m_Label_Tip.text = Localization.Get("成熟时间：");
                                uint time = Config_t_home_seed.Singleton.GetConfig(curInfo.itemID).f_MatureTime;
                                // Seconds shown as HH:MM:SS; for example, 3725 gives 3725/3600 =
                                // 1, 125/60 = 2 and 3725%60 = 5, so "01:02:05".
                                this.m_Label_Time.text = string.Format("{0}:{1}:{2}",(time/3600).ToString("D2"),(time%3600/60).ToString("D2"),(time%60).ToString("D2"));
                            }
                            break;
                        }
                    case EHomeItemType.EHomeItemType_Furn:
                        {
                            if (!this.curInfo.enterShop)
                            {
                                RewardItemElem rewardItemElem = GameHelper.ParseRewardItem(Config_t_home_furniture.Singleton.GetFurnitureInfo(curInfo.itemID).f_Price);
                                price = rewardItemElem.m_nCount;
                                currencyID = rewardItemElem.m_nItemID;
                                this.m_Label_Time.color = new Color(1, 0.537f, 0);
                                m_Obj_Tip.SetActive(true);
                                m_Label_Tip.text = Localization.Get("华丽度：");
                                this.m_Label_Time.text = Config_t_home_furniture.Singleton.GetFurnitureInfo(curInfo.itemID).f_Magnificence.ToString();
                                // Furniture quantity cannot be typed here, although the add and
                                // reduce buttons stay wired.
                                this.m_Input.GetComponent<BoxCollider>().enabled = false;
                            }
                            break;
                        }
                    case EHomeItemType.EHomeItemType_Feri:
                        {
                            if (!this.curInfo.enterShop)
                            {
                                // One-click buy starts with GetCanFieldCount, clamped the same way
                                // as the seed case.
                                this.CurNum = curInfo.isOneClickBuy ? CSingleton<ClientCourtyard>.Singleton.GetCanFieldCount() : 1;

                                RewardItemElem rewardItemElem = GameHelper.ParseRewardItem(Config_t_home_fertilizer.Singleton.GetConfig(curInfo.itemID).f_Price);
                                price = rewardItemElem.m_nCount;
                                currencyID = rewardItemElem.m_nItemID;
                                m_Obj_Tip.SetActive(true);
                                m_Label_Tip.text = Localization.Get("减少时间：");
                                uint time = Config_t_home_fertilizer.Singleton.GetConfig(curInfo.itemID).f_AccelerationTime;
                                this.m_Label_Time.text = string.Format("{0}:{1}:{2}", (time / 3600).ToString("D2"), (time % 3600 / 60).ToString("D2"), (time % 60).ToString("D2"));
                            }
                            break;
                        }
                }
                // The previous currency icon asset is released before a new one is loaded, since
                // the window object is reused across shows.
                if (this.coinAsset != null)
                {
                    this.coinAsset.Destroy();
                    this.coinAsset = null;
                }
                // Looks up the icon of the currency item chosen by the switch above.
                var itemConfig = Config_t_item.Singleton.GetConfig(currencyID);
                this.coinAsset = new ImageAssetItem("ItemIcon/", itemConfig.f_IconName, true, false);
                // The texture is assigned in the load callback, after the asset finishes loading.
                this.coinAsset.Load(delegate
                {
                    m_CoinIcon_Item.mainTexture = coinAsset.TexObject;
                });
            }
            else
            {
                var config = Config_t_home_purchase.Singleton.GetConfig(curInfo.itemID);

                this.currency = new CurrencyItem();
                this.currency.currencyType = (MallCurrencyType)config.f_Currency;
                // Discounted price, truncated by the uint cast: f_Price3 200 with f_Discount 80
                // gives 200 * 80 / 100 = 160.
                this.currency.count = (uint)(config.f_Price3 * config.f_Discount / 100f);
                this.currencyID = config.f_Currency;
                this.price = currency.count;
                this.m_Icon_Cost.spriteName = CommonFunc.GetCurrencySpriteName((byte)this.currency.currencyType);
            }
            // The xN label shows the bundle size only in the shop path.
            this.m_LabelShow_Count.text = this.curInfo.enterShop ? string.Format("x{0}", this.curInfo.showCount) : "";

            this.m_Input.value = this.CurNum.ToString();
            this.m_Label_Cost.text = (CurNum * price).ToString();

            // Name and icon come from the general item table in both paths.
            Item_t_item config2 = Config_t_item.Singleton.GetConfig(curInfo.itemID);
            if (this.imageAsset != null)
            {
                this.imageAsset.Destroy();
                this.imageAsset = null;
            }
            this.m_Label_Name.text = config2.f_Name;
            this.imageAsset = new ImageAssetItem("ItemIcon/", config2.f_IconName, true, false);
            this.imageAsset.Load(delegate
            {
                m_Tex_Icon.mainTexture = this.imageAsset.TexObject;
            });
        }

        private void OnClickReturn(GameObject go)
        {
            Close();
        }

        private void OnClickAdd(GameObject go)
        {
            // Stops at the item's maximum stack; the CurNum setter separately caps at 99.
            if (Config_t_item.Singleton.GetConfig(curInfo.itemID).f_MaxStackCount <= CurNum)
            {
                return;
            }

            if (curInfo.enterShop)
            {
                var info = CSingleton<ClientCourtyard>.Singleton.GetPurchaseInfo(curInfo.itemID);
                // In the shop, a limited item cannot pass the remaining buy count; for example,
                // CanBuyCount 3 with CurNum 3 blocks further adds.
                if (info.HasLimit && info.CanBuyCount <= CurNum)
                {
                    return;
                }
            }

            CurNum += 1;

            this.m_Input.value = this.CurNum.ToString();
            this.m_Label_Cost.text = (CurNum * price).ToString();
        }

        private void OnClickRedice(GameObject go)
        {
            // Already at the minimum of 1, so nothing changes and the labels are not redrawn.
            if (CurNum <= 1)
            {
                return;
            }

            CurNum -= 1;

            this.m_Input.value = this.CurNum.ToString();
            this.m_Label_Cost.text = (CurNum * price).ToString();
        }

        private void OnClickCancel(GameObject go)
        {
            Close();
        }

        private void OnClickSure(GameObject go)
        {
            // Funds are checked against the full total before sending; the result arrives later
            // through the registered messages.
            if (curInfo.enterShop)
            {
                // A gold shortage offers the gold purchase window from the OK callback; other
                // currencies only show a notice.
                if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(currency.currencyType, price * CurNum))
                {
                    switch (currency.currencyType)
                    {
                        case MallCurrencyType.MallCurrencyType_Gold:
                            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("金币不足，是否购买金币"), () =>
                            {
                                UI_BuyGoldWnd.Create(UI_BuyGoldWnd.CurrencyType.Gold);
                            }, null);
                            break;
                        default:
                            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("货币不足"), null, null);
                            break;
                    }
                    return;
                }
                CSingleton<ClientCourtyard>.Singleton.SendGetHomePurchaseShopItem(curInfo.itemID, CurNum);
            }
            else
            {
                // Item-based cost is checked against the currency item ID, and then one
                // HomeItemInfo carrying item, count and type is sent.
                if (!CSingleton<ClientPlayer>.Singleton.CheckItemCurrencyEnough(currencyID, price * CurNum))
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("道具不足"), null, null);
                    return;
                }

                List<HomeItemInfo> list = new List<HomeItemInfo>();
                HomeItemInfo homeItemInfo = new HomeItemInfo();
                homeItemInfo.m_nHomeItem = curInfo.itemID;
                homeItemInfo.m_nItemNumber = CurNum;
                homeItemInfo.m_nHomeItemType = (byte)curInfo.itemType;
                list.Add(homeItemInfo);

                GameMsg_C2S_HomeBuyItems gameMsg_C2S_HomeBuyItems = new GameMsg_C2S_HomeBuyItems();
                gameMsg_C2S_HomeBuyItems.m_listInfo = list;
                CSingleton<ClientCourtyard>.Singleton.SendHomeBuyItems(gameMsg_C2S_HomeBuyItems);
            }
        }

        private void OnClickSubmit()
        {
            // Spaces are removed before parsing, so "1 2" is read as 12.
            string value = this.m_Input.value.Replace(" ", "");
            if (string.IsNullOrEmpty(value))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("请输入正确的数量"));
                return;
            }
            uint num = 0;
            // Text that is not an unsigned number leaves CurNum, the input and the cost label
            // unchanged.
            if (uint.TryParse(value, out num))
            {
                // Assigned through the clamping setter first; the shop limit can then lower it.
                // For example, typing 10 with CanBuyCount 4 gives 4, and CanBuyCount 0 becomes 1
                // through the setter.
                CurNum = num;
                if (curInfo.enterShop)
                {
                    var info = CSingleton<ClientCourtyard>.Singleton.GetPurchaseInfo(curInfo.itemID);
                    if (info.HasLimit && info.CanBuyCount <= num)
                    {
                        CurNum = info.CanBuyCount;
                    }
                }
                // The input is rewritten with the clamped value so it always matches the cost
                // label.
                this.m_Input.value = CurNum.ToString();
                this.m_Label_Cost.text = (CurNum * price).ToString();
            }
        }

        /// <summary>
        /// Handles the non-shop buy response: it reports each pending spend record to analytics and
        /// clears them, broadcasts OnItemUpdate, shows the received items in a reward window and
        /// closes.
        /// </summary>
        private void OnUpdateItem(List<HomeItemInfo> info)
        {
            //FireBaseEvent
            var _list = GameHelper.buyGoodsDataForStats;
            for (int i = 0; i < _list.Count; i++)
            {
                Analysis.AnalysisManager.FireBaseVirtual(Analysis.AnalysisEventType.SPEND_VIRTUAL_SURRENCY, _list[i].costCount, "3", _list[i].buyItemIDs.ToString());
            }
            // Cleared after reporting so the same records are not sent again on the next response.
            GameHelper.buyGoodsDataForStats.Clear();

            Messenger.Broadcast("OnItemUpdate");
            List<RewardItemElem> rewardList = new List<RewardItemElem>();
            for (int i = 0; i < info.Count; i++)
            {
                RewardItemElem rewardItemElem = new RewardItemElem();
                rewardItemElem.m_nItemID = info[i].m_nHomeItem;
                rewardItemElem.m_nCount = info[i].m_nItemNumber;
                rewardItemElem.m_nMatune = -1;

                rewardList.Add(rewardItemElem);
            }
            UI_ItemRewardWnd.Create(rewardList, UIFlag.none);
            Close();
        }

        /// <summary>
        /// The shop buy response only closes the window; no reward window is shown here.
        /// </summary>
        private void OnPurchaseShopItemRes()
        {
            this.Close();
        }

        /// <summary>
        /// Releases both icon assets and clears their textures, so a hidden window does not keep
        /// them.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (this.imageAsset != null)
            {
                this.imageAsset.Destroy();
                this.imageAsset = null;
                m_Tex_Icon.mainTexture = null;
            }
            if (this.coinAsset != null)
            {
                this.coinAsset.Destroy();
                this.coinAsset = null;
                this.m_CoinIcon_Item.mainTexture = null;
            }
        }
    }
}
