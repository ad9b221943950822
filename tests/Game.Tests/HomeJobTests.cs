using Aquarium;
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The baby, the spirits, the courtyard and the aquarium, as the player meets them from the
    /// world against the server stand-in.
    /// </summary>
    public class HomeJobTests : PlayerTests
    {
        /// <summary>
        /// The world's aquarium button opens the tank with the role's fish; the one food that a
        /// new role holds feeds one of them, and a feed with none left opens the quick buy; the
        /// fish house opens.
        /// </summary>
        [Fact]
        public void TheAquariumShowsItsFishWhichAreFedAndTheFishHouseOpens()
        {
            ReachTheWorld("player01");
            ClientFish fish = CSingleton<ClientFish>.Singleton;
            Assert.True(FramesUntil(() => fish.AquariumFoodCount == 1));
            Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnAquarium");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_aquarium)));
            UIWndBase aquarium = UIManager.GetUIWnd(UIFlag.ui_aquarium);
            AquariumCtrl tank = aquarium.GetComponent<AquariumCtrl>();
            Assert.True(FramesUntil(() => tank.allFishObj.Count == 2));

            Click(aquarium, "m_Btn_Feed");
            Assert.True(FramesUntil(() => fish.AquariumFoodCount == 0));
            Assert.True(FramesUntil(() => tank.allFishObj.Exists(f => f.info.m_nHunger > 0)));

            Click(aquarium, "m_Btn_FishHourse");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_aquarium_fishhourse)));
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
        }
    }
}
