using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The marriage, from Main as the player meets it: a couple (the other of it a second player
    /// that the test speaks for) goes from the church to the marry lobby, buys and wears a ring,
    /// and makes a wedding room, of which the other is told.
    /// </summary>
    public class MarryJobTests : PlayerTests
    {
        /// <summary>Two letters crossed make the couple.</summary>
        void BecomeACouple(OtherPlayer other)
        {
            other.Send(new GameMsg_C2S_SendCoupleRequest { m_nTargetID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID });
            Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.LoveLetters.Count == 1));
            Common.AppInterface.ClientHandle.SendMsg_Couple_SendCoupleRequest(other.Role.m_nRoleID, 0, "Yes", null, null);
            Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.CoupleId == other.Role.m_nRoleID));
        }

        /// <summary>The map's church opens the church map, whose wedding hall is the marry lobby.</summary>
        void OpenTheMarryLobbyFromTheChurch()
        {
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Church/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_church_map)));
            Click(UIManager.GetUIWnd(UIFlag.ui_church_map), "btnMarryLobby");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_lobby)));
        }

        [Fact]
        public void ACoupleWithARingMakesAWeddingRoomThatTheOtherIsToldOf()
        {
            ReachTheWorld("groom02");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "bride02", "Juliet", (byte)Sex_Type.Boy))
            {
                BecomeACouple(other);

                // The church's wedding hall is the marry lobby, which sends a couple with no ring to
                // the mall's rings.
                OpenTheMarryLobbyFromTheChurch();
                Click(UIManager.GetUIWnd(UIFlag.ui_marry_lobby), "btnCreateRoom");
                Assert.True(UICamera.Click(GameObject.Find("BtnOK")));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_mall)));
                UIWndBase mall = UIManager.GetUIWnd(UIFlag.ui_mall);
                const string Ring = "m_WrapContentHelp/m_WrapContent/0/m_ArryGoods";
                Assert.True(FramesUntil(() => mall.transform.Find(Ring + "/m_LabelName").GetComponent<UILabel>().text == "钻戒"));
                // The role's model loads first, on which the goods are tried.
                for (int i = 0; i < 30; i++)
                    EngineLoop.Frame(0.05f);
                Click(mall, Ring);
                Assert.True(FramesUntil(() => mall.transform.Find(Ring + "/m_BtnBuyGoods").gameObject.activeInHierarchy));
                Click(mall, Ring + "/m_BtnBuyGoods");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_shopping_cart) && UIManager.GetUIWnd(UIFlag.ui_shopping_cart).ReadyShow));
                Click(UIManager.GetUIWnd(UIFlag.ui_shopping_cart), "m_BtnBuy");
                Assert.True(FramesUntil(() => CSingleton<ClientPlayer>.Singleton.RoleInfo.PtCount == GameServer.GameServer.StartPt - 300));

                // Leaving the mall, the ring tried on is worn (the outfit saved); back in the lobby
                // the room is made.
                Click(mall, "m_BtnGoBack");
                Assert.True(UICamera.Click(GameObject.Find("BtnOK")));
                Assert.True(FramesUntil(() => CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth().Exists(i => i.ItemID == 105 && i.IsEquiped)));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_lobby)));
                Click(UIManager.GetUIWnd(UIFlag.ui_marry_lobby), "btnCreateRoom");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_marry_room)));
                Click(UIManager.GetUIWnd(UIFlag.ui_create_marry_room), "m_MakeSureBtn");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_room)));
                Assert.IsType<Room.MarryRoom>(Common.AppInterface.RoomModule.GetRoom());
                Assert.False(UIManager.IsUIShowing(UIFlag.ui_world) || UIManager.IsUIShowing(UIFlag.ui_marry_lobby));
                Assert.Equal((uint)CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomNum, other.Expect<GameMsg_S2C_NotifyCreateWeddingRoom>().m_nRoomID);

                // The wedding asks for the other in the room, who has not entered it.
                Click(UIManager.GetUIWnd(UIFlag.ui_marry_room), "btnBegin");
                Assert.Contains("Log [Tips] " + Localization.Get("您的情侣未在房间内。"), m_Log);
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            Common.AppInterface.RoomModule.QuitRoom();
        }

        /// <summary>
        /// Told of the wedding room that the other made, the tip leads to the lobby, whose cell
        /// names the couple; the room is entered, the wedding there marries the couple, and the host
        /// leaves.
        /// </summary>
        [Fact]
        public void TheOthersWeddingRoomIsListedWithTheCoupleAndAskedFor()
        {
            ReachTheWorld("bride03");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "groom03", "Romeo"))
            {
                BecomeACouple(other);
                other.Send(new GameMsg_C2S_EnterLobby { m_nRoomType = (byte)CreateRoomType.MarryRoom });
                other.Send(new GameMsg_C2S_CreateRoom { m_info = new CreateRoomInfo { m_strName = "Wedding", m_nScene = 2 } });

                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_create_tips)));
                Click(UIManager.GetUIWnd(UIFlag.ui_marry_create_tips), "m_BtnOk");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_lobby)));
                UIWndBase lobby = UIManager.GetUIWnd(UIFlag.ui_marry_lobby);
                Assert.True(FramesUntil(() => lobby.GetComponentInChildren<UI_Cell_MarryRoomInfo>().transform.Find("lblRightName").GetComponent<UILabel>().text == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName));
                Assert.Equal("Romeo", lobby.GetComponentInChildren<UI_Cell_MarryRoomInfo>().transform.Find("lblLeftName").GetComponent<UILabel>().text);
                Assert.True(FramesUntil(() => CSingleton<ClientRoom>.Singleton.IsEnterMarryRoom));

                // The room is entered beside its host, who is told of it; the wedding the host
                // starts marries them.
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_room)));
                Assert.Equal(other.Role.m_nRoleID, CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerByPos(0).roleId);
                Assert.Equal(1, CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.rolePos);
                Assert.Equal(1, other.Expect<GameMsg_S2C_NotifyEnterPlayer>().m_PlayerInfo.m_nRolePos);
                other.Send(new GameMsg_C2S_StartWedding());
                Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.IsMarried));

                // The host leaves: the room is handed on and the seat is empty.
                other.Send(new GameMsg_C2S_QuitRoom());
                Assert.True(FramesUntil(() => CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer.Count == 1));
                Assert.True(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isHost);
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            Common.AppInterface.RoomModule.QuitRoom();
        }

        /// <summary>
        /// The lover's wedding room entered from the marry lobby's list: its host hands it to this
        /// player, whose menu on the other's seat puts the other out.
        /// </summary>
        [Fact]
        public void AWeddingRoomHandedToThisPlayerPutsTheOtherOut()
        {
            ReachTheWorld("bride04");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "groom04", "Romeo"))
            {
                BecomeACouple(other);
                other.Send(new GameMsg_C2S_EnterLobby { m_nRoomType = (byte)CreateRoomType.MarryRoom });
                other.Send(new GameMsg_C2S_CreateRoom { m_info = new CreateRoomInfo { m_strName = "Wedding", m_nScene = 2 } });
                other.Expect<GameMsg_S2C_CreateRoomSuc>();
                OpenTheMarryLobbyFromTheChurch();
                UI_Cell_MarryRoomInfo cell = UIManager.GetUIWnd(UIFlag.ui_marry_lobby).GetComponentInChildren<UI_Cell_MarryRoomInfo>();
                Assert.True(FramesUntil(() => cell.transform.Find("lblLeftName").GetComponent<UILabel>().text == "Romeo"));
                Assert.True(UICamera.Click(cell.gameObject));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_room)));

                other.Send(new GameMsg_C2S_ChangeRoomHost { m_nNewHostPos = 1 });
                Assert.True(FramesUntil(() => CSingleton<ClientRoom>.Singleton.CurrRoomInfo.meInfo.isHost));
                Assert.True(UICamera.Click("UI Root/Camera/ui_marry_room/Seats/Seat#1/iconObj"));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_quick_action)));
                Assert.True(UICamera.Click("UI Root/Camera/ui_quick_action/itemParentObj/kick"));
                Assert.Equal((byte)ERoomQuitType.ERoomQuitType_HostKick, other.Expect<GameMsg_S2C_QuitRoomSuc>().m_nQuitType);
                Assert.True(FramesUntil(() => CSingleton<ClientRoom>.Singleton.CurrRoomInfo.AllPlayer.Count == 1));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            Common.AppInterface.RoomModule.QuitRoom();
        }

        /// <summary>
        /// The church map's love tree watered: the tables name no love tree coin, so the error is
        /// shown and the window's blocking panel goes off again.
        /// </summary>
        [Fact]
        public void TheLoveTreeWateredWithoutItsCoinShowsTheErrorAndFreesTheWindow()
        {
            ReachTheWorld("tree01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Church/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_church_map)));
            Click(UIManager.GetUIWnd(UIFlag.ui_church_map), "btnLoveTree");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_lovetree)));
            UIWndBase tree = UIManager.GetUIWnd(UIFlag.ui_lovetree);
            Click(tree, "m_btnOne");
            Assert.Contains("Log [Tips] ItemError_34", m_Log);
            Assert.False(tree.transform.Find("m_Panel").gameObject.activeSelf);
            Click(tree, "m_btnBack");
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_lovetree));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>The love tree left and opened again from the church map shows its background again.</summary>
        [Fact]
        public void TheLoveTreeOpenedAgainShowsItsBackgroundAgain()
        {
            ReachTheWorld("tree02");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Church/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_church_map)));
            Click(UIManager.GetUIWnd(UIFlag.ui_church_map), "btnLoveTree");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_lovetree)));
            UITexture bg = UIManager.GetUIWnd(UIFlag.ui_lovetree).transform.Find("m_txBG").GetComponent<UITexture>();
            Texture art = bg.mainTexture = new Texture2D(1, 1);
            Click(UIManager.GetUIWnd(UIFlag.ui_lovetree), "m_btnBack");
            Click(UIManager.GetUIWnd(UIFlag.ui_church_map), "btnLoveTree");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_lovetree)));
            Assert.Same(art, bg.mainTexture);
            Click(UIManager.GetUIWnd(UIFlag.ui_lovetree), "m_btnBack");
        }
    }
}
