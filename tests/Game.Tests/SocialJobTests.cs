using System.Collections.Generic;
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

        /// <summary>The society window's tab; the tab row's indexes are set on its prefab.</summary>
        static void ClickTab(UIWndBase society, SocietyTagType tag)
        {
            UICheckBox[] tags = (UICheckBox[])typeof(UI_SocietyWnd).GetField("m_Tags", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(society);
            for (int i = 0; i < tags.Length; i++)
                tags[i].mIndex = i;
            Assert.True(UICamera.Click(tags[(int)tag].gameObject));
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
                ClickTab(society, SocietyTagType.MakingFriend);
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
                Assert.True(FramesUntil(() =>
                {
                    Click(search, "m_BtnSearch");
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
            using (OtherPlayer carl = new OtherPlayer(m_Server.Port, "playerC", "Carl", 0))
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

                // Bella's line shows her board, whose private chat opens the chat with her.
                bella.Send(new GameMsg_C2S_Chat { m_strContent = "hi from Bella" });
                carl.Expect<GameMsg_S2C_Chat>();
                Assert.True(FramesUntil(() => CSingleton<ClientChat>.Singleton.GetChatInfoByTag(eChatTagType.World).Count == 2));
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
    }
}
