using System.Linq;
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The idol, the starlight theatre, the constellation, the ranks and the personal info, from
    /// the world window as the player reaches them, against the server stand-in.
    /// </summary>
    public class IdolJobTests : PlayerTests
    {
        /// <summary>The texts of the window's labels, those that a blank list's layout culls too.</summary>
        static string[] Labels(Component wnd)
        {
            return wnd.GetComponentsInChildren<UILabel>(true).Select(l => l.text).ToArray();
        }

        /// <summary>The other player's group "Stars" is made; this player reaches the world and
        /// opens the idol entry from the map.</summary>
        UIWndBase OpenTheIdolEntryBesideStars(OtherPlayer other)
        {
            other.Send(new UnityGMClient.GameMsg_C2S_Idol_CreateGroup { m_strName = "Stars" });
            Assert.Equal(GameServer.GameServer.Code_OK, other.Expect<UnityGMClient.GameMsg_S2C_Idol_CreateGroupRes>().m_nMsgCode);
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceRegiment/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_entry)));
            return UIManager.GetUIWnd(UIFlag.ui_idol_entry);
        }

        /// <summary>The entry makes the group "Moon": its stage window opens.</summary>
        void MakeMoon(UIWndBase entry)
        {
            Click(entry, "m_btnCreate");
            Enter(entry, "m_inputName", "Moon");
            Click(entry, "m_btnDialogConfirm");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_combination)));
        }

        [Fact]
        public void TheRankListShowsTheRolesTheServerKeeps()
        {
            using var other = new OtherPlayer(m_Server.Port, "other01", "Lily");
            ReachTheWorld("player01");
            Click(UIManager.GetUIWnd(UIFlag.ui_world_up_button), "m_BtnRank");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_rank)));
            UIWndBase rank = UIManager.GetUIWnd(UIFlag.ui_rank);
            Assert.True(FramesUntil(() => Labels(rank).Contains("Lily")), string.Join(",", Labels(rank)));
            Assert.Contains(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName, Labels(rank));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>The role's gems, as spending or a recharge would leave them, and their push.</summary>
        void SetGems(uint gems)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            uint id = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            ((GameServer.GameServer.Role)typeof(GameServer.GameServer).GetMethod("RoleOf", flags).Invoke(m_Server, new object[] { id })).Gem = gems;
            object session = typeof(GameServer.GameServer).GetMethod("SessionOf", flags).Invoke(m_Server, new object[] { id });
            typeof(GameServer.GameServer).GetMethod("PushMoney", flags).Invoke(m_Server, new[] { session });
            Assert.True(FramesUntil(() => CSingleton<ClientPlayer>.Singleton.RoleInfo.GemCount == gems));
        }

        [Fact]
        public void TheSignatureAndANewNameShowOnThePersonalInfoPageAndTooFewGemsOpenTheRechargeTip()
        {
            ReachTheWorld("player01");
            Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnPersonalInfo");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_personal_info_new);
            UIInfoCtrl_Info info = wnd.GetComponentInChildren<UIInfoCtrl_Info>();
            // The player clears the input's placeholder text, and types the signature.
            info.transform.Find("m_SignInput").GetComponent<UIInput>().value = "";
            Assert.True(UICamera.Click(info.transform.Find("m_SignInput").gameObject));
            Assert.True(UICamera.Type("Dancing all night"));
            UICamera.Key(KeyCode.Return);
            Assert.True(FramesUntil(() => info.transform.Find("m_labelSign").GetComponent<UILabel>().text == "Dancing all night"));

            // A new name costs gems: with too few, the recharge tip opens and nothing is sent.
            SetGems(0);
            Assert.True(UICamera.Click(info.transform.Find("m_buttonChangeName").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_fix_name)));
            UIWndBase fix = UIManager.GetUIWnd(UIFlag.ui_fix_name);
            Enter(fix, "m_NewNickName", "Starlight");
            Click(fix, "m_ConfirmBtn");
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_rechrage_tips));
            UIManager.HideUIWnd(UIFlag.ui_rechrage_tips);

            SetGems(100);
            Click(fix, "m_ConfirmBtn");
            Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_fix_name)));
            Assert.Equal("Starlight", info.transform.Find("m_labelName").GetComponent<UILabel>().text);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void TheHandbookFromThePersonalInfoGoesBackThereFromItsAccessoriesPage()
        {
            ReachTheWorld("player01");
            Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnPersonalInfo");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
            Assert.True(UICamera.Click("m_SpriteGallery"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_illustration)));
            Click(UIManager.GetUIWnd(UIFlag.ui_illustration), "BtnAccessory");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_illaccessory)));
            Click(UIManager.GetUIWnd(UIFlag.ui_illaccessory), "BtnBack");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_illustration)));
            Click(UIManager.GetUIWnd(UIFlag.ui_illustration), "BtnBack");
            Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_illustration)));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_personal_info_new));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void AtThePlanetariumTheFirstSignIsChosenAndSandLightsItsStar()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Planetarium/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_constellation)));
            ClientStarSign signs = CSingleton<ClientStarSign>.Singleton;
            Assert.True(FramesUntil(() => signs.CurrStarSignID == 1));

            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_constellation);
            // The sign's one star, on the plate (not the plate's template).
            Assert.True(UICamera.Click(wnd.GetComponentsInChildren<UI_ConstellationStarWidget>().First(w => w.transform.parent.name == "m_starRoot").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_constellation_inject_sand)));
            UIWndBase inject = UIManager.GetUIWnd(UIFlag.ui_constellation_inject_sand);
            UILabel sand = inject.transform.Find("m_LabelStarCount").GetComponent<UILabel>();
            int held = int.Parse(sand.text);
            Assert.True(held >= 1);
            Click(inject, "m_BtnInject");
            Assert.True(FramesUntil(() => signs.GetStarData(1).IsFinished));
            Assert.Equal(1u, signs.GetStarData(1).CurrentCount);
            Assert.Equal((held - 1).ToString(), sand.text);
            // The lit star's rewards show; closed, the star is done and its window closes.
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_item_reward));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);
            Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_constellation_inject_sand)));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The planetarium closed and opened again still hears of the star its sand fills: the
        /// star shows lit once its rewards close.
        /// </summary>
        [Fact]
        public void AtThePlanetariumOpenedAgainAStarLitShowsLit()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Planetarium/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_constellation)));
            Assert.True(FramesUntil(() => CSingleton<ClientStarSign>.Singleton.CurrStarSignID == 1));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_constellation);
            Click(wnd, "m_top/BtnClose");
            Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_constellation)));
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Planetarium/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_constellation)));

            UI_ConstellationStarWidget star = wnd.GetComponentsInChildren<UI_ConstellationStarWidget>().First(w => w.transform.parent.name == "m_starRoot");
            Assert.True(UICamera.Click(star.gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_constellation_inject_sand)));
            Click(UIManager.GetUIWnd(UIFlag.ui_constellation_inject_sand), "m_BtnInject");
            Assert.True(FramesUntil(() => CSingleton<ClientStarSign>.Singleton.GetStarData(1).IsFinished));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);
            Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_constellation_inject_sand)));
            Assert.StartsWith("star_y_", star.GetComponent<UISprite>().spriteName);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void AnIdolGroupIsMadeAndListedWithItsMembersAndTheIdolRoadsCityEventIsEntered()
        {
            using var other = new OtherPlayer(m_Server.Port, "other01", "Lily");
            UIWndBase entry = OpenTheIdolEntryBesideStars(other);

            Click(entry, "m_btnShowGroupList");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_grouplist)));
            Assert.Contains("Stars", Labels(UIManager.GetUIWnd(UIFlag.ui_idol_grouplist)));
            Assert.Contains("1/4", Labels(UIManager.GetUIWnd(UIFlag.ui_idol_grouplist)));
            // A listed group's detail shows its members, and a member's info.
            UI_IdolGroupItem row = UIManager.GetUIWnd(UIFlag.ui_idol_grouplist).GetComponentsInChildren<UI_IdolGroupItem>().First();
            EngineLoop.Frame(0.05f); // the new row starts
            Assert.True(UICamera.Click(row.transform.Find("m_btnDetail").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_member)));
            UIWndBase member = UIManager.GetUIWnd(UIFlag.ui_idol_member);
            Assert.Contains("Stars", Labels(member));
            Assert.True(UICamera.Click(member.GetComponentsInChildren<UILabel>().First(l => l.text == "Lily").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_other_player_info_new)));
            UIManager.HideUIWnd(UIFlag.ui_other_player_info_new);
            UIManager.HideUIWnd(UIFlag.ui_idol_member);
            UIManager.HideUIWnd(UIFlag.ui_idol_grouplist);

            // A group of one's own: its stage window opens.
            MakeMoon(entry);
            Assert.True(CSingleton<ClientIdol>.Singleton.IsHadGroup);
            Assert.Equal("Moon", CSingleton<ClientIdol>.Singleton.groupInfo.groupName);

            // On the idol road, the first city's event is entered: its wait room is made, with its windows.
            Click(UIManager.GetUIWnd(UIFlag.ui_idol_combination), "m_btnRoad");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_road)));
            UIWndBase road = UIManager.GetUIWnd(UIFlag.ui_idol_road);
            Assert.True(UICamera.Click(road.GetComponentsInChildren<CityItem>()[0].gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_cityevent)));
            Click(UIManager.GetUIWnd(UIFlag.ui_idol_cityevent), "BtnStart");
            Assert.True(FramesUntil(() => Common.AppInterface.RoomModule.GetRoom() is Room.IdolWaitRoom));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
            Assert.Equal(GameServer.GameServer.IdolRoadEnergy - 1, CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_nLeftPoint);
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_idol_road) || UIManager.IsUIShowing(UIFlag.ui_idol_cityevent));

            // The event's song (t_idolroad_event's row 11: song 1, the bubbles) is the room's; its
            // host, alone, dances it as the road's dance, settled with the calls made.
            UIWndBase waite = UIManager.GetUIWnd(UIFlag.ui_waite_room);
            Assert.Equal("IdolBubble", waite.transform.Find("m_ModeLbl").GetComponent<UILabel>().text);
            Click(waite, "m_StartBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_dance_bubble)));
            Assert.Equal(Dance.eDanceGameType.IdolRoadDance, Common.AppInterface.DanceModule.DanceLogic.Type);
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_settlement)));
            UIWndBase settlement = UIManager.GetUIWnd(UIFlag.ui_settlement);
            Assert.True(FramesUntil(() => Labels(settlement).Contains(string.Format(Localization.Get("IdolCallCount"), 0))));
            EngineLoop.Frame(0.05f);
            Click(settlement, "m_GoBackBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
            Assert.IsType<Room.IdolWaitRoom>(Common.AppInterface.RoomModule.GetRoom());
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void TheGroupsStageOpensTheCompeteWithTheServersGroupsRankedAndARankedGroupsMembers()
        {
            using var other = new OtherPlayer(m_Server.Port, "other01", "Lily");
            UIWndBase entry = OpenTheIdolEntryBesideStars(other);
            MakeMoon(entry);

            Click(UIManager.GetUIWnd(UIFlag.ui_idol_combination), "m_btnCompete");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_compete)));
            UIWndBase compete = UIManager.GetUIWnd(UIFlag.ui_idol_compete);
            Assert.True(FramesUntil(() => Labels(compete).Contains("Moon")));
            Assert.Contains("Stars", Labels(compete));
            Assert.Equal(IdolCompeteType.Compete, CSingleton<ClientIdol>.Singleton.competeType);
            Assert.True(CSingleton<ClientIdol>.Singleton.isJoinCompete);
            // A ranked group's logo asks the server for the group: its members show.
            UI_IdolRankItem stars = compete.GetComponentsInChildren<UI_IdolRankItem>().First(r => Labels(r).Contains("Stars"));
            EngineLoop.Frame(0.05f); // the new rows start
            Assert.True(UICamera.Click(stars.GetComponentInChildren<UITexture>().gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_member)));
            Assert.Contains("Lily", Labels(UIManager.GetUIWnd(UIFlag.ui_idol_member)));
            UIManager.HideUIWnd(UIFlag.ui_idol_member);

            // The compete's song (t_teambattle_music's row of its stage) is started: the server agrees.
            UI_IdolSoundItem song = compete.GetComponentsInChildren<UI_IdolSoundItem>().Single();
            Assert.Contains("测试舞曲", Labels(song));
            Assert.True(UICamera.Click(song.transform.Find("m_btnStart").gameObject));
            Assert.True(FramesUntil(() => m_Log.ToArray().Any(l => l.Contains("MSG_S2C_Idol_StartCompeteRes"))));
            Assert.DoesNotContain(m_Log.ToArray(), l => l.StartsWith("Exception"));
        }

        [Fact]
        public void TheThroneButtonOpensTheThroneWithNoChampionYet()
        {
            ReachTheWorld("player01");
            Click(UIManager.GetUIWnd(UIFlag.ui_world_up_button), "m_BtnIdolThrone");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_idol_throne)));
            Assert.True(FramesUntil(() => CSingleton<ClientIdol>.Singleton.throneInfo != null));
            UIWndBase throne = UIManager.GetUIWnd(UIFlag.ui_idol_throne);
            Assert.True(FramesUntil(() => Labels(throne).Contains(Localization.Get("本周未产生冠军组合"))));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The other player's friend request is taken, then the theatre opens from the map on its
        /// first theme's albums.
        /// </summary>
        UIWndBase OpenTheTheatresAlbumsWithAFriend(OtherPlayer other)
        {
            ReachTheWorld("player01");
            other.Send(new UnityGMClient.GameMsg_C2S_FriendApply { m_listRoleID = { CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID } });
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_friend_apply_box)));
            Click(UIManager.GetUIWnd(UIFlag.ui_friend_apply_box), "okBtn");
            Assert.True(FramesUntil(() => CSingleton<ClientFriend>.Singleton.IsFriend(other.Role.m_nRoleID)));
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Theatre/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_starlight_theatre)));
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre);
            Click(wnd, "m_themesWidget/Theme/m_button");
            return wnd;
        }

        [Fact]
        public void TheTheatresFirstSongIsDancedWithAFriendFromItsAlbumAndSettledWithItsAward()
        {
            using var other = new OtherPlayer(m_Server.Port, "other01", "Lily");
            UIWndBase wnd = OpenTheTheatresAlbumsWithAFriend(other);
            Assert.True(wnd.GetComponentInChildren<UI_StarlightTheatreAlbumsWidget>().gameObject.activeInHierarchy);
            Assert.True(FramesUntil(() => !wnd.GetComponentInChildren<UI_StarlightTheatreThemesWidget>(true).gameObject.activeInHierarchy));
            // The row starts on its first album, the selected one: the gift button shows its
            // reward, out of reach with no stars; a click on the album opens its songs.
            UI_StarlightTheatreAlbumWidget album = wnd.GetComponentsInChildren<UI_StarlightTheatreAlbumWidget>().First();
            EngineLoop.Frame(0.05f);
            Click(wnd, "m_albumsWidget/m_buttonGift");
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_reward));
            Assert.Contains("[ffae20]S[-] [554d43](0/3)[-]", Labels(UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_reward)));
            UIManager.HideUIWnd(UIFlag.ui_starlight_theatre_reward);
            Assert.True(UICamera.Click(album.transform.Find("m_button").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_song)));

            // The song's info: the friend takes a co-singer's seat; the start dances the song in
            // the theatre's bubble mode.
            UIWndBase songs = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_song);
            Assert.True(FramesUntil(() => songs.GetComponentsInChildren<UI_StarlightTheatreSongWidget>().Any(w => w.transform.parent.name == "m_grid")));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(songs.GetComponentsInChildren<UI_StarlightTheatreSongWidget>().First(w => w.transform.parent.name == "m_grid").transform.Find("m_buttonObj").gameObject));
            Assert.True(UICamera.Click("UI Root/Camera/ui_starlight_theatre_song/m_songInfoWidget/Seats/Seat#2/m_button"));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_request_friend));
            UIWndBase friends = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_request_friend);
            EngineLoop.Frame(0.05f);
            Click(friends, "m_grid/m_widgetTemp/m_button");
            Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_request_friend)));
            Click(songs, "m_songInfoWidget/m_buttonStart");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_dance)));
            Assert.IsType<Dance.StarlightTheatreDance>(Common.AppInterface.DanceModule.DanceLogic);

            // Both bubbles are hit on their beats (1 s and 1.5 s): the song is won, and its award shows.
            Assert.True(FramesUntil(() => UI_SingleNote.SongTime >= 0.99f));
            UI_SingleNote[] notes = UIManager.GetUIWnd(UIFlag.ui_dance_bubble).GetComponentsInChildren<UI_SingleNote>();
            Assert.True(UICamera.Click(notes.First(n => n.bubbleNote.Beat == 3).gameObject));
            Assert.True(FramesUntil(() => UI_SingleNote.SongTime >= 1.49f));
            Assert.True(UICamera.Click(notes.First(n => n.bubbleNote.Beat == 4).gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_settlement)));
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_dance));
            UIWndBase settlement = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_settlement);
            Assert.Equal(Common.AppInterface.DanceModule.DanceLogic.Score.ToString(), settlement.transform.Find("m_labelScore").GetComponent<UILabel>().text);
            Assert.Contains("Lily", Labels(settlement));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_item_reward));
            UIManager.HideUIWnd(UIFlag.ui_item_reward);

            // Closed (it takes touches from its Start), the settlement goes back to the album's songs.
            EngineLoop.Frame(0.05f);
            Click(settlement, "m_buttonClose");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_song)));
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_settlement));
            Assert.Null(Common.AppInterface.DanceModule.DanceLogic);

            // The way back: the songs close on the album list that their album click left off the
            // screen, with the world under it; the theatre closes to the themes, then to the world.
            Click(songs, "m_buttonClose");
            Assert.True(wnd.gameObject.activeSelf && wnd.GetComponentInChildren<UI_StarlightTheatreAlbumsWidget>() != null);
            Click(wnd, "m_buttonClose");
            Assert.True(wnd.GetComponentInChildren<UI_StarlightTheatreThemesWidget>() != null);
            Click(wnd, "m_buttonClose");
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_starlight_theatre));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_world) && UIManager.GetUIWnd(UIFlag.ui_world).gameObject.activeInHierarchy);
            Assert.DoesNotContain(m_Log.ToArray(), l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// A co-singer's seat asked again, after its friend list was closed, lists the friend once.
        /// </summary>
        [Fact]
        public void TheTheatresFriendListAskedAgainListsTheFriendOnce()
        {
            using var other = new OtherPlayer(m_Server.Port, "other01", "Lily");
            UIWndBase wnd = OpenTheTheatresAlbumsWithAFriend(other);
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(wnd.GetComponentsInChildren<UI_StarlightTheatreAlbumWidget>().First().transform.Find("m_button").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_song)));
            UIWndBase songs = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_song);
            Assert.True(FramesUntil(() => songs.GetComponentsInChildren<UI_StarlightTheatreSongWidget>().Any(w => w.transform.parent.name == "m_grid")));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(songs.GetComponentsInChildren<UI_StarlightTheatreSongWidget>().First(w => w.transform.parent.name == "m_grid").transform.Find("m_buttonObj").gameObject));
            for (int i = 0; i < 2; i++)
            {
                Assert.True(UICamera.Click("UI Root/Camera/ui_starlight_theatre_song/m_songInfoWidget/Seats/Seat#2/m_button"));
                UIWndBase friends = UIManager.GetUIWnd(UIFlag.ui_starlight_theatre_request_friend);
                EngineLoop.Frame(0.05f);
                Assert.Single(Labels(friends), t => t.StartsWith("Lily"));
                Click(friends, "m_btnClose");
                Assert.True(FramesUntil(() => !UIManager.IsUIShowing(UIFlag.ui_starlight_theatre_request_friend)));
                EngineLoop.Frame(0.05f);
            }
            Assert.DoesNotContain(m_Log.ToArray(), l => l.StartsWith("Exception"));
        }
    }
}
