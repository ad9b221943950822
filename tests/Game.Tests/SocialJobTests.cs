using System.Collections.Generic;
using System.Linq;
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Friends, chat and mail between two players, from Main as the user goes: the test's client
    /// is one player, an OtherPlayer the second.
    /// </summary>
    public class SocialJobTests : PlayerTests
    {
        public SocialJobTests()
        {
            // The mails and lines an earlier test's role had are not this one's.
            CSingleton<ClientMail>.Singleton.ClearData();
            CSingleton<ClientChat>.Singleton.ClearData();
        }

        static UIWndBase Showing(UIFlag flag)
        {
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(flag)), flag.ToString());
            return UIManager.GetUIWnd(flag);
        }

        static void ClickNamed(string name)
        {
            Assert.True(UICamera.Click(name), name);
        }

        /// <summary>The first object of the name under the window that is in view.</summary>
        static GameObject Named(Component root, string name)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
                if (t.name == name && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            return null;
        }

        [Fact]
        public void APlayerFindsAnotherByNameAndByIdAsksToBeFriendsAndDeletesTheFriend()
        {
            using (OtherPlayer bella = new OtherPlayer(m_Server.Port, "playerB", "Bella"))
            {
                // The friend list follows the role data: empty.
                Assert.Empty(bella.Expect<GameMsg_S2C_SyncFriendList>().m_listFriend);
                ReachTheWorld("playerA");
                uint self = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
                ClickNamed("m_BtnSociety");
                UIWndBase society = Showing(UIFlag.ui_society);
                ClickNamed("UI Root/Camera/ui_society/Tags/m_Tags#2");
                ClickNamed("m_BtnSearch");
                UIWndBase search = Showing(UIFlag.ui_search_friend);
                // The window opens on the players of any sex; Bella is one.
                UILabel name = null;
                Assert.True(FramesUntil(() => (name = Named(search, "m_LblRoleName")?.GetComponent<UILabel>()) != null && name.text.StartsWith("Bella")));

                // By name (the ID button turns the input to names), then by id.
                name.text = "";
                Click(search, "m_BtnUseID");
                Enter(search, "m_Input", "Bella");
                Click(search, "m_BtnSearch");
                Assert.True(FramesUntil(() => name.text.StartsWith("Bella")));
                name.text = "";
                Click(search, "m_BtnUseName");
                Enter(search, "m_Input", bella.Role.m_nRoleID.ToString());
                // A search clicked after the answer came would drop the found player until its own answer.
                Assert.True(FramesUntil(() =>
                {
                    if (!name.text.StartsWith("Bella")) Click(search, "m_BtnSearch");
                    return name.text.StartsWith("Bella");
                }));

                // The request reaches Bella, who takes it: both lists show the other.
                Assert.True(UICamera.Click(Named(search, "m_ObjAddBtn")));
                Assert.Equal(self, bella.Expect<GameMsg_S2C_ReceiveFriendApply>().m_Applicant.RoleID);
                bella.Send(new GameMsg_C2S_AcceptApplication { m_nRoleID = self });
                bella.Expect<GameMsg_S2C_AcceptApplicationSuc>();
                Assert.Contains(bella.Expect<GameMsg_S2C_SyncFriendList>(l => l.m_listFriend.Count > 0).m_listFriend, f => f.RoleID == self);
                Assert.True(FramesUntil(() => CSingleton<ClientFriend>.Singleton.IsFriend(bella.Role.m_nRoleID)));

                // The search hid the society window, which opens again on the friends.
                Click(search, "m_BtnClose");
                ClickNamed("m_BtnSociety");
                society = Showing(UIFlag.ui_society);
                Assert.True(FramesUntil(() => Named(society, "m_LabelName")?.GetComponent<UILabel>().text == "Bella"));

                // The selected friend's delete button, confirmed, takes her off both lists.
                Assert.True(UICamera.Click(Named(society, "m_BtnDelete")));
                ClickNamed("BtnOK");
                Assert.Empty(bella.Expect<GameMsg_S2C_SyncFriendList>().m_listFriend);
                Assert.True(FramesUntil(() => CSingleton<ClientFriend>.Singleton.ListFriend.Count == 0));
            }
        }

        [Fact]
        public void AWorldLineReachesEveryoneMaskedAndAPrivateLineOnlyItsReceiver()
        {
            using (OtherPlayer bella = new OtherPlayer(m_Server.Port, "playerB", "Bella"))
            using (OtherPlayer carl = new OtherPlayer(m_Server.Port, "playerC", "Carl", (byte)Sex_Type.Boy))
            {
                ReachTheWorld("playerA");
                ClickNamed("m_ThBG");
                UIWndBase chat = Showing(UIFlag.ui_chat);
                // An empty line is not sent: the first line the others hear is the next one.
                Click(chat, "m_BtnSend");
                Enter(chat, "m_Input", "hello admin");
                Click(chat, "m_BtnSend");
                Assert.Equal("hello admin", bella.Expect<GameMsg_S2C_Chat>().m_strContent);
                Assert.Equal("hello admin", carl.Expect<GameMsg_S2C_Chat>().m_strContent);
                Assert.True(FramesUntil(() => Named(chat, "m_LabelContent")?.GetComponent<UILabel>().text.Contains("hello *****") == true));
                // The world window's chat bar shows the line whole, after the sender's name.
                string shown = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName + " ：hello *****";
                Assert.True(FramesUntil(() => System.Array.Exists(UIManager.GetUIWnd(UIFlag.ui_world_chat_ctrl).GetComponentsInChildren<UI_Cell_WorldChat>(true), c => NGUIText.StripSymbols(c.transform.Find("m_LabelContent").GetComponent<UILabel>().text).Replace("\n", "") == shown)));

                // Bella's line shows her board, whose private chat opens the chat with her.
                // The filter ignores case and masks each time the word comes.
                bella.Send(new GameMsg_C2S_Chat { m_strContent = "ADMIN, hi admin" });
                carl.Expect<GameMsg_S2C_Chat>();
                Assert.True(FramesUntil(() => CSingleton<ClientChat>.Singleton.GetChatInfoByTag(eChatTagType.World).Count == 2));
                Assert.Equal("*****, hi *****", CSingleton<ClientChat>.Singleton.GetChatInfoByTag(eChatTagType.World)[1].OriginContent);
                UI_Cell_ChatInfo[] cells = null;
                Assert.True(FramesUntil(() => (cells = chat.GetComponentsInChildren<UI_Cell_ChatInfo>()).Length == 2));
                Assert.True(UICamera.Click(Named(cells[1], "m_BtnInfo")));
                UIWndBase board = Showing(UIFlag.ui_chat_player_board);
                Assert.True(FramesUntil(() => board.transform.Find("m_LabelName").GetComponent<UILabel>().text == "Bella"));
                Click(board, "m_BtnPrivateChat");
                Assert.False(UIManager.IsUIShowing(UIFlag.ui_chat_player_board));
                Enter(chat, "m_Input", "psst");
                Click(chat, "m_BtnSend");
                GameMsg_S2C_Chat line = bella.Expect<GameMsg_S2C_Chat>(l => l.m_nChannel == (byte)eChatChannel.Private);
                Assert.Equal("psst", line.m_strContent);
                bella.Send(new GameMsg_C2S_Chat { m_strContent = "bye" });
                Assert.Equal("bye", carl.Expect<GameMsg_S2C_Chat>().m_strContent);
                Assert.True(FramesUntil(() => CSingleton<ClientChat>.Singleton.GetPrivRoleInfo().Exists(p => p.m_RoleID == bella.Role.m_nRoleID && p.m_ListChat.Count == 1)));
            }
        }

        [Fact]
        public void APlayerReadsTheWelcomeMailTakesItsItemAndDeletesIt()
        {
            ReachTheWorld("playerB");
            Assert.True(FramesUntil(() => CSingleton<ClientMail>.Singleton.ListMailData.Count == 1));
            ClientMailData mail = CSingleton<ClientMail>.Singleton.ListMailData[0];
            ClickNamed("m_BtnNewMail");
            UIWndBase society = Showing(UIFlag.ui_society);
            // The mail tab lists the mail; a touch opens it.
            GameObject grid = null;
            Assert.True(FramesUntil(() => (grid = Named(society, "m_MailGrid")) != null && grid.transform.childCount == 1));
            // The new cell takes touches from its first frame on.
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(grid.transform.GetChild(0).gameObject));
            Assert.True(FramesUntil(() => mail.IsRead));

            GameObject getItem = null;
            Assert.True(FramesUntil(() => (getItem = Named(society, "m_BtnGetGoods")) != null));
            Assert.True(UICamera.Click(getItem));
            Assert.True(FramesUntil(() => mail.IsGetItem));
            // The reward shows, and the item is in the bag.
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_item_reward));
            System.Type bag = typeof(ClientMail).Assembly.GetType("ClientData.ClientItem");
            object items = bag.GetProperty("Singleton", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy).GetValue(null);
            Assert.Equal(1u, bag.GetMethod("GetItemAllCount").Invoke(items, new object[] { GameServer.GameServer.WelcomeItemType }));

            Assert.True(UICamera.Click(Named(society, "m_BtnDelete")));
            ClickNamed("BtnOK");
            Assert.True(FramesUntil(() => CSingleton<ClientMail>.Singleton.ListMailData.Count == 0));
        }

        [Fact]
        public void AFriendRequestOpensTheRequestBoxWhoseOkMakesBothFriends()
        {
            ReachTheWorld("playerB");
            uint self = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            using (OtherPlayer anna = new OtherPlayer(m_Server.Port, "playerA", "Anna"))
            {
                anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { self } });
                UIWndBase box = Showing(UIFlag.ui_friend_apply_box);
                Click(box, "okBtn");
                Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_friend_apply_box) && CSingleton<ClientFriend>.Singleton.IsFriend(anna.Role.m_nRoleID)));
                Assert.Contains(anna.Expect<GameMsg_S2C_SyncFriendList>(l => l.m_listFriend.Count > 0).m_listFriend, f => f.RoleID == self);
            }
        }

        [Fact]
        public void AnOnlineFriendWhosePlaceIsNotKnownCannotBeLocated()
        {
            ReachTheWorld("playerB");
            using (OtherPlayer anna = new OtherPlayer(m_Server.Port, "playerA", "Anna"))
            {
                anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID } });
                Click(Showing(UIFlag.ui_friend_apply_box), "okBtn");
                Assert.True(FramesUntil(() => CSingleton<ClientFriend>.Singleton.IsFriend(anna.Role.m_nRoleID)));
                ClickNamed("m_BtnSociety");
                UIWndBase society = Showing(UIFlag.ui_society);
                // The friends page shows Anna, online; the server names no place for her, so the
                // place shows empty and the locate button takes no touch.
                Transform model = society.GetComponentInChildren<UI_Society_Friend>().transform.Find("m_ModelCtrl");
                Assert.True(FramesUntil(() => model.Find("m_CharacterCtr").GetComponent<UICharacterTextureCtrl>().TargetPlayer != null));
                Assert.True(model.Find("m_LblPos").gameObject.activeSelf);
                Assert.False(model.Find("m_BtnFindTa").GetComponent<Collider>().enabled);
            }
        }

        /// <summary>The sticker groups 1, 2, ..., named s1, s2, ..., each of its order.</summary>
        static Item_t_sticker[] Stickers(params int[] orders)
        {
            Item_t_sticker[] stickers = new Item_t_sticker[orders.Length];
            for (int i = 0; i < orders.Length; i++)
                stickers[i] = new Item_t_sticker { f_GroupID = (uint)i + 1, f_Name_old = "s" + (i + 1), f_Price = "1,10", f_Order = orders[i].ToString() };
            return stickers;
        }

        /// <summary>The orders of the stickers that the sticker shop's cells show, from the first cell in the row.</summary>
        static List<int> ShownOrders(UIWndBase mall, Item_t_sticker[] stickers)
        {
            List<UI_MallItem> cells = new List<UI_MallItem>(mall.GetComponentsInChildren<UI_MallItem>());
            cells.Sort((a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
            return cells.ConvertAll(c => int.Parse(System.Array.Find(stickers, s => s.f_Name == c.transform.Find("m_LabelName").GetComponent<UILabel>().text).f_Order));
        }

        [Fact]
        public void TheStickerShopListsItsStickersByOrderWhereTwoShareOne()
        {
            ReachTheWorld("playerB");
            Item_t_sticker[] table = Config_t_sticker.Singleton.Array;
            // Seventeen groups, the first and the last of one order.
            Config_t_sticker.Singleton.Array = Stickers(17, 1, 7, 16, 10, 15, 11, 6, 5, 2, 4, 8, 3, 14, 13, 12, 17);
            try
            {
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_symbol_mall, UIFlag.ui_world);
                UIWndBase mall = Showing(UIFlag.ui_symbol_mall);
                EngineLoop.Frame(0.05f);
                List<int> shown = ShownOrders(mall, Config_t_sticker.Singleton.Array);
                Assert.True(shown.Count > 3);
                for (int i = 1; i < shown.Count; i++)
                    Assert.True(shown[i - 1] <= shown[i], string.Join(",", shown));
            }
            finally
            {
                Config_t_sticker.Singleton.Array = table;
            }
        }

        [Fact]
        public void TheStickerShopOpensWhenAGroupHadIsNotInTheTable()
        {
            ReachTheWorld("playerB");
            Item_t_sticker[] table = Config_t_sticker.Singleton.Array;
            Config_t_sticker.Singleton.Array = Stickers(1, 2, 3);
            // Group 2 is had, and group 9, which the table does not hold.
            CSingleton<ClientChat>.Singleton.hadSymbolList.AddRange(new[] { 2, 9 });
            try
            {
                UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_symbol_mall, UIFlag.ui_world);
                UIWndBase mall = Showing(UIFlag.ui_symbol_mall);
                EngineLoop.Frame(0.05f);
                // Those not had first, then the one had.
                Assert.Equal(new List<int> { 1, 3, 2 }, ShownOrders(mall, Config_t_sticker.Singleton.Array));
            }
            finally
            {
                Config_t_sticker.Singleton.Array = table;
            }
        }

        [Fact]
        public void AnEffectBubbleShownForTwoLinesInOneFrameShowsTheLastLinesEffects()
        {
            ReachTheWorld("playerB");
            Item_t_beautify_bubble[] table = Config_t_beautify_bubble.Singleton.Array;
            Config_t_beautify_bubble.Singleton.Array = new[] { new Item_t_beautify_bubble { f_Index = 4, f_BgName = "bg", f_TopName = "fx", f_BubbleType = 4 } };
            GameObject go = Object.Instantiate((GameObject)EngineLoop.Placeholder("ChatBubble", typeof(GameObject)));
            try
            {
                UI_Cell_ChatBubble bubble = go.AddComponent<UI_Cell_ChatBubble>();
                // As its prefab does, the bubble holds a frame for each of the four types.
                UISprite[] frames = new UISprite[4];
                for (int i = 0; i < frames.Length; i++)
                {
                    frames[i] = new GameObject("frame" + i, typeof(UISprite)).GetComponent<UISprite>();
                    frames[i].transform.SetParent(go.transform, false);
                }
                typeof(UI_Cell_ChatBubble).GetField("chatBubbleFrame", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(bubble, frames);
                bubble.Show("hello", 4);
                EngineLoop.Frame(0.05f);
                EngineLoop.Frame(0.05f);
                int effects = go.GetComponentsInChildren<Transform>().Count(t => t.name == "effecttxBubble");
                Assert.True(effects > 0);

                // Two lines of the speaker in one frame: the first line's effect is let go before
                // it loads, and the bubble shows the second's, once.
                m_Log.Clear();
                bubble.Show("one", 4);
                bubble.Show("two", 4);
                EngineLoop.Frame(0.05f);
                EngineLoop.Frame(0.05f);
                Assert.DoesNotContain(m_Log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
                Assert.Equal(effects, go.GetComponentsInChildren<Transform>().Count(t => t.name == "effecttxBubble"));
            }
            finally
            {
                Config_t_beautify_bubble.Singleton.Array = table;
                Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void AFriendRequestStillWaitsOnTheRequestsTabAfterAnotherTab()
        {
            ReachTheWorld("playerB");
            using (OtherPlayer anna = new OtherPlayer(m_Server.Port, "playerA", "Anna"))
            {
                anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID } });
                Showing(UIFlag.ui_friend_apply_box);
                ClickNamed("m_BtnSociety");
                UIWndBase society = Showing(UIFlag.ui_society);
                // The tabs take touches once started; the requests tab lists them a frame after
                // it shows.
                EngineLoop.Frame(0.05f);
                ClickNamed("UI Root/Camera/ui_society/Tags/m_Tags#4");
                EngineLoop.Frame(0.05f);
                EngineLoop.Frame(0.05f);
                Assert.NotNull(Named(society, "m_BtnAgreeAll"));
                ClickNamed("UI Root/Camera/ui_society/Tags/m_Tags#1");
                Assert.Single(CSingleton<ClientFriend>.Singleton.ListFriendApply);

                // Back on the requests, Anna's still waits and is taken.
                ClickNamed("UI Root/Camera/ui_society/Tags/m_Tags#4");
                EngineLoop.Frame(0.05f);
                EngineLoop.Frame(0.05f);
                GameObject agreeAll = Named(society, "m_BtnAgreeAll");
                Assert.NotNull(agreeAll);
                Assert.True(UICamera.Click(agreeAll));
                Assert.True(FramesUntil(() => CSingleton<ClientFriend>.Singleton.IsFriend(anna.Role.m_nRoleID)));
            }
        }
    }

    /// <summary>The server stand-in's rules for the friend lists, between two players.</summary>
    public class FriendListRulesTests : System.IDisposable
    {
        readonly GameServer.GameServer m_Server = new GameServer.GameServer(0);
        readonly OtherPlayer m_Anna;
        readonly OtherPlayer m_Bella;

        public FriendListRulesTests()
        {
            m_Server.Start();
            m_Anna = new OtherPlayer(m_Server.Port, "playerA", "Anna");
            m_Bella = new OtherPlayer(m_Server.Port, "playerB", "Bella");
        }

        public void Dispose()
        {
            m_Anna.Dispose();
            m_Bella.Dispose();
            m_Server.Stop();
        }

        [Fact]
        public void OnlyARequestThatWaitsIsAcceptedAndARefusedOneWaitsNoMore()
        {
            uint anna = m_Anna.Role.m_nRoleID;
            m_Bella.Send(new GameMsg_C2S_AcceptApplication { m_nRoleID = anna });
            m_Bella.Expect<GameMsg_S2C_AcceptApplicationFail>();

            // Asked twice, the request waits once; refused, it is gone, and accepting fails.
            m_Anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { m_Bella.Role.m_nRoleID } });
            m_Anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { m_Bella.Role.m_nRoleID } });
            m_Bella.Expect<GameMsg_S2C_ReceiveFriendApply>();
            m_Bella.Expect<GameMsg_S2C_ReceiveFriendApply>();
            m_Bella.Send(new GameMsg_C2S_RefuseApplication { m_nRoleID = anna });
            m_Bella.Expect<GameMsg_S2C_RefuseApplicaion>();
            m_Bella.Send(new GameMsg_C2S_AcceptApplication { m_nRoleID = anna });
            m_Bella.Expect<GameMsg_S2C_AcceptApplicationFail>();
        }

        [Fact]
        public void ADeleteRemovesOnlyFriendsFromBothListsAndAFriendIsNotAskedAgain()
        {
            uint anna = m_Anna.Role.m_nRoleID, bella = m_Bella.Role.m_nRoleID;
            m_Anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { bella } });
            m_Bella.Expect<GameMsg_S2C_ReceiveFriendApply>();
            m_Bella.Send(new GameMsg_C2S_AcceptApplication { m_nRoleID = anna });
            m_Bella.Expect<GameMsg_S2C_AcceptApplicationSuc>();
            Assert.Empty(m_Bella.Expect<GameMsg_S2C_SyncFriendList>(l => l.m_listFriend.Count > 0).m_listApply);

            // A friend is not asked again: after the delete no request of Anna's waits.
            m_Anna.Send(new GameMsg_C2S_FriendApply { m_listRoleID = { bella } });
            m_Anna.Send(new GameMsg_C2S_DeleteFriend { m_listRoleID = { bella, 4242 } });
            Assert.Equal(new[] { bella }, m_Anna.Expect<GameMsg_S2C_DeleteFriendRes>().m_listRoleID);
            Assert.Empty(m_Bella.Expect<GameMsg_S2C_SyncFriendList>(l => l.m_listFriend.Count == 0).m_listApply);
        }
    }
}
