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
    /// <summary>What the jobs from the world need of the views, the input and the sounds, through the player.</summary>
    public class ViewsJobTests : PlayerTests
    {
        [Fact]
        public void ATapOnTheDanceHallOpensTheRoomList()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/DanceHall/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_select_room)));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void TheSocietysSecondTabShowsWhenClicked()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("WorldMap2(Clone)/City/Buildings/Socity/Collider"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_society)));
            // Its tabs start on the next frame.
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click("UI Root/Camera/ui_society/Tags/m_Tags#2"));
            EngineLoop.Frame(0.05f);
            Transform society = UIManager.GetUIWnd(UIFlag.ui_society).transform;
            Assert.True(society.Find("m_SocietyMakingFriend/m_Root").gameObject.activeSelf);
            Assert.False(society.Find("m_SocietyFriend/m_Root").gameObject.activeSelf);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void ThePersonalInfoWindowOpensFromTheWorld()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click("m_BtnPersonalInfo"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
            for (int i = 0; i < 5; i++)
                EngineLoop.Frame(0.05f);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void ABubbleDanceStartedAfterLoginLastsItsSongsLength()
        {
            ReachTheWorld("player01");
            DanceParameter param = new DanceParameter { MusicID = 1, StageName = "TestStage", difficulty = 1 };
            param.DancePlayerDataList.Add(new RoomPlayerData { roleId = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, modelIndex = 1 });
            float start = Time.time;
            AppInterface.DanceModule.StartDance(eDanceGameMode.Bubble, param);
            Assert.True(FramesUntil(() => AppInterface.DanceModule.IsDanceEnd));
            // The test song's row gives it 4 s; the music no longer loops after the login.
            Assert.InRange(Time.time - start, 4f, 4.5f);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }
    }
}

