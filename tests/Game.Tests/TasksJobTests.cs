using ClientData;
using Common;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs of tasks, check-in, activities, VIP and recharge and parties, each from the world
    /// through the player's clicks, against the server stand-in.
    /// </summary>
    public class TasksJobTests : PlayerTests
    {
        public TasksJobTests()
        {
            // The data singletons still hold an earlier test's role (the wells' free wishes, the
            // week's sign-ins), as on going back to the login.
            Main.ClearData();
            // The room and dance modules still hold an earlier test's room or dance, which the
            // world tour's entry refuses to leave.
            if (AppInterface.RoomModule != null)
                AppInterface.RoomModule.QuitRoom();
            if (AppInterface.DanceModule != null)
                AppInterface.DanceModule.FinishDance();
        }

        /// <summary>To the world, past the first entry's check-in and its reward.</summary>
        void ReachTheWorld()
        {
            ReachTheWorld("player01");
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);
            UIManager.HideUIWnd(UIFlag.ui_checkin);
        }

        static bool Showing(UIFlag flag)
        {
            return UIManager.IsUIShowing(flag);
        }

        /// <summary>
        /// The mission button opens the task window, with the monthly tab once its reply comes; on
        /// the active tab the login quest, done, is submitted and its reward shown, and its
        /// activeness lights the first box, which is taken.
        /// </summary>
        [Fact]
        public void AQuestIsSubmittedAndAnActiveBoxTaken()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_BtnMission")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_task)));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_task);
            // The random quest held is not done, so the window opens on its tab (the third).
            UI_TagManager tags = wnd.GetComponentInChildren<UI_TagManager>();
            Assert.Equal((int)eTaskTagCostum.Gain - 1, tags.SelectedIndex);
            // The monthly activity's reply, asked as the window wakes, shows its tab.
            Assert.True(FramesUntil(() => tags.TagArray[(int)eTaskTagCostum.Monthly - 1].m_Cell.gameObject.activeSelf));
            Assert.True(UICamera.Click(tags.TagArray[(int)eTaskTagCostum.Active - 1].m_Cell.gameObject));
            Assert.Equal(eTaskTagCostum.Active, (eTaskTagCostum)ClientTask.CurrSelectQuestIndex);

            // The first cell is the login quest's.
            ActiveTaskCtrl active = wnd.GetComponentInChildren<ActiveTaskCtrl>();
            Assert.True(UICamera.Click(active.transform.Find("grid/cellPrefab/btnOver").gameObject));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.Equal(eQuestState.eQuestState_HasReward, ClientTask.Singleton.GetQuestInfoById(101).EState);
            Assert.True(FramesUntil(() => active.transform.Find("lblActiveness").GetComponent<UILabel>().text == "20"));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);

            GameObject box = active.transform.Find("boxes").gameObject;
            Assert.True(active.transform.Find("boxLights").gameObject.activeSelf);
            Assert.True(UICamera.Click(box));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.True(active.transform.Find("boxOpened").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The seven days' button opens its window, whose first day (done at login) is claimed.
        /// </summary>
        [Fact]
        public void TheSevenDaysWindowOpensFromItsButtonAndADayIsClaimed()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_BtnSevenDaysBattle")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_seven_days_of_battle)));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_seven_days_of_battle);
            Assert.True(ClientSevenDays.Singleton.isNeedShowRedPoint());
            Click(wnd, "cell_TaskList/bg");
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.False(ClientSevenDays.Singleton.isNeedShowRedPoint());
            Assert.True(wnd.transform.Find("cell_TaskList/task_RewardReceived").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The wishing well's button opens it; in the angels' well the day's free wish is made and
        /// its gift shown; the next takes the coin that the check-in gave, and one more, with no
        /// coins left, asks to buy some.
        /// </summary>
        [Fact]
        public void AWishIsMadeAtTheWishingWell()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_BtnWishingWell")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_wishingwell) && ClientWishingWell.Singleton.IsGetInfo));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_wishingwell);
            Click(wnd, "m_TpAngel");
            Assert.Equal(Localization.Get("CoinFree"), wnd.transform.Find("m_LabelOne").GetComponent<UILabel>().text);
            Click(wnd, "m_BtnOne");
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.Equal(1u, ClientWishingWell.Singleton.GetOpenPoolNumDic[1]);
            Assert.False(ClientWishingWell.IsAngelFree());
            UIManager.HideUIWnd(UIFlag.ui_item_reward);
            Assert.Equal(1u, ClientWishingWell.Singleton.myAngelCoinCount);
            Click(wnd, "m_BtnOne");
            Assert.True(FramesUntil(() => ClientWishingWell.Singleton.GetOpenPoolNumDic[1] == 2));
            Assert.Equal(0u, ClientWishingWell.Singleton.myAngelCoinCount);
            Click(wnd, "m_BtnOne");
            Assert.Contains("Log [MessageBox] " + Localization.Get("CoinDontEnough"), m_Log);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The check-in opens on the first entry and takes the day's sign-in, once: shown again
        /// from its button, it asks no more; closed, it does not open by itself again for this
        /// role today.
        /// </summary>
        [Fact]
        public void TheCheckInIsTakenOnce()
        {
            ReachTheWorld("player01");
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.True(ClientCheckIn.Singleton.IsCheckIn);
            Assert.Equal(1u, ClientCheckIn.Singleton.TotalCheckInCount);
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_checkin);
            Click(wnd, "m_BtnClose");
            Assert.False(ClientSetting.Singleton.IsOpenCheckIn());
            UIManager.HideUIWnd(UIFlag.ui_item_reward);

            m_Log.Clear();
            Assert.True(UICamera.Click(GameObject.Find("m_BtnCheckIn")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_checkin)));
            for (int i = 0; i < 10; i++)
                EngineLoop.Frame(0.05f);
            Assert.False(Showing(UIFlag.ui_item_reward));
            Assert.Equal(1u, ClientCheckIn.Singleton.TotalCheckInCount);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The recharge button opens the VIP window; its month card tab shows the card alone, and
        /// the card's purchase, let through by the server, reaches the store's payment, which
        /// leaves it unpaid: nothing is granted.
        /// </summary>
        [Fact]
        public void TheMonthCardsPurchaseReachesBillingAndIsLeftUnpaid()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_btnRecharge")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_vip)));
            UI_VIPWnd wnd = (UI_VIPWnd)UIManager.GetUIWnd(UIFlag.ui_vip);
            Assert.True(UICamera.Click("UI Root/Camera/ui_vip/m_tagManager/m_Cell#3"));
            Assert.True(wnd.MonthCardWnd.Show);
            Assert.False(wnd.GetComponentInChildren<UI_RechargeWidget>(true).Show);
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(GameObject.Find("m_btnShijinBuy")));
            Assert.True(FramesUntil(() => m_Log.Exists(l => l.StartsWith("Log Drarito SDK: no store, order") && l.EndsWith("is not paid"))));
            for (int i = 0; i < 10; i++)
                EngineLoop.Frame(0.05f);
            float left;
            Assert.False(ClientVIP.Singleton.GetMonthCardInfo(1, out left));
            Assert.Equal(0u, CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);
            // Back on the recharge tab, the card's page goes.
            Assert.True(UICamera.Click("UI Root/Camera/ui_vip/m_tagManager/m_Cell#1"));
            Assert.False(wnd.MonthCardWnd.Show);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The month card's rewards show on their button, close on their background and show again
        /// on the button.
        /// </summary>
        [Fact]
        public void TheMonthCardsRewardsShowAgainAfterTheyClose()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_btnRecharge")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_vip)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_vip/m_tagManager/m_Cell#3"));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(GameObject.Find("m_btnShowShijinRewards")));
            Assert.True(UICamera.Click(GameObject.Find("m_btnRewardsBG")));
            Assert.Null(GameObject.Find("m_btnRewardsBG"));
            Assert.True(UICamera.Click(GameObject.Find("m_btnShowShijinRewards")));
            Assert.NotNull(GameObject.Find("m_btnRewardsBG"));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The dance hall's party tab lists the open party, which is joined: the party room opens
        /// with the player in it.
        /// </summary>
        [Fact]
        public void APartyIsJoined()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_select_room)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/tagManager/m_Cell#3"));
            Assert.True(FramesUntil(() => ClientParty.Singleton.m_PartyBriefInfoList.Count == 1));
            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/m_YachtRoomItemArray"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_room_common)));
            Assert.IsType<Room.PartyRoom>(AppInterface.RoomModule.GetRoom());
            Assert.NotNull(AppInterface.RoomModule.RoomPlayer);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        /// <summary>
        /// The dance hall's ball tab shows the ball open today, with its title; the rank window
        /// shows the ranking, and the ball's button enters its waiting room, which counts the
        /// free dances of the role's ball state. Another player at the ball is listed on the room's
        /// invite window's idle tab and invited (the invite goes no further: README).
        /// </summary>
        [Fact]
        public void TheDanceBallShowsItsInfoAndRankAndItsWaitingRoomIsEntered()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_select_room)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/tagManager/m_Cell#4"));
            Assert.True(FramesUntil(() => ClientDanceBall.Singleton.m_party != null));
            UIWndBase lobby = UIManager.GetUIWnd(UIFlag.ui_select_room);
            Assert.Equal("Dance ball", lobby.transform.Find("danceBallTitle").GetComponent<UILabel>().text);
            Assert.True(lobby.transform.Find("danceBallCurTimeObj").gameObject.activeSelf);

            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/danceBallRankBtn"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_dance_ball_rank)));
            UIWndBase rank = UIManager.GetUIWnd(UIFlag.ui_dance_ball_rank);
            Assert.True(FramesUntil(() => rank.transform.Find("myRank").GetComponent<UILabel>().text == "100+"));
            Click(rank, "btnClose");

            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "ball02", "Juliet"))
            {
                other.Send(new GameMsg_C2S_DanceParty_EnterWait());
                other.Expect<GameMsg_S2C_CreateRoomSuc>();
                Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/m_DanceBallCreateRoomBtn"));
                Assert.True(FramesUntil(() => Showing(UIFlag.ui_dance_ball_room)));
                Assert.IsType<Room.DanceBallRoom>(AppInterface.RoomModule.GetRoom());
                UIWndBase room = UIManager.GetUIWnd(UIFlag.ui_dance_ball_room);
                Assert.Equal("5/5", room.transform.Find("lblPower").GetComponent<UILabel>().text);

                Click(room, "btnInvite");
                Assert.True(FramesUntil(() => Showing(UIFlag.ui_dance_ball_invite)));
                EngineLoop.Frame(0.05f);
                Assert.True(UICamera.Click("UI Root/Camera/ui_dance_ball_invite/Tabs/m_Tab#2"));
                Assert.True(FramesUntil(() => GameObject.Find("m_lblName") != null && GameObject.Find("m_lblName").GetComponent<UILabel>().text == "Juliet"));
                Assert.True(UICamera.Click(GameObject.Find("m_btnInvite")));
                Assert.True(FramesUntil(() => GameObject.Find("m_lblColdDown") != null && GameObject.Find("m_lblColdDown").activeSelf));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        /// <summary>
        /// The ball's rank window, closed, opens again on its ranking: its cells and the songs'
        /// drop-down, made on the first opening, are kept for the second.
        /// </summary>
        [Fact]
        public void TheDanceBallRankOpensAgainAfterItsClose()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_select_room)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/tagManager/m_Cell#4"));
            Assert.True(FramesUntil(() => ClientDanceBall.Singleton.m_party != null));
            for (int i = 0; i < 2; i++)
            {
                Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/danceBallRankBtn"));
                Assert.True(FramesUntil(() => Showing(UIFlag.ui_dance_ball_rank)));
                UIWndBase rank = UIManager.GetUIWnd(UIFlag.ui_dance_ball_rank);
                Assert.True(FramesUntil(() => rank.transform.Find("myRank").GetComponent<UILabel>().text == "100+"));
                Click(rank, "btnClose");
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The map's plane opens the world tour, whose free city is entered.
        /// </summary>
        [Fact]
        public void AWorldTourCityIsEntered()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Plane/Collider"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_travel_world)));
            for (int i = 0; i < 3; i++)
                EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click("UI Root/Camera/ui_travel_world/m_grid/5/Icon"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_room_common)));
            Assert.IsType<Room.WorldWideRoom>(AppInterface.RoomModule.GetRoom());
            Assert.Equal(5u, Config_t_scene_pay.Singleton.CurSceneID);
            Assert.NotNull(AppInterface.RoomModule.RoomPlayer);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        /// <summary>
        /// The world tour, closed and opened again from the map's plane, shows its background again.
        /// </summary>
        [Fact]
        public void TheWorldTourOpenedAgainShowsItsBackground()
        {
            ReachTheWorld();
            for (int i = 0; i < 2; i++)
            {
                Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Plane/Collider"));
                Assert.True(FramesUntil(() => Showing(UIFlag.ui_travel_world)));
                UIWndBase tour = UIManager.GetUIWnd(UIFlag.ui_travel_world);
                Assert.True(FramesUntil(() => tour.transform.Find("m_textureBackground").GetComponent<UITexture>().mainTexture != null));
                Click(tour, "m_btnClose");
                Assert.False(Showing(UIFlag.ui_travel_world));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The blind box button opens the boxes' mall, whose series opens its shop: its slots show
        /// the series' two styles; both are chosen and bought in gold, and in the cabinet a box is
        /// opened, showing its style.
        /// </summary>
        [Fact]
        public void ABlindBoxIsBoughtAndOpened()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_BtnBlindBox")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_blind_box)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box/m_WrapContentHelpMall/m_WrapContent/0/m_ArryGoods"));
            const string slots = "UI Root/Camera/ui_blind_box_buy/m_WrapContentHelp/m_WrapContent/";
            // The shop's styles come; the third row's slot is past them.
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_blind_box_buy) && ClientBlindBox.Singleton.ListCurrVecID.Count == 2));
            Assert.Null(GameObject.Find(slots + "2/m_ArryGoods"));
            Assert.True(GameObject.Find(slots + "1/m_ArryGoods").activeInHierarchy);
            Assert.True(UICamera.Click(slots + "0/m_ArryGoods"));
            Assert.True(UICamera.Click(slots + "1/m_ArryGoods"));
            uint gold = CSingleton<ClientPlayer>.Singleton.RoleInfo.GoldCount;
            UIWndBase shop = UIManager.GetUIWnd(UIFlag.ui_blind_box_buy);
            Click(shop, "m_SpriteSelectiveBuy");
            Click(shop, "m_BuyCtrl/m_BtnOK");
            Assert.True(FramesUntil(() => ClientBlindBox.Singleton.GetNotOpenBlindBox().Count == 2));
            Assert.Equal(gold - 200, CSingleton<ClientPlayer>.Singleton.RoleInfo.GoldCount);
            Click(shop, "m_SpriteClose");

            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box/m_OneTagManager/m_Cell#3"));
            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box/m_WrapContentHelpCabine/m_WrapContent/0/m_ArryGoods"));
            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box/m_OpenBlindBoxCtrl/m_OpenBtn"));
            Assert.True(FramesUntil(() => GameObject.Find("m_LabelStyleName").GetComponent<UILabel>().text == "Style 1"));
            Assert.Single(ClientBlindBox.Singleton.GetOpenBlindBox());
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        /// <summary>
        /// The blind box shop, closed (a style browsed, a slot chosen) and opened again, sets
        /// itself up anew: the first style's model shows, the arrows go on from it, and nothing is
        /// chosen.
        /// </summary>
        [Fact]
        public void TheBlindBoxShopOpensAgainAsNew()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click(GameObject.Find("m_BtnBlindBox")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_blind_box)));
            const string series = "UI Root/Camera/ui_blind_box/m_WrapContentHelpMall/m_WrapContent/0/m_ArryGoods";
            const string slot = "UI Root/Camera/ui_blind_box_buy/m_WrapContentHelp/m_WrapContent/0/m_ArryGoods";
            Assert.True(UICamera.Click(series));
            UI_BlindBoxBuyWnd shop = null;
            Assert.True(FramesUntil(() => (shop = UIManager.GetUIWnd(UIFlag.ui_blind_box_buy) as UI_BlindBoxBuyWnd) != null
                && shop.GetComponentInChildren<UICharacterTextureCtrl>(true).TargetPlayer != null));
            Click(shop, "m_SpriteArrowRight");
            Assert.True(UICamera.Click(slot));
            Click(shop, "m_SpriteClose");

            Assert.True(UICamera.Click(series));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_blind_box_buy) && shop.GetComponentInChildren<UICharacterTextureCtrl>(true).TargetPlayer != null));
            Click(shop, "m_SpriteArrowRight");
            Assert.Equal(1, shop.CurrShowIndex);
            Assert.True(UICamera.Click(slot));
            Assert.Equal(1u, shop.CurrSelsetCount);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        /// <summary>
        /// A box in the cabinet is given: the friend window opens on the first of two friends
        /// chosen; the second chosen and the window closed, it opens again on the first alone.
        /// </summary>
        [Fact]
        public void TheFriendWindowOfAGiftOpensAgainOnItsFirstFriendAlone()
        {
            ReachTheWorld();
            uint self = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            using OtherPlayer anna = new OtherPlayer(m_Server.Port, "playerA", "Anna");
            using OtherPlayer bella = new OtherPlayer(m_Server.Port, "playerB", "Bella");
            foreach (OtherPlayer friend in new[] { anna, bella })
            {
                friend.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { self } });
                Assert.True(FramesUntil(() => Showing(UIFlag.ui_friend_apply_box)));
                Click(UIManager.GetUIWnd(UIFlag.ui_friend_apply_box), "okBtn");
                Assert.True(FramesUntil(() => CSingleton<ClientFriend>.Singleton.IsFriend(friend.Role.m_nRoleID)));
            }
            Assert.True(UICamera.Click(GameObject.Find("m_BtnBlindBox")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_blind_box)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box/m_WrapContentHelpMall/m_WrapContent/0/m_ArryGoods"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_blind_box_buy) && ClientBlindBox.Singleton.ListCurrVecID.Count == 2));
            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box_buy/m_WrapContentHelp/m_WrapContent/0/m_ArryGoods"));
            UIWndBase shop = UIManager.GetUIWnd(UIFlag.ui_blind_box_buy);
            Click(shop, "m_SpriteSelectiveBuy");
            Click(shop, "m_BuyCtrl/m_BtnOK");
            Assert.True(FramesUntil(() => ClientBlindBox.Singleton.GetNotOpenBlindBox().Count == 1));
            Click(shop, "m_SpriteClose");
            Assert.True(UICamera.Click("UI Root/Camera/ui_blind_box/m_OneTagManager/m_Cell#3"));

            const string give = "UI Root/Camera/ui_blind_box/m_WrapContentHelpCabine/m_WrapContent/0/m_ArryGoods/m_SpriteBtnGive";
            System.Func<string[]> chosen = () => System.Array.ConvertAll(System.Array.FindAll(
                UIManager.GetUIWnd(UIFlag.ui_select_friend).GetComponentsInChildren<UI_CellFriendInfo>(),
                c => c.transform.Find("SelectedFlag/On").gameObject.activeSelf), c => c.transform.Find("m_LabelName").GetComponent<UILabel>().text);
            Assert.True(UICamera.Click(give));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_select_friend)));
            EngineLoop.Frame(0.05f);
            string first = Assert.Single(chosen());
            UI_CellFriendInfo other = System.Array.Find(UIManager.GetUIWnd(UIFlag.ui_select_friend).GetComponentsInChildren<UI_CellFriendInfo>(),
                c => !c.transform.Find("SelectedFlag/On").gameObject.activeSelf);
            Assert.True(UICamera.Click(other.gameObject));
            Assert.NotEqual(first, Assert.Single(chosen()));
            Click(UIManager.GetUIWnd(UIFlag.ui_select_friend), "m_btnClose");
            Assert.True(FramesUntil(() => !Showing(UIFlag.ui_select_friend)));

            Assert.True(UICamera.Click(give));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_select_friend)));
            EngineLoop.Frame(0.05f);
            Assert.Equal(new[] { first }, chosen());
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }

        /// <summary>
        /// The world's new-goods egg needs level 10 (t_levellock's 105) and a new good among the
        /// mall's that t_quest_condition names (the gift pack): hidden at level 1, it shows once
        /// the role reaches 10, as a dance's experience would take it there.
        /// </summary>
        [Fact]
        public void TheEggButtonShowsAtLevelTenWithANewGoodInTheMall()
        {
            ReachTheWorld();
            GameObject egg = UIManager.GetUIWnd(UIFlag.ui_world).transform.Find("m_BtnEasterEggs").gameObject;
            Assert.Equal(2u, CSingleton<ClientMall>.Singleton.GetEasterEggsNewItemID());
            Assert.False(egg.activeSelf);

            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object session = typeof(GameServer.GameServer).GetMethod("SessionOf", flags).Invoke(m_Server, new object[] { CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID });
            typeof(GameServer.GameServer).GetMethod("Send", flags).Invoke(m_Server, new[] { session, new GameMsg_S2C_UpdateRoleExp { m_nLevel = 10 } });
            Assert.True(FramesUntil(() => egg.activeSelf));
            Assert.True(UICamera.Click(egg));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_mall_gift_bag)));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>The gift packs' window, closed and opened again from the egg, closes again.</summary>
        [Fact]
        public void TheGiftPacksWindowOpensAndClosesASecondTime()
        {
            ReachTheWorld();
            GameObject egg = UIManager.GetUIWnd(UIFlag.ui_world).transform.Find("m_BtnEasterEggs").gameObject;
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object session = typeof(GameServer.GameServer).GetMethod("SessionOf", flags).Invoke(m_Server, new object[] { CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID });
            typeof(GameServer.GameServer).GetMethod("Send", flags).Invoke(m_Server, new[] { session, new GameMsg_S2C_UpdateRoleExp { m_nLevel = 10 } });
            Assert.True(FramesUntil(() => egg.activeSelf));
            for (int i = 0; i < 2; i++)
            {
                Assert.True(UICamera.Click(egg));
                Assert.True(FramesUntil(() => Showing(UIFlag.ui_mall_gift_bag)));
                Click(UIManager.GetUIWnd(UIFlag.ui_mall_gift_bag), "m_Back");
                Assert.False(Showing(UIFlag.ui_mall_gift_bag));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The world shows the growth line's next function, and its button opens the window that
        /// lists the functions whose rewards are not taken.
        /// </summary>
        [Fact]
        public void TheGrowthLineShowsItsFunctions()
        {
            ReachTheWorld();
            UIWndBase world = UIManager.GetUIWnd(UIFlag.ui_world);
            Assert.True(FramesUntil(() => world.transform.Find("m_LblLockName").GetComponent<UILabel>().text == "Wishing well"));
            Assert.True(UICamera.Click(GameObject.Find("m_BtnLockLevel")));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_lock_level)));
            Assert.Equal(new uint[] { 1, 2 }, CSingleton<ClientPlayer>.Singleton.GrowthLineUnGetRewardFuncIds.ToArray());
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The map's imaging centre opens the honour window; its achievements show the one reached
        /// at login, whose reward is taken from its kind's list, and then the points' milestone.
        /// </summary>
        [Fact]
        public void AnAchievementsRewardAndAMilestoneAreTaken()
        {
            ReachTheWorld();
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/ImagingCenter/Collider"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_honor)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_honor"));
            Assert.True(FramesUntil(() => GameObject.Find("currAchPointLbl").GetComponent<UILabel>().text == "10"));
            Assert.True(UICamera.Click("UI Root/Camera/ui_honor/achievementNode/icon_ChengZhang"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_achievement_event)));
            Assert.True(UICamera.Click("UI Root/Camera/ui_achievement_event/grid/item/btn_CanReceive"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.Equal(EAchievementState.EAchievementState_Reward, CSingleton<ClientHonor>.Singleton.GetNeedShowAchItemInfoByType(1).info.m_nState);
            UIManager.HideUIWnd(UIFlag.ui_item_reward);
            Assert.True(UICamera.Click("UI Root/Camera/ui_achievement_event/closeBtn"));

            Assert.True(UICamera.Click("UI Root/Camera/ui_honor/achievementNode/sprGetReward"));
            Assert.True(FramesUntil(() => Showing(UIFlag.ui_item_reward)));
            Assert.Equal(new uint[] { 10 }, CSingleton<ClientHonor>.Singleton._scoreList.ToArray());
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }
    }
}
