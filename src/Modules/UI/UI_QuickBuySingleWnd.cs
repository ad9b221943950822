/*
 * One-item quick purchase from the mall. CreateWnd wraps an item id with a count of 1. On show,
 * the window looks up the goods entry and fills the name, description, currency icon, first price
 * and icons. Confirm buys one unit at the permanent price type through GameHelper.QuickBuyItem.
 * Its callback adds the item to the returned reward list, shows the rewards, broadcasts
 * "ShowMsgBuyComplete", calls onBuyFinished and closes.
 */
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;
using static Modules.UI.UI_QuickBuyWnd;

namespace Modules.UI
{
    /// <summary>
    /// 快捷购买，单件物品
    /// </summary>
    public class UI_QuickBuySingleWnd : UI_AutoSortDepthExBase
    {
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblDes;
        [SerializeField]
        UISprite sprCurrency;
        [SerializeField]
        UILabel lblPrice;
        [SerializeField]
        UITextureEx texIconBg;
        [SerializeField]
        UITextureEx texIcon;

        ClientGoodsData goodsData;
        System.Action onBuyFinished;

        public static void CreateWnd(uint itemID, System.Action onBuyFinished = null)
        {
            QuickBuyExData exdata = new QuickBuyExData();
            exdata.buyID = itemID;
            exdata.buyCount = 1;
            exdata.fromType = QuickBuyExData.eFromType.None;
            exdata.OnBuyFinished = onBuyFinished;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, UIFlag.ui_quick_buy_single, UIFlag.none, false, exdata);
        }

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_quick_buy_single; }
        }

        protected override void OnShowWndEx(UIWndData wndData)
        {
            // ExData is read with as, so it must be a QuickBuyExData for the lookups below to
            // work.
            QuickBuyExData exdata = wndData.ExData as QuickBuyExData;
            goodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(exdata.buyID);
            onBuyFinished = exdata.OnBuyFinished;
            lblName.text = goodsData.ItemData.ConfigData.f_Name;
            lblDes.text = goodsData.ItemData.ConfigData.f_Description;

            sprCurrency.spriteName = CommonClass.GetCurrencySpriteName(goodsData.CurrencyType);

            // Only the first price entry is shown.
            lblPrice.text = goodsData.FirstPrice.CurrentPrice.ToString();
            // icon
            texIcon.SetIconTexture(exdata.buyID);
            texIconBg.SetMainTexture("CommonTex/", "bg_icon_pink", true);
        }

        protected override void OnClickConfirm(GameObject go)
        {
            GameHelper.QuickBuyItem(goodsData.ItemID, 1, ePriceType.ePriceType_Permanent, false, (r, list) =>
            {
                RewardItemElem ele = new RewardItemElem()
                {
                    m_nItemID = goodsData.ItemID,
                    m_nCount = 1
                };
                // The purchased item is placed at the head of the returned list, before whatever
                // else the purchase granted.
                list.Insert(0, ele);

                UI_ItemRewardWnd.Create(list);
                Messenger.Broadcast("ShowMsgBuyComplete");
                if (onBuyFinished != null)
                    onBuyFinished();

                base.OnClickClose(null);
            });
        }
    }
}
