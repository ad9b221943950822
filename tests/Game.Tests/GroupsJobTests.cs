using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The dance group, the family, the couple and the marriage, from Main as the player meets
    /// them, with a second player that the test speaks for.
    /// </summary>
    public class GroupsJobTests : PlayerTests
    {
        [Fact]
        public void ALoveLetterReachesTheOtherPlayerAndALetterBackMakesThemACouple()
        {
            ReachTheWorld("lover01");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "lover02", "Juliet"))
            {
                uint otherID = other.Role.m_nRoleID;
                // The personal info's couple tab lists the singles; one's say-love button opens
                // the express-love window.
                Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnPersonalInfo");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
                UIWndBase info = UIManager.GetUIWnd(UIFlag.ui_personal_info_new);
                Click(info, "m_TagManager/Couple");
                EngineLoop.Frame(0.05f);
                Click(info, "m_UICoupleCtrl/m_searchCoupleRoot/m_btnSayLove");
                Assert.True(FramesUntil(() => info.transform.Find("m_UICoupleCtrl/m_searchCoupleRoot/m_scroll").gameObject.activeSelf));
                EngineLoop.Frame(0.05f);
                Click(info, "m_UICoupleCtrl/m_searchCoupleRoot/m_grid/m_targetTemp(Clone)/m_btnSayLove");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_express_love)));
                EngineLoop.Frame(0.05f);
                Click(UIManager.GetUIWnd(UIFlag.ui_express_love), "m_normalExpress");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_write_love_letter)));
                UIWndBase letter = UIManager.GetUIWnd(UIFlag.ui_write_love_letter);
                Enter(letter, "m_input", "Be mine");
                Click(letter, "m_btnConfirm");
                Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_write_love_letter)));

                GameMsg_S2C_ReceiveCoupleRequest received = other.Expect<GameMsg_S2C_ReceiveCoupleRequest>();
                Assert.Equal(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, received.m_nSenderID);
                Assert.Equal("Be mine", received.m_strContent);
                Assert.True(CSingleton<ClientCouple>.Singleton.Single);

                other.Send(new GameMsg_C2S_SendCoupleRequest { m_nTargetID = received.m_nSenderID, m_strContent = "Yes" });
                Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.CoupleId == otherID));
                Assert.Equal("Juliet", CSingleton<ClientCouple>.Singleton.CoupleName);
                Assert.Equal("Yes", CSingleton<ClientCouple>.Singleton.LoveLetters[0].m_strContent);
                Assert.Equal(received.m_nSenderID, other.Expect<GameMSG_S2C_PushCoupleInfo>().m_CoupleInfo.m_nMaleRoleID);

                // The couple tab, chosen again, shows the couple; its ring button leads an
                // unmarried couple to the marry lobby.
                Click(info, "m_TagManager/Info");
                Click(info, "m_TagManager/Couple");
                Assert.True(FramesUntil(() => info.transform.Find("m_UICoupleCtrl/m_coupleInfoRoot").gameObject.activeInHierarchy));
                EngineLoop.Frame(0.05f);
                Click(info, "m_UICoupleCtrl/m_coupleInfoRoot/m_addRing");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_lobby)));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void ACoupleOpensItsDiaryChecksInAndPostsAnEntryThatThePartnerReads()
        {
            ReachTheWorld("diary01");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "diary02", "Juliet"))
            {
                // The two are a couple on the server, as crossed letters make them.
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                System.Reflection.MethodInfo roleOf = typeof(GameServer.GameServer).GetMethod("RoleOf", flags);
                typeof(GameServer.GameServer).GetMethod("FormCouple", flags).Invoke(m_Server, new[] {
                    roleOf.Invoke(m_Server, new object[] { CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID }),
                    roleOf.Invoke(m_Server, new object[] { other.Role.m_nRoleID }) });
                Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.CoupleId == other.Role.m_nRoleID));

                // The couple tab's diary button opens the diary, empty; the check-in counts the day.
                Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnPersonalInfo");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
                UIWndBase info = UIManager.GetUIWnd(UIFlag.ui_personal_info_new);
                Click(info, "m_TagManager/Couple");
                Assert.True(FramesUntil(() => info.transform.Find("m_UICoupleCtrl/m_coupleInfoRoot").gameObject.activeInHierarchy));
                EngineLoop.Frame(0.05f);
                Click(info, "m_UICoupleCtrl/m_coupleInfoRoot/m_Diary");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_lover_diary)));
                UIWndBase diary = UIManager.GetUIWnd(UIFlag.ui_lover_diary);
                EngineLoop.Frame(0.05f);
                Click(diary, "btnCheckin");
                Assert.True(FramesUntil(() => diary.transform.Find("lblCheckinTips").GetComponent<UILabel>().text == Localization.Get("对方未签到")));
                Assert.Equal("1", diary.transform.Find("lblCheckinDays").GetComponent<UILabel>().text);
                Assert.Equal(1u, other.Expect<GameMsg_S2C_CoupleDiary_SynInfo>(m => m.m_diary.m_nCheckInCount > 0).m_diary.m_nCheckInCount);

                // An entry written, and confirmed in the question, is posted and listed.
                Click(diary, "btnWriteDiary");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_lover_diary_writing)));
                UIWndBase writing = UIManager.GetUIWnd(UIFlag.ui_lover_diary_writing);
                EngineLoop.Frame(0.05f);
                Enter(writing, "inputContent", "Our first dance");
                Click(writing, "m_BtnOk");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_lover_diary_tips)));
                Click(UIManager.GetUIWnd(UIFlag.ui_lover_diary_tips), "m_BtnOk");
                Assert.True(FramesUntil(() => diary.transform.Find("scrollView/Cells/Cell/lblContent").GetComponent<UILabel>().text == "Our first dance"));

                // The couple's diary holds it for the partner too.
                other.Send(new GameMsg_C2S_CoupleDiary_GetContent { m_nCoupleID = CSingleton<ClientCouple>.Singleton.CoupleInfo.m_nDBIndexID, m_nPage = 1 });
                ClientData.LoverDiaryContent entry = Assert.Single(other.Expect<GameMsg_S2C_CoupleDiary_GetContentRes>().m_listContent);
                Assert.Equal(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, entry.RoleID);
                Assert.Equal("Our first dance", entry.Content);
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void TheDiaryIsTheCouplesAndTakesOneCheckInAndOnePostADayFromEach()
        {
            using (OtherPlayer romeo = new OtherPlayer(m_Server.Port, "diary03", "Romeo", (byte)Sex_Type.Boy))
            using (OtherPlayer juliet = new OtherPlayer(m_Server.Port, "diary04", "Juliet"))
            {
                romeo.Send(new GameMsg_C2S_CoupleDiary_CheckIn());
                Assert.Equal(GameServer.GameServer.Code_NotCouple, romeo.Expect<GameMsg_S2C_CoupleDiary_CheckInRes>().m_nMsgCode);
                romeo.Send(new GameMsg_C2S_SendCoupleRequest { m_nTargetID = juliet.Role.m_nRoleID });
                juliet.Send(new GameMsg_C2S_SendCoupleRequest { m_nTargetID = romeo.Role.m_nRoleID });
                romeo.Expect<GameMSG_S2C_PushCoupleInfo>();

                // Each checks in once; the couple's day counts once.
                romeo.Send(new GameMsg_C2S_CoupleDiary_CheckIn());
                Assert.Equal(GameServer.GameServer.Code_OK, romeo.Expect<GameMsg_S2C_CoupleDiary_CheckInRes>().m_nMsgCode);
                romeo.Send(new GameMsg_C2S_CoupleDiary_CheckIn());
                Assert.Equal(GameServer.GameServer.Code_DiaryCheckedIn, romeo.Expect<GameMsg_S2C_CoupleDiary_CheckInRes>().m_nMsgCode);
                juliet.Send(new GameMsg_C2S_CoupleDiary_CheckIn());
                Assert.Equal(GameServer.GameServer.Code_OK, juliet.Expect<GameMsg_S2C_CoupleDiary_CheckInRes>().m_nMsgCode);
                CoupleDiary both = juliet.Expect<GameMsg_S2C_CoupleDiary_SynInfo>(m => m.m_diary.m_nFemaleCheckInTime != 0).m_diary;
                Assert.NotEqual(0u, both.m_nMaleCheckInTime);
                Assert.Equal(1u, both.m_nCheckInCount);

                romeo.Send(new GameMsg_C2S_CoupleDiary_Publish());
                Assert.Equal(1u, romeo.Expect<GameMsg_S2C_CoupleDiary_PublishRes>(m => m.m_nMsgCode == GameServer.GameServer.Code_OK).m_nPublishCount);
                romeo.Send(new GameMsg_C2S_CoupleDiary_Publish());
                Assert.Equal(GameServer.GameServer.Code_DiaryPostsUsed, romeo.Expect<GameMsg_S2C_CoupleDiary_PublishRes>().m_nMsgCode);
            }
        }

        [Fact]
        public void ACoupleReachesTheMarryLobbyWhoseCreateButtonAsksForARing()
        {
            ReachTheWorld("bride01");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "groom01", "Romeo"))
            {
                uint otherID = other.Role.m_nRoleID;
                other.Send(new GameMsg_C2S_SendCoupleRequest { m_nTargetID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, m_strContent = "Be mine" });
                Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.Single));
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_express_love, UIFlag.ui_personal_info_new, false, otherID);
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_express_love)));
                EngineLoop.Frame(0.05f);
                Click(UIManager.GetUIWnd(UIFlag.ui_express_love), "m_normalExpress");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_write_love_letter)));
                UIWndBase letter = UIManager.GetUIWnd(UIFlag.ui_write_love_letter);
                Enter(letter, "m_input", "Yes");
                Click(letter, "m_btnConfirm");
                Assert.True(FramesUntil(() => CSingleton<ClientCouple>.Singleton.CoupleId == otherID));

                CommonFunJump.Singleton.OpenMarrayLobby(UIFlag.ui_personal_info_new, UIFlag.ui_personal_info_new);
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_marry_lobby)));
                EngineLoop.Frame(0.05f);
                // The couple and its level hold; a new role wears no ring, so the lobby sends it to buy one.
                Click(UIManager.GetUIWnd(UIFlag.ui_marry_lobby), "btnCreateRoom");
                Transform box = Object.FindObjectOfType<UIRoot>().transform.Find("Camera/ui_messagebox");
                Assert.True(box.gameObject.activeSelf);
                Assert.Equal(Localization.Get("创建房间，需要佩戴戒指，是否前去购买？"), box.Find("Content").GetComponent<UILabel>().text);
                Assert.False(UIManager.IsUIShowing(UIFlag.ui_create_marry_room));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void AnInvitationIntoTheFamilyIsTakenFromTheChatBarAndBothFamiliesHoldIt()
        {
            ReachTheWorld("family01");
            uint self = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "family02", "Cousin"))
            {
                UI_FamilyWnd.CreateUI(self, true, null, UIFlag.ui_world);
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_family)));

                other.Send(new GameMsg_C2S_FamilyApplication { m_nRoleID = self });
                Assert.Equal(GameServer.GameServer.Code_OK, other.Expect<GameMsg_S2C_FamilyApplicationRes>().m_nMsgCode);
                // The chat bar's button shows once the invitation came; it asks whether to take it.
                Assert.True(FramesUntil(() => CSingleton<ClientFamily>.Singleton.HasApplicant));
                GameObject button = GameObject.Find("m_BtnRecvFamilyApply");
                Assert.True(UICamera.Click(button));
                UI_MessageBoxAcceptWnd box = Object.FindObjectOfType<UI_MessageBoxAcceptWnd>();
                Assert.True(UICamera.Click(box.transform.Find("m_BtnOK").gameObject));
                GameMsg_S2C_ProcessFamilyApplicationRes taken = other.Expect<GameMsg_S2C_ProcessFamilyApplicationRes>();
                Assert.True(taken.m_bAccept);
                Assert.Equal(self, taken.m_nRoleID);
                Assert.True(FramesUntil(() => CSingleton<ClientFamily>.Singleton.IsFamilyMember(other.Role.m_nRoleID)));
                Assert.False(button.activeSelf);
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// A family member's card shown for a VIP member, then for another one and for a member
        /// without VIP, keeps one badge by the name, at the member's level (none for the last).
        /// </summary>
        [Fact]
        public void AFamilyMembersCardShownAgainKeepsOneVipBadgeAtTheMembersLevel()
        {
            ReachTheWorld("family01");
            UI_FamilyMemberCard.CreateWnd(true, new ClientFamilyMember { roleID = 7, playerInfo = new FamilyMemberInfo { m_nRoleID = 7, m_strName = "Cousin", m_nVipLev = 3 } }, null, UIFlag.ui_family);
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_family_member_card)));
            Transform name = UIManager.GetUIWnd(UIFlag.ui_family_member_card).transform.Find("lblName");
            UIManager.HideUIWnd(UIFlag.ui_family_member_card);
            UI_FamilyMemberCard.CreateWnd(true, new ClientFamilyMember { roleID = 8, playerInfo = new FamilyMemberInfo { m_nRoleID = 8, m_strName = "Aunt", m_nVipLev = 9 } }, null, UIFlag.ui_family);
            UI_VIPIcon icon = Assert.Single(name.GetComponentsInChildren<UI_VIPIcon>());
            Assert.True(icon.transform.Find("m_texture_8_15").gameObject.activeSelf);
            UIManager.HideUIWnd(UIFlag.ui_family_member_card);
            UI_FamilyMemberCard.CreateWnd(true, new ClientFamilyMember { roleID = 9, playerInfo = new FamilyMemberInfo { m_nRoleID = 9, m_strName = "Uncle" } }, null, UIFlag.ui_family);
            icon = Assert.Single(name.GetComponentsInChildren<UI_VIPIcon>());
            Assert.False(icon.transform.Find("m_texture_1_7").gameObject.activeSelf || icon.transform.Find("m_texture_8_15").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void AGroupIsMadeItsRoomEnteredAndALeaderTakesInAPlayerWhoApplied()
        {
            ReachTheWorld("leader01");
            // The map's group building (open to a new role) shows the groups.
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Home/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_dance_regiment_list)));
            Click(UIManager.GetUIWnd(UIFlag.ui_dance_regiment_list), "btnCreate");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_dance_regiment)));
            UIWndBase create = UIManager.GetUIWnd(UIFlag.ui_create_dance_regiment);

            // A name is asked for before any request (once the price is seen to be affordable).
            Assert.True(FramesUntil(() => CSingleton<ClientPlayer>.Singleton.RoleInfo.GemCount >= GameServer.GameServer.GroupPrice));
            Click(create, "okBtn");
            Assert.Contains("Log [Tips] " + Localization.Get("DanceGroup_CreateName"), m_Log);
            Enter(create, "inPut", "Stars");
            Click(create, "okBtn");
            // The group's room is entered, the player alone in it, with its windows.
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_dance_regiment)));
            Assert.IsType<Room.DanceGroupRoom>(Common.AppInterface.RoomModule.GetRoom());
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_room_common));
            ClientDanceRegiment group = CSingleton<ClientDanceRegiment>.Singleton;
            Assert.True(FramesUntil(() => group.SelfDGName == "Stars"));

            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "member01", "Dancer"))
            {
                other.Send(new GameMsg_C2S_DanceGroup_GetList { m_nCount = 20 });
                DanceGroupListInfo listed = other.Expect<GameMsg_S2C_DanceGroup_GetListRes>().m_listInfo[0];
                Assert.Equal("Stars", listed.m_strName);
                other.Send(new GameMsg_C2S_DanceGroup_Apply { m_nDanceGroupID = listed.m_nDanceGroupID });
                Assert.Equal(GameServer.GameServer.Code_OK, other.Expect<GameMsg_S2C_DanceGroup_ApplyRes>().m_nMsgCode);

                // The room's group window shows the player who applied.
                Assert.True(FramesUntil(() => group.HavePlayersInAskList()));
                Assert.True(FramesUntil(() => GameObject.Find("btnAllow") != null));
                Assert.True(UICamera.Click(GameObject.Find("btnAllow")));
                Assert.Equal(2, other.Expect<GameMsg_S2C_DanceGroup_SyncInfo>(m => m.m_nGroupID == listed.m_nDanceGroupID).m_DanceGroupInfo.MemberList.Count);
                Assert.True(FramesUntil(() => group.CurrMemberCount == 2));
                Assert.False(group.HavePlayersInAskList());
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            // The room is left, as the next test starts outside one.
            Common.AppInterface.RoomModule.QuitRoom();
        }
    }
}
