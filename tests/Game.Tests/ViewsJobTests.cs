using ClientData;
using Common;
using Dance;
using Modules.UI;
using Room;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the jobs from the world need of the views, the input and the sounds, through the player
    /// (the map's buildings, the society's tabs and the personal info's pages are met on the jobs'
    /// own paths: RoomsJobTests, SocialJobTests).
    /// </summary>
    public class ViewsJobTests : PlayerTests
    {
        [Fact]
        public void ABubbleDanceStartedAfterLoginLastsItsSongsLength()
        {
            ReachTheWorld("player01");
            DanceParameter param = new DanceParameter { MusicID = 1, StageName = "TestStage", difficulty = 1 };
            param.DancePlayerDataList.Add(new RoomPlayerData { roleId = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, modelIndex = 1 });
            float start = Time.time;
            AppInterface.DanceModule.StartDance(eDanceGameMode.Bubble, param);
            Assert.True(FramesUntil(() => AppInterface.DanceModule.IsDanceEnd));
            // The test song's row gives it 4 s, the length its placeholder sound plays for.
            Assert.InRange(Time.time - start, 4f, 4.5f);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }
    }
}

