using System.Collections.Generic;
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mall and the bag as the player meets them, from the world, against the server
    /// stand-in's goods and the new role's money and items.
    /// </summary>
    public class ItemsJobTests : PlayerTests
    {
        const string Goods = "m_WrapContentHelp/m_WrapContent/{0}/m_ArryGoods";
        const string BagItems = "m_WrapContentHelp/m_WrapContent/{0}/m_ArryItem";

        static RoleInfoData Role
        {
            get { return CSingleton<ClientPlayer>.Singleton.RoleInfo; }
        }

        /// <summary>How many of the item the bag holds (ClientItem is internal to the game).</summary>
        static uint Held(uint item)
        {
            System.Type items = typeof(ClientMall).Assembly.GetType("ClientData.ClientItem");
            object bag = typeof(CSingleton<>).MakeGenericType(items).GetProperty("Singleton").GetValue(null);
            return (uint)items.GetMethod("GetItemAllCount").Invoke(bag, new object[] { item });
        }

        /// <summary>Runs frames, as the player's "frames" line does: the role's model loads.</summary>
        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.Frame(0.05f);
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>The bag's shown cell of the item, lasting or expiring.</summary>
        static UI_Cell_BagItem BagCell(uint item, bool lasting)
        {
            return System.Array.Find(Object.FindObjectsOfType<UI_Cell_BagItem>(), c => c.ItemData != null && c.ItemData.ItemID == item && c.ItemData.IsForever == lasting);
        }

        static void ClickGoods(UIWndBase mall, int row, string button)
        {
            Click(mall, string.Format(Goods, row));
            Assert.True(FramesUntil(() => mall.transform.Find(string.Format(Goods, row) + "/" + button).gameObject.activeInHierarchy));
            Click(mall, string.Format(Goods, row) + "/" + button);
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_shopping_cart)));
        }

        /// <summary>
        /// The mall lists the goods; one is bought alone and two through the cart, and the money
        /// drops by their cost as the bag gets them; the dearest is refused for too little money;
        /// a goods cell clicked is tried on.
        /// </summary>
        [Fact]
        public void TheMallSellsGoodsAloneAndThroughTheCartAndRefusesWhatTheMoneyCannotPay()
        {
            ReachTheWorld("items01");
            Assert.Equal(GameServer.GameServer.StartPt, Role.PtCount);
            Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnShop");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_mall)));
            UI_MallWnd mall = (UI_MallWnd)UIManager.GetUIWnd(UIFlag.ui_mall);
            // The rows come with their prefab's load (a path looked up before would make blank ones).
            Assert.True(FramesUntil(() => Object.FindObjectsOfType<UI_Cell_MallGoods>().Length == 6));
            Frames(30);
            Assert.Equal("外套", mall.transform.Find(string.Format(Goods, 0) + "/m_LabelName").GetComponent<UILabel>().text);

            UI_CommonCurrency bar = mall.transform.Find("UI_CommonCurrency").GetComponent<UI_CommonCurrency>();
            Assert.Equal(GameServer.GameServer.StartPt.ToString(), bar.LabelPt.text);

            // The fish food (10 gold), alone.
            uint food = Held(94), gold = Role.GoldCount;
            ClickGoods(mall, 3, "m_BtnBuyGoods");
            Click(UIManager.GetUIWnd(UIFlag.ui_shopping_cart), "m_BtnBuy");
            Assert.True(FramesUntil(() => Held(94) == food + 1));
            Assert.True(FramesUntil(() => Role.GoldCount == gold - 10));

            // The coat, tried on as its cell is chosen, for 7 days (100 points) and the trousers
            // (200 points), through the cart.
            Click(mall, string.Format(Goods, 0));
            Assert.True(mall.transform.Find(string.Format(Goods, 0) + "/m_IsEquipped").gameObject.activeSelf);
            Click(mall, string.Format(Goods, 0) + "/m_BtnAddShoppingCar");
            Click(mall, string.Format(Goods, 1));
            Click(mall, string.Format(Goods, 1) + "/m_BtnAddShoppingCar");
            Click(mall, "m_BtnOpenCar");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_shopping_cart)));
            UIWndBase cart = UIManager.GetUIWnd(UIFlag.ui_shopping_cart);
            Assert.Equal("300", cart.transform.Find("m_LabelTotalPt").GetComponent<UILabel>().text);
            Click(cart, "m_BtnBuy");
            Assert.True(UICamera.Click(GameObject.Find("BtnOK")));
            Assert.True(FramesUntil(() => Held(101) == 1 && Held(102) == 1));
            Assert.True(FramesUntil(() => Role.PtCount == GameServer.GameServer.StartPt - 300));
            Assert.Equal((GameServer.GameServer.StartPt - 300).ToString(), bar.LabelPt.text);
            Assert.Equal((gold - 10).ToString(), bar.LabelGold.text);

            // The dress (2000 points) is more than the points and the gems together.
            ClickGoods(mall, 2, "m_BtnBuyGoods");
            Click(UIManager.GetUIWnd(UIFlag.ui_shopping_cart), "m_BtnBuy");
            Assert.True(UICamera.Click(GameObject.Find("BtnOK")));
            Assert.Contains("Log [Tips] " + Localization.Get("MallReturn_5"), m_Log);
            Assert.Equal(0u, Held(103));
            Assert.Equal(GameServer.GameServer.StartPt - 300, Role.PtCount);
        }

        /// <summary>
        /// In the cart, a count of 0 typed for the goods becomes 1, and the minus button stops
        /// there: the cart still costs the one piece.
        /// </summary>
        [Fact]
        public void TheCartKeepsItsCountAtOneWhenZeroIsTypedAndMinusPressed()
        {
            ReachTheWorld("items03");
            Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnShop");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_mall)));
            UIWndBase mall = UIManager.GetUIWnd(UIFlag.ui_mall);
            Assert.True(FramesUntil(() => Object.FindObjectsOfType<UI_Cell_MallGoods>().Length == 6));
            Frames(30);
            Click(mall, string.Format(Goods, 1));
            Click(mall, string.Format(Goods, 1) + "/m_BtnAddShoppingCar");
            Click(mall, "m_BtnOpenCar");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_shopping_cart)));
            UIWndBase cart = UIManager.GetUIWnd(UIFlag.ui_shopping_cart);
            Frames(10);
            UI_Cell_ShoppingCartGoods cell = System.Array.Find(Object.FindObjectsOfType<UI_Cell_ShoppingCartGoods>(), c => c.gameObject.activeInHierarchy);
            UIInput count = cell.transform.Find("m_InputBuyCount").GetComponent<UIInput>();
            Assert.True(UICamera.Click(count.gameObject));
            UICamera.Key(KeyCode.Backspace);
            Assert.True(UICamera.Type("0"));
            UICamera.Key(KeyCode.Return);
            Assert.True(UICamera.Click(cell.transform.Find("m_BtnSub").gameObject));
            Assert.Equal("1", count.value);
            Assert.Equal("200", cart.transform.Find("m_LabelTotalPt").GetComponent<UILabel>().text);
        }

        /// <summary>
        /// The mall closed and opened again fills its goods again, and a goods cell clicked is
        /// tried on the model loaded for the new visit.
        /// </summary>
        [Fact]
        public void TheMallOpenedAgainFillsItsGoodsAndTriesThemOn()
        {
            ReachTheWorld("items07");
            UIWndBase world = UIManager.GetUIWnd(UIFlag.ui_world);
            Click(world, "m_BtnShop");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_mall)));
            UI_MallWnd mall = (UI_MallWnd)UIManager.GetUIWnd(UIFlag.ui_mall);
            Assert.True(FramesUntil(() => Object.FindObjectsOfType<UI_Cell_MallGoods>().Length == 6));
            Frames(30);
            Click(mall, "m_BtnGoBack");
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_mall));

            Click(world, "m_BtnShop");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_mall)));
            Frames(30);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            Assert.Equal("外套", mall.transform.Find(string.Format(Goods, 0) + "/m_LabelName").GetComponent<UILabel>().text);
            Click(mall, string.Format(Goods, 0));
            Assert.True(mall.transform.Find(string.Format(Goods, 0) + "/m_IsEquipped").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// In the bag: the hairstyle that expires is resolved, an outfit is worn and saved, the
        /// starting gift pack is used and its contents shown, and a recipe synthesised.
        /// </summary>
        [Fact]
        public void TheBagResolvesSavesAnOutfitUsesAGiftAndSynthesises()
        {
            ReachTheWorld("items02");
            Assert.True(UICamera.Click(GameObject.Find("m_BtnSwitch")));
            Assert.True(UICamera.Click(GameObject.Find("m_BtnBag")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_bag)));
            UIWndBase bag = UIManager.GetUIWnd(UIFlag.ui_bag);
            Assert.True(FramesUntil(() => BagCell(104, true) != null && BagCell(104, false) != null));
            Frames(30);

            // The hairstyle that expires resolves into a gold coin (the resolve window's OK).
            uint gold = Role.GoldCount;
            Assert.True(UICamera.Click(BagCell(104, false).gameObject));
            Assert.True(UICamera.Click(BagCell(104, false).transform.Find("m_BtnResolve").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_item_resolve)));
            Click(UIManager.GetUIWnd(UIFlag.ui_item_resolve), "m_BtnOk");
            Assert.True(FramesUntil(() => Held(104) == 1 && Role.GoldCount == gold + 1));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_item_reward) && BagCell(104, true) != null));

            // The lasting one, worn and saved.
            Assert.True(UICamera.Click(BagCell(104, true).gameObject));
            Click(bag, "m_BtnSaveImage");
            Assert.True(FramesUntil(() => m_Log.Contains("Log [Tips] " + Localization.Get("形象保存成功！"))));

            // The gift pack, under the bag's props tab (the fourth).
            uint food = Held(94), material = Held(201);
            Assert.True(UICamera.Click(UICamera.Find("m_Tag#4")));
            Assert.True(FramesUntil(() => BagCell(2, true) != null));
            Assert.True(UICamera.Click(BagCell(2, true).gameObject));
            Assert.True(UICamera.Click(BagCell(2, true).transform.Find("m_BtnUse").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_use_common_gift)));
            Click(UIManager.GetUIWnd(UIFlag.ui_use_common_gift), "m_BtnOk");
            Assert.True(FramesUntil(() => Held(2) == 0));
            Assert.True(FramesUntil(() => System.Array.Exists(UIManager.GetUIWnd(UIFlag.ui_item_reward).GetComponentsInChildren<UILabel>(), l => l.text == "x5")));
            Assert.Equal(food + 5, Held(94));
            Assert.Equal(material + 2, Held(201));

            // The workshop's recipe makes shoes of two materials.
            Click(bag, "m_BtnSynthetise");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_magic_shop)));
            UIWndBase workshop = UIManager.GetUIWnd(UIFlag.ui_magic_shop);
            Click(workshop, "BtnSynthesisGo");
            Frames(5);
            Click(workshop, "m_BtnSynthesis");
            Assert.True(FramesUntil(() => Held(202) == 1));
            Assert.Equal(material, Held(201));

            // Shown again, the bag's outfit list has one cell for the one outfit.
            UIManager.HideUIWnd(UIFlag.ui_magic_shop);
            UIManager.HideUIWnd(UIFlag.ui_bag);
            Assert.True(UICamera.Click(GameObject.Find("m_BtnSwitch")));
            Assert.True(UICamera.Click(GameObject.Find("m_BtnBag")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_bag)));
            Frames(2);
            // The cell it copies, and one cell.
            Assert.Equal(2, bag.GetComponentsInChildren<UI_MagicTransformationThemeCell>().Length);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The bag's preview, closed and opened again, shows the role's model as at first: it keeps
        /// the backgrounds that it listed as it woke.
        /// </summary>
        [Fact]
        public void TheBagsPreviewOpensAgainAfterItsClose()
        {
            ReachTheWorld("items08");
            for (int i = 0; i < 2; i++)
            {
                Assert.True(UICamera.Click(GameObject.Find("m_BtnSwitch")));
                Assert.True(UICamera.Click(GameObject.Find("m_BtnBag")));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_bag)));
                Click(UIManager.GetUIWnd(UIFlag.ui_bag), "m_BtnPreview");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_bag_preview)));
                UIWndBase preview = UIManager.GetUIWnd(UIFlag.ui_bag_preview);
                Assert.True(FramesUntil(() => preview.GetComponentInChildren<UICharacterTextureCtrl>().TargetPlayer != null));
                UIManager.HideUIWnd(UIFlag.ui_bag_preview);
                UIManager.HideUIWnd(UIFlag.ui_bag);
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// A gift the player does not hold, chosen in the gift picker for another player, is bought
        /// in the mall for that player (Mall_Send): it reaches the other's bag, the sender pays,
        /// and the picker shows again.
        /// </summary>
        [Fact]
        public void AGiftNotHeldIsBoughtInTheMallForTheOtherPlayer()
        {
            ReachTheWorld("items06");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "items07", "Lily"))
            {
                // The other player's info page's present button opens the picker.
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_present_gift, UIFlag.ui_society, false, new UI_PresentGiftWnd.Content(other.Role.m_nRoleID, "Lily"));
                Assert.True(FramesUntil(() => Object.FindObjectsOfType<UI_GiftWidget>().Length == 1));
                Frames(2);
                UI_GiftWidget coat = Object.FindObjectsOfType<UI_GiftWidget>()[0];
                Assert.True(UICamera.Click(coat.transform.Find("m_btnBuy").gameObject));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_to_no_item)));
                Click(UIManager.GetUIWnd(UIFlag.ui_personal_info_to_no_item), "m_BtnOk");
                Assert.NotNull(other.Expect<UnityGMClient.GameMsg_S2C_Item_Update>(u => u.m_setUpdate.Exists(i => i.m_nType == 101)));
                // The picker, off the screen under the confirmation, comes back as it closes.
                Assert.True(FramesUntil(() => UIManager.GetUIWnd(UIFlag.ui_present_gift).gameObject.activeSelf));
                Assert.Equal(GameServer.GameServer.StartPt - 300, Role.PtCount);
                Assert.Equal(0u, Held(101));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The wishing well's free wish gives its gift, which the star shop exchanges for an item,
        /// once; the exchange that asks for more gifts is refused.
        /// </summary>
        [Fact]
        public void TheStarShopExchangesTheWishingWellsGiftForAnItem()
        {
            ReachTheWorld("items08");
            Assert.True(UICamera.Click(GameObject.Find("m_BtnWishingWell")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_wishingwell) && ClientWishingWell.Singleton.IsGetInfo));
            UIWndBase well = UIManager.GetUIWnd(UIFlag.ui_wishingwell);
            Click(well, "m_TpAngel");
            Click(well, "m_BtnOne");
            Assert.True(FramesUntil(() => Held(601) == 1));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);
            Click(well, "m_TpExchange");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_star_exchange)));
            UIWndBase shop = UIManager.GetUIWnd(UIFlag.ui_star_exchange);
            Frames(2);
            UI_Cell_WishExchangeItem[] cells = shop.GetComponentsInChildren<UI_Cell_WishExchangeItem>();
            // A cell chosen shows its exchange button.
            Assert.True(UICamera.Click(cells[1].gameObject));
            Assert.True(UICamera.Click(cells[1].transform.Find("m_BtnExchange").gameObject));
            Assert.Contains("Log [Tips] " + Localization.Get("Wishing_StarStoneNotEnouh"), m_Log);
            Assert.True(UICamera.Click(cells[0].gameObject));
            Assert.True(UICamera.Click(cells[0].transform.Find("m_BtnExchange").gameObject));
            Assert.True(FramesUntil(() => Held(602) == 1));
            Assert.Equal(0u, Held(601));
            Assert.True(FramesUntil(() => cells[0].transform.Find("m_ExchangedObj").gameObject.activeSelf));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// A goods' prices: only the time limits it has a price for, each at its discount, and the
        /// time limit button cycles through them.
        /// </summary>
        [Fact]
        public void GoodsArePricedForTheirTimeLimitsAtTheirDiscount()
        {
            ReachTheWorld("items03");
            ClientGoodsData coat = ClientGoodsData.Create(new UnityGMClient.MallData { m_nItemType = 101, m_nPrice2 = 300, m_nPrice3 = 1000, m_nDiscount = 80, m_nCarnivalDiscount = 50, m_bShow = true });
            Assert.Null(coat.GetGoodsPrices(ePriceType.ePriceType_SevenDay));
            Assert.Equal(ePriceType.ePriceType_ThirtyDay, coat.FirstPrice.PriceType);
            Assert.Equal(300u, coat.FirstPrice.OriginalPrice);
            Assert.Equal(240u, coat.FirstPrice.CurrentPrice);
            Assert.Equal(800u, coat.HighestPrices.CurrentPrice);
            Assert.True(coat.IsDiscount);
            Assert.Equal("8", coat.StrDiscount);
            Assert.Equal(ePriceType.ePriceType_Permanent, coat.GetNextPriceType(ePriceType.ePriceType_ThirtyDay));
            Assert.Equal(ePriceType.ePriceType_ThirtyDay, coat.GetNextPriceType(ePriceType.ePriceType_Permanent));
        }

        /// <summary>
        /// The cart holds a goods once for each time limit it is sold for; it totals the ticked lines
        /// by currency, points beyond the role's made up in gems unless it is a gift; goods that
        /// can't be given stay out of the gift cart.
        /// </summary>
        [Fact]
        public void TheCartTotalsItsTickedLinesAndMakesUpMissingPointsInGems()
        {
            ReachTheWorld("items04");
            ClientMall mall = ClientMall.Singleton;
            ShoppingCartData cart = ShoppingCartData.Singleton;
            cart.CleanData(OpenShoppingCartType.OpenShoppingCart);
            Assert.True(cart.AddInShoppingCart(mall.GetGoodsByID(101), ePriceType.ePriceType_SevenDay));
            Assert.False(cart.AddInShoppingCart(mall.GetGoodsByID(101), ePriceType.ePriceType_SevenDay));
            Assert.False(cart.AddInShoppingCart(mall.GetGoodsByID(101), ePriceType.ePriceType_ThirtyDay));
            Assert.True(cart.AddInShoppingCart(mall.GetGoodsByID(101), ePriceType.ePriceType_Permanent));
            Assert.True(cart.AddInShoppingCart(mall.GetGoodsByID(103), ePriceType.ePriceType_Permanent));
            Assert.True(cart.AddInShoppingCart(mall.GetGoodsByID(94), ePriceType.ePriceType_Permanent));
            cart.GetGoodsByType(OpenShoppingCartType.OpenShoppingCart)[1].m_IsSelected = false;

            // 100 + 2000 points for a role with 1000: 1100 in gems.
            cart.CalculateAllPrice(OpenShoppingCartType.OpenShoppingCart, false);
            Assert.Equal(GameServer.GameServer.StartPt, cart.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt));
            Assert.Equal(2100 - GameServer.GameServer.StartPt, cart.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem));
            Assert.Equal(10u, cart.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gold));
            Assert.Equal(2100u, cart.GetOriginPriceByType(OpenShoppingCartType.OpenShoppingCart, MallCurrencyType.MallCurrencyType_Pt));
            cart.CalculateAllPrice(OpenShoppingCartType.OpenShoppingCart, true);
            Assert.Equal(2100u, cart.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Pt));
            Assert.Equal(0u, cart.GetTotalPriceByType(MallCurrencyType.MallCurrencyType_Gem));

            Assert.False(cart.AddInSendShoppingCart(mall.GetGoodsByID(103), ePriceType.ePriceType_Permanent));
            Assert.True(cart.AddInSendShoppingCart(mall.GetGoodsByID(101), ePriceType.ePriceType_Permanent));
            cart.CleanData(OpenShoppingCartType.OpenShoppingCart);
            cart.CleanData(OpenShoppingCartType.SendShoppingCart);
        }

        /// <summary>
        /// The mall's tabs: hot goods first; a gift pack shown as a gift only under gifts; clothes
        /// by their place; goods hidden or not yet on sale nowhere; sorted by price either way.
        /// </summary>
        [Fact]
        public void TheMallFiltersItsGoodsByTabAndSortsThemByPrice()
        {
            ReachTheWorld("items05");
            ClientMall mall = ClientMall.Singleton;
            Sex_Type sex = Role.RoleSex;
            Assert.Equal(6, mall.GetRecommendGoods(MallFilter_Recommend.Hot, sex).Count);
            Assert.Equal(new uint[] { 2 }, mall.GetRecommendGoods(MallFilter_Recommend.Gift, sex).ConvertAll(g => g.ItemID));
            Assert.Equal(new uint[] { 94, 201 }, mall.GetPropsGoodsByType(MallFilter_Props.All, sex).ConvertAll(g => g.ItemID));
            Assert.Equal(new uint[] { 101 }, mall.GetClothingGoodsByType(MallFilter_Clothing.Coat, sex).ConvertAll(g => g.ItemID));
            Assert.Equal(new uint[] { 103 }, mall.GetClothingGoodsByType(MallFilter_Clothing.Set, sex).ConvertAll(g => g.ItemID));

            // A hairstyle not shown and shoes not on sale till tomorrow.
            CGameClientEnqueue(new UnityGMClient.GameMsg_S2C_Mall_Sync { m_listData = {
                new UnityGMClient.MallData { m_nItemType = 104, m_nPrice3 = 10, m_nDiscount = 100, m_bHot = true },
                new UnityGMClient.MallData { m_nItemType = 202, m_nPrice3 = 10, m_nDiscount = 100, m_bHot = true, m_bShow = true, m_nSellTime0 = (uint)CSingleton<ClientPlayer>.Singleton.SavedServerTime + 86400 } } });
            Assert.NotNull(mall.GetGoodsByID(202));
            Assert.Empty(mall.GetClothingGoodsByType(MallFilter_Clothing.Hair, sex));
            Assert.Equal(6, mall.GetRecommendGoods(MallFilter_Recommend.Hot, sex).Count);

            List<ClientGoodsData> clothes = mall.GetClothingGoodsByType(MallFilter_Clothing.All, sex);
            mall.SortGoodsByType(ref clothes, eMallGoodsSortType.PriceHighToLow);
            Assert.Equal(new uint[] { 103, 102, 101 }, clothes.ConvertAll(g => g.ItemID));
            mall.SortGoodsByType(ref clothes, eMallGoodsSortType.PriceLowToHigh);
            Assert.Equal(new uint[] { 101, 102, 103 }, clothes.ConvertAll(g => g.ItemID));
        }

        /// <summary>A server's push, handled as the client core handles one that comes in.</summary>
        static void CGameClientEnqueue(UnityGMClient.Network.GameMsgBase msg)
        {
            CSingleton<UnityGMClient.Network.CGameClient>.Singleton.msgQueue.Enqueue(msg);
            Common.AppInterface.ClientHandle.Update();
        }
    }
}
