using System.Linq;
using ClientData;
using Common;
using Dance;
using Modules.UI;
using Room;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Rooms and the dance from the world, as the player meets them against the server stand-in:
    /// the dance hall's room made, its song set, danced, judged from touches, settled and left;
    /// then the refusals of the rooms that the client shows.
    /// </summary>
    public class RoomsJobTests : PlayerTests
    {
        /// <summary>From the world, a tap on the map's dance hall opens the room list.</summary>
        UIWndBase OpenTheDanceHall(string account)
        {
            ReachTheWorld(account);
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_select_room)));
            return UIManager.GetUIWnd(UIFlag.ui_select_room);
        }

        static string Text(UIWndBase wnd, string path)
        {
            return wnd.transform.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void ARoomMadeWithSong1AndTheBubbleModeIsDancedJudgedSettledAndLeftForTheWorld()
        {
            UIWndBase select = OpenTheDanceHall("player01");
            Click(select, "m_CreateRoomBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_room)));
            // The create window's first mode, the bubbles, is the one it sends.
            Click(UIManager.GetUIWnd(UIFlag.ui_create_room), "m_MakeSureBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_world) || UIManager.IsUIShowing(UIFlag.ui_select_room) || UIManager.IsUIShowing(UIFlag.ui_create_room));

            // The host picks song 1 on the set-room window.
            UIWndBase waite = UIManager.GetUIWnd(UIFlag.ui_waite_room);
            Click(waite, "m_SetRoomBtn");
            UIWndBase set = UIManager.GetUIWnd(UIFlag.ui_set_room);
            UI_Cell_SongItem song = set.GetComponentsInChildren<UI_Cell_SongItem>().First(c => c.currSongData != null && c.currSongData.musicConfig != null && c.currSongData.musicConfig.f_MusicId == 1);
            Assert.True(UICamera.Click(song.transform.Find("m_IconTex").gameObject));
            Click(set, "m_SureBtn");
            Assert.Equal("测试舞曲", Text(waite, "m_SongNameLbl"));
            Assert.Equal("Bubble", Text(waite, "m_ModeLbl"));

            Click(waite, "m_StartBtn");
            Assert.True(FramesUntil(() => UI_SingleNote.SongTime >= 0.99f));
            BubbleDance dance = Assert.IsType<BubbleDance>(AppInterface.DanceModule.DanceLogic);
            Assert.Null(AppInterface.RoomModule.GetRoom());

            // 120 BPM, two lead beats: beat 3's bubble is hit at 1 s, beat 4's, tapped now, 0.5 s early.
            UI_SingleNote[] notes = UIManager.GetUIWnd(UIFlag.ui_dance_bubble).GetComponentsInChildren<UI_SingleNote>();
            UI_SingleNote beat3 = notes.First(n => n.bubbleNote.Beat == 3), beat4 = notes.First(n => n.bubbleNote.Beat == 4);
            Assert.True(UICamera.Click(beat3.gameObject));
            Assert.True(UICamera.Click(beat4.gameObject));
            Assert.Equal(Dance.MusicTool.eNoteJudgeLevel.Perfect, beat3.ClickRank);
            Assert.Equal(Dance.MusicTool.eNoteJudgeLevel.Miss, beat4.ClickRank);

            // The other two go by; the settlement shows the 200 points of the one Perfect.
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_settlement)));
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_dance_bubble));
            UIWndBase settlement = UIManager.GetUIWnd(UIFlag.ui_settlement);
            Assert.Equal(200, dance.Score);
            // Its cells fill once the role's model has loaded.
            Assert.True(FramesUntil(() => Text(settlement, "m_DancersArray/m_ScoreLbl") == "200"));
            Assert.Equal("S.Perfect 1", Text(settlement, "m_DancersArray/s_perfectLbl"));
            Assert.Equal("Miss 3", Text(settlement, "m_DancersArray/missLbl"));
            Assert.Equal("1", Text(settlement, "m_DancersArray/m_labelRank"));

            // Back, which takes touches from the window's Start, goes to the room; leaving it, to the world.
            EngineLoop.Frame(0.05f);
            Click(settlement, "m_GoBackBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
            Assert.Null(AppInterface.DanceModule.DanceLogic);
            Assert.IsType<WaiteRoom>(AppInterface.RoomModule.GetRoom());
            Click(UIManager.GetUIWnd(UIFlag.ui_waite_room), "m_QuitBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_world)));
            Assert.Null(AppInterface.RoomModule.GetRoom());
            Assert.False(CSingleton<ClientRoom>.Singleton.CurrRoomInfo.isInRoom);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// Another player's room with a password: a wrong number is refused; a tap on the room's
        /// cell asks for the password, and a wrong one is refused; a quick join finds no room open
        /// to all and opens the create window.
        /// </summary>
        [Fact]
        public void TheRoomsRefusalsShowTheClientsMessages()
        {
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "player02", "Other"))
            {
                GameMsg_C2S_CreateRoom create = new GameMsg_C2S_CreateRoom();
                create.m_info = new CreateRoomInfo { m_strName = "Room", m_strPassword = "secret", m_nScene = 1, m_nMusicMode = (byte)eDanceGameMode.Bubble };
                other.Send(create);
                uint roomID = other.Expect<GameMsg_S2C_CreateRoomSuc>().m_RoomInfo.m_nRoomID;

                UIWndBase select = OpenTheDanceHall("player01");
                Click(select, "m_FindBtn");
                Enter(select, "searchRoomCtrl/m_Input", (roomID + 1).ToString());
                Click(select, "searchRoomCtrl/m_OkBtn");
                Assert.True(FramesUntil(() => m_Log.Contains("Log [Tips] EEnterRoomRes_NoRoom")));

                Assert.True(FramesUntil(() => Text(select, "Rooms/Room/m_RoomNum") == roomID.ToString("000")));
                Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/Rooms/Room#1/m_RoomBg"));
                GameObject password = select.transform.Find("m_UIRoomPwd").gameObject;
                Assert.True(FramesUntil(() => password.activeSelf));
                Enter(select, "m_UIRoomPwd/m_InputPwd", "secret0");
                Click(select, "m_UIRoomPwd/m_ConfirmBtn");
                Assert.True(FramesUntil(() => m_Log.Contains("Log [Tips] EEnterRoomRes_IncorrectPassword")));

                Click(select, "m_QuickJoin");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_room)));
                Assert.False(UIManager.IsUIShowing(UIFlag.ui_waite_room));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// Another player's room, entered from the room list: the host's start tells this player
        /// of the song, mode and stage, and both dance; this one's settlement lists the two, and
        /// back returns to the room.
        /// </summary>
        [Fact]
        public void ARoomEnteredFromTheListDancesWhenItsHostStarts()
        {
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "player02", "Other"))
            {
                other.Send(new GameMsg_C2S_CreateRoom { m_info = new CreateRoomInfo { m_strName = "Room", m_nScene = 1, m_nMusicMode = (byte)eDanceGameMode.Bubble } });
                other.Expect<GameMsg_S2C_CreateRoomSuc>();

                UIWndBase select = OpenTheDanceHall("player01");
                Assert.True(FramesUntil(() => select.transform.Find("Rooms/Room/m_RoomNum").GetComponent<UILabel>().text != ""));
                Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/Rooms/Room#1/m_RoomBg"));
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
                Assert.Equal("Bubble", Text(UIManager.GetUIWnd(UIFlag.ui_waite_room), "m_ModeLbl"));
                Assert.False(UIManager.GetUIWnd(UIFlag.ui_waite_room).transform.Find("m_StartBtn").gameObject.activeSelf);
                other.Expect<GameMsg_S2C_NotifyEnterPlayer>();

                other.Send(new GameMsg_C2S_RequestToStart { m_nMusicID = 1, m_nMusicMode = (byte)eDanceGameMode.Bubble });
                Assert.Equal(ERequestToStartRes.ERequestToStartRes_Success, other.Expect<GameMsg_S2C_RequestToStartRes>().m_nResult);
                Assert.True(FramesUntil(() => AppInterface.DanceModule.DanceLogic != null));
                BubbleDance dance = Assert.IsType<BubbleDance>(AppInterface.DanceModule.DanceLogic);
                Assert.Equal(1u, dance.Param.MusicID);
                Assert.Equal(2, dance.Param.DancePlayerDataList.Count);
                Assert.Contains(dance.Param.DancePlayerDataList, p => p.roleName == "Other");

                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_settlement)));
                Assert.Equal(2, dance.GetSettlement().listPlayer.Count);
                EngineLoop.Frame(0.05f);
                Click(UIManager.GetUIWnd(UIFlag.ui_settlement), "m_GoBackBtn");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
                Assert.Equal(2, AppInterface.RoomModule.GetRoom().RemotePlayers.Count + 1);
                Click(UIManager.GetUIWnd(UIFlag.ui_waite_room), "m_QuitBtn");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_world)));
            }
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>The personal info window's dance teaching starts the bubble guide dance on its song and stage.</summary>
        [Fact]
        public void TheDanceTeachingStartsTheBubbleGuideDance()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("m_BtnPersonalInfo"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click("UI Root/Camera/ui_personal_info_new/m_UISettingCtrl/m_SettingDanceTeach/m_btnBubble"));
            BubbleDanceGuide dance = Assert.IsType<BubbleDanceGuide>(AppInterface.DanceModule.DanceLogic);
            Assert.Equal(1u, dance.Param.MusicID);
            Assert.Equal("TuShuGuan_New", dance.Param.StageName);
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_settlement)));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            // The dance goes with the test, as the modules outlive it.
            AppInterface.DanceModule.FinishDance();
        }

        /// <summary>
        /// A star sign room made from the dance hall's star tab: its start shows the boss, whose
        /// countdown starts the room's dance against it.
        /// </summary>
        [Fact]
        public void AStarSignRoomsStartCountsDownToItsDance()
        {
            // The planetarium chooses the role's first star sign, the boss of its star sign rooms.
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Planetarium/Collider"));
            Assert.True(FramesUntil(() => CSingleton<ClientStarSign>.Singleton.CurrStarSignID == 1));
            Assert.True(UICamera.Click("UI Root/Camera/ui_constellation/m_top/BtnClose"));
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_select_room)));
            UIWndBase select = UIManager.GetUIWnd(UIFlag.ui_select_room);
            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/tagManager/m_Cell#2"));
            Click(select, "m_CreateRoomBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_room)));
            Click(UIManager.GetUIWnd(UIFlag.ui_create_room), "m_MakeSureBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_waite_room)));
            Assert.Equal(CreateRoomType.StarSignRoom, CSingleton<ClientRoom>.Singleton.CurrRoomInfo.roomType);
            Click(UIManager.GetUIWnd(UIFlag.ui_waite_room), "m_StartBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_star_sign_begin)));
            Assert.True(FramesUntil(() => AppInterface.DanceModule.DanceLogic != null));
            Assert.Equal(eDanceGameType.StarBoss, AppInterface.DanceModule.DanceLogic.Type);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
            // The dance and its room go with the test, as the modules outlive it.
            AppInterface.DanceModule.FinishDance();
            AppInterface.RoomModule.QuitRoom();
        }

        /// <summary>The star sign room's create window, closed and opened again, shows each open sign once.</summary>
        [Fact]
        public void AStarSignRoomsCreateWindowOpenedAgainShowsEachOpenSignOnce()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_select_room)));
            UIWndBase select = UIManager.GetUIWnd(UIFlag.ui_select_room);
            Assert.True(UICamera.Click("UI Root/Camera/ui_select_room/tagManager/m_Cell#2"));
            Click(select, "m_CreateRoomBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_room)));
            UIWndBase create = UIManager.GetUIWnd(UIFlag.ui_create_room);
            Click(create, "m_CancelBtn");
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_create_room));
            Click(select, "m_CreateRoomBtn");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_room)));
            // The one sign of the table, open as it follows none.
            Assert.Equal(1, create.transform.Find("starSignCellRoot").childCount);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The room list asked to make a room at once (as the start after login asks) opens the
        /// create window on the last home stage, the view on its cell: with no home stage, the
        /// one normal stage, where the view starts.
        /// </summary>
        [Fact]
        public void TheCreateWindowAskedForTheLastHomeStageShowsItsCell()
        {
            ReachTheWorld("player01");
            UIManager.ShowUISync(UIFlag.ui_select_room, UIFlag.ui_world, new UI_SelectRoomWnd.RoomExtendData { autoCreate = true });
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_room)));
            UIWndBase create = UIManager.GetUIWnd(UIFlag.ui_create_room);
            CreateRoomContentGrid grid = create.GetComponentInChildren<CreateRoomContentGrid>();
            Assert.Equal(1, grid.totalSceneCount);
            Assert.Equal(1u, grid.CurrSceneId);
            Assert.Equal(24f, create.transform.Find("m_ScrollView").localPosition.x);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }
    }
}
