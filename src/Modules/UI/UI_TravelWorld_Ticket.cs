/*
 * Ticket card for a scene. Reset shows the item's name and icon, then takes one of two modes. When
 * the player holds at least one of the item, the button activates the scene after a confirmation
 * by sending UseTicket. Otherwise the button opens a quick buy for one item at the mall price.
 * Both the use reply and the purchase callback call Reset again, so the card switches mode
 * according to the new item count.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_TravelWorld_Ticket : UI_BaseWidget
    {
        [SerializeField]
        UILabel Title;
        [SerializeField]
        UILabel Price;
        [SerializeField]
        UISprite Gem;
        [SerializeField]
        GameObject BtnBuyOrActive;
        [SerializeField]
        UISprite BtnSprite;
        [SerializeField]
        UILabel BtnText;
        [SerializeField]
        UITexture Icon;

        private ImageAssetItem m_imageAsset = null;

        public void Reset(GameHelper.RewardItem ticket, int index, uint sceneID)
        {
            var tbl = Config_t_item.Singleton.configDic[ticket.ItemID];
            Title.text = tbl.f_Name;

            ClientGoodsData goods = CSingleton<ClientMall>.Singleton.GetGoodsByID(ticket.ItemID);

            m_imageAsset = new ImageAssetItem("ItemIcon/", tbl.f_IconName);
            m_imageAsset.Load(() =>
            {
                Icon.mainTexture = m_imageAsset.TexObject;
            });

            // Any nonzero count selects activate mode. The price label then shows ticket.ItemCount
            // instead of a price.
            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(ticket.ItemID) != 0)
            {
                BtnText.text = Localization.Get("激活");
                BtnSprite.spriteName = "new/bg_btn_1";
                Gem.spriteName = "ticket_" + index;
                Price.text = "x" + ticket.ItemCount;
                UIEventListener.Get(BtnBuyOrActive).onClick = go =>
                {
                    UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("你确定要使用一张{0}进行激活吗？"), tbl.f_Name), () =>
                    {
                        CSingleton<ClientWorld>.Singleton.SendMsg_UseTicket(sceneID, ticket.ItemID, delegate
                        {
                            Reset(ticket, index, sceneID);
                        });
                    });
                };
            }
            else
            {
                // Without mall data the method returns after the title and icon are set. The
                // button text, price and click handler from any earlier Reset stay as they were.
                if (goods == null)
                {
                    Debug.LogError("Good data is NULL,Please Check: " + ticket.ItemID);
                    return;
                }
                BtnText.text = Localization.Get("购买");
                BtnSprite.spriteName = "new/bg_btn_2";
                uint currentPrice = goods.FirstPrice.CurrentPrice;
                Price.text = currentPrice.ToString();
                Gem.spriteName = BagWndData_Def.GetUICurrencySpriteName(goods.CurrencyType);
                UIEventListener.Get(BtnBuyOrActive).onClick = go =>
                {
                    BuyGoods(ticket, index, sceneID);
                };
            }
            // Resizes the gem sprite to the native size of whichever sprite was chosen above.
            Gem.MakePixelPerfect();
        }

        private void BuyGoods(GameHelper.RewardItem ticket, int index, uint sceneID)
        {
            UI_QuickBuyWnd.CreateWnd(ticket.ItemID, 1, delegate
            {
                Reset(ticket, index, sceneID);
            }, true);
        }

        public void HideUI()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
            Icon = null;
        }
    }
}
