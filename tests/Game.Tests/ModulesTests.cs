using System;
using System.IO;
using System.Reflection;
using ClientData;
using Common;
using Common.Messenger;
using Dance;
using Dance.MusicTool;
using Modules.UI;
using Room;
using UnityEngine;
using UnityGMClient.Network.Utility;
using UYooAsset;
using Xunit;
using YooAsset;

namespace Game.Tests
{
    /// <summary>
    /// The modules AppInterface hands out, as the program drives them: a dance on the small song
    /// under assets/ (AssetData/Music/test_song_asset), judged and scored by the bubble note
    /// controller, and a room entered and quit.
    /// </summary>
    public class ModulesTests : IDisposable
    {
        /// <summary>Loads through a package of the asset stand-in, as the asset manager's loader does.</summary>
        sealed class PackageLoader : YooAssetLoadAot
        {
            static ResourcePackage s_Package;

            public PackageLoader()
            {
                YooAssets.Initialize();
                if (s_Package == null)
                    s_Package = YooAssets.CreatePackage("ModulesTests");
            }

            public override void LoadAsync(string path, PackageType packagePype, Action<AssetOperationHandle> callback, bool askRetryOnFail = false)
            {
                s_Package.LoadAssetAsync<UnityEngine.Object>(path).Completed += callback;
            }

            public override void LoadSync(string path, PackageType packagePype, Action<AssetOperationHandle> callback, bool askRetryOnFail = false)
            {
                callback(s_Package.LoadAssetSync<UnityEngine.Object>(path));
            }

            public override void LoadSceneAsync(string path, PackageType packagePype, Action<SceneOperationHandle> callback, bool askRetryOnFail = false)
            {
                throw new NotSupportedException();
            }

            public override AllAssetsOperationHandle LoadAllSync<TObject>(string path, PackageType packagePype)
            {
                return s_Package.LoadAllAssetsSync<TObject>(path);
            }

            public override void UnloadAllAssets(PackageType package = PackageType.AllPackageType)
            {
                s_Package.UnloadUnusedAssets();
            }
        }

        const uint SelfId = 10001;
        const uint OtherId = 10002;
        const float FrameTime = 0.02f;

        readonly GameObject m_UIRoot;

        public ModulesTests()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "assets", "data")))
                dir = Path.GetDirectoryName(dir);
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dir, "assets"));
            YooAssetLoadAot.Single = new PackageLoader();
            m_UIRoot = new GameObject("UI Root", typeof(UIRoot));
            new GameObject("Camera", typeof(Camera), typeof(UICamera)).transform.SetParent(m_UIRoot.transform, false);
            // The settlement's coroutines run on the start's MonoBehaviour.
            GameDefine.Mono = m_UIRoot.GetComponent<UIRoot>();
            Config_t_system_config.Init();
            Config_t_music.Init();
            AudioManager.Init();
            // The role as the server's role data leaves it.
            typeof(ClientPlayer).GetField("m_RoleInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(CSingleton<ClientPlayer>.Singleton, new RoleInfoData { RoleID = SelfId });
            AppInterface.Start();
            Frames(2);
        }

        public void Dispose()
        {
            AppInterface.DanceModule.FinishDance();
            AppInterface.RoomModule.QuitRoom();
            UIManager.CleanAllWnd();
            UnityEngine.Object.DestroyImmediate(m_UIRoot);
        }

        /// <summary>Runs frames as the start does: the engine's, then the modules'.</summary>
        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.Frame(FrameTime);
                AppInterface.Update();
                AppInterface.LateUpdate();
            }
        }

        static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++)
                Frames(1);
            Assert.True(done());
        }

        /// <summary>The bubble of a beat on the dance window, still to be judged.</summary>
        static UI_SingleNote Bubble(int beat)
        {
            Transform panel = UIManager.GetUIWnd(UIFlag.ui_dance_bubble).transform.Find("panel");
            for (int i = 0; i < panel.childCount; i++)
            {
                Transform child = panel.GetChild(i);
                if (child.name != "UI_SingleNote" || !child.gameObject.activeSelf)
                    continue;
                UI_SingleNote note = child.GetComponent<UI_SingleNote>();
                if (note != null && !note.IsEnd && note.bubbleNote.Beat == beat)
                    return note;
            }
            return null;
        }

        /// <summary>Waits for the song to reach time, then taps the bubble of the beat.</summary>
        static UI_SingleNote TapAt(int beat, float time)
        {
            RunUntil(() => UI_SingleNote.SongTime >= time);
            UI_SingleNote note = Bubble(beat);
            // The player names it as the Nth bubble of the scene.
            int n = Array.IndexOf(Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "UI_SingleNote"), note.transform) + 1;
            Assert.True(UICamera.Click("UI_SingleNote#" + n));
            return note;
        }

        [Fact]
        public void ABubbleDanceJudgesItsNotesByTheirHitPointsAndScoresThem()
        {
            int score = -1, best = -1;
            Callback<int, int> onScore = (s, b) => { score = s; best = b; };
            Messenger<int, int>.AddListener("BubbleModeScoreChange", onScore);
            try
            {
                DanceParameter param = new DanceParameter { MusicID = 1, StageName = "TestStage", difficulty = 1 };
                param.DancePlayerDataList.Add(new RoomPlayerData { roleId = SelfId, modelIndex = 1 });
                AppInterface.DanceModule.StartDance(eDanceGameMode.Bubble, param);
                BubbleDance dance = Assert.IsType<BubbleDance>(AppInterface.DanceModule.DanceLogic);
                Assert.Equal(eDanceGameMode.Bubble, AppInterface.DanceModule.GetMode());

                // 120 BPM, two lead beats: the bubbles of beats 3 to 6 are hit at 1, 1.5, 2 and 2.5 s.
                Assert.Equal(eNoteJudgeLevel.Perfect, TapAt(3, 0.99f).ClickRank);
                Assert.Equal(eNoteJudgeLevel.Cool, TapAt(4, 1.35f).ClickRank);
                // Beats 5 and 6 are a critical run; the second is let go.
                Assert.Equal(eNoteJudgeLevel.Perfect, TapAt(5, 1.99f).ClickRank);
                RunUntil(() => AppInterface.DanceModule.IsDanceEnd);

                Assert.Equal(4, dance.TotalDanceRound);
                // A single note's 200 points at Perfect 100%, at Cool 50%, critical Perfect at 120%,
                // the miss nothing, and the run's bonus for its one critical hit 50 * 150%:
                // 200 + 100 + 240 + 75 = 615 of the best 200 + 200 + 240 + 240 + 50 * 2 * 150% = 1030.
                Assert.Equal(615, dance.Score);
                Assert.Equal(615, score);
                Assert.Equal(1030, best);
                Assert.Equal(2, dance.JudgeCounts[(int)eNoteJudgeLevel.Perfect]);
                Assert.Equal(1, dance.JudgeCounts[(int)eNoteJudgeLevel.Cool]);
                Assert.Equal(1, dance.JudgeCounts[(int)eNoteJudgeLevel.Miss]);
                // A Cool made it AC, the miss after it Finish.
                Assert.Equal(eDanceResult.Finish, dance.mineDanceResult);

                AppInterface.DanceModule.FinishDance();
                Assert.Null(AppInterface.DanceModule.DanceLogic);
                Assert.False(UIManager.IsUIShowing(UIFlag.ui_dance_bubble));
                Assert.Null(dance.Stage);
            }
            finally
            {
                Messenger<int, int>.RemoveListener("BubbleModeScoreChange", onScore);
            }
        }

        [Fact]
        public void ARoomEnteredStandsItsRolesOnItsStageAndQuittingLetsThemGo()
        {
            ClientRoomInfo info = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
            info.AllPlayer.Clear();
            info.AllPlayer.Add(new RoomPlayerData { roleId = SelfId, modelIndex = 1, rolePos = 0 });
            info.AllPlayer.Add(new RoomPlayerData { roleId = OtherId, modelIndex = 2, rolePos = 1 });

            AppInterface.RoomModule.EnterRoom(eRoomModel.Waite, new RoomParam { m_StageName = "TuShuGuan_New", isNeedLoadUI = false });
            RoomBase room = AppInterface.RoomModule.GetRoom();
            RunUntil(() => room.LocalPlayer != null && room.LocalPlayer.IsLoaded);

            Assert.IsType<WaiteRoom>(room);
            Assert.Equal(eRoomModel.Waite, room.EModel);
            Assert.True(RoomBase.IsInRoom);
            Assert.Same(room.LocalPlayer, AppInterface.RoomModule.RoomPlayer);
            Assert.Same(room.StageObject.transform, room.LocalPlayer.player.transform.parent);
            RoomPlayer other = room.GetRoomPlayer(OtherId);
            Assert.Same(other, room.RemotePlayers[OtherId]);
            // Places alternate either side of the middle.
            RunUntil(() => other.IsLoaded);
            Assert.Equal(-RoomBase.PlaceSpacing, other.player.transform.localPosition.x);

            // A role that comes in stands on the stage; one that leaves goes from it.
            Messenger<RoomPlayerData>.Broadcast(ClientRoom.str_NotifyEnterPlayer, new RoomPlayerData { roleId = 10003, modelIndex = 3, rolePos = 2 });
            Assert.NotNull(room.GetRoomPlayer(10003));
            Messenger<uint>.Broadcast(ClientRoom.str_NotifyQuitPlayerSuc, OtherId);
            Assert.Null(room.GetRoomPlayer(OtherId));
            Assert.False(room.RemotePlayers.ContainsKey(OtherId));

            Transform root = room.RoomRoot;
            AppInterface.RoomModule.QuitRoom();
            Frames(1);
            Assert.Null(AppInterface.RoomModule.GetRoom());
            Assert.False(RoomBase.IsInRoom);
            Assert.True(root == null);
        }
    }
}
