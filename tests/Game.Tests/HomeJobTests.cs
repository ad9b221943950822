using System.Reflection;
using Aquarium;
using ClientData;
using Common;
using Modules.UI;
using UnityEngine;
using UnityGMClient;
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
        static GameObject Field(object owner, string name)
        {
            object value = owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            return value as GameObject ?? ((Component)value).gameObject;
        }

        /// <summary>
        /// A couple's baby house shows their unborn baby; the embryo window's born button, once
        /// confirmed, has it born; its quick action window feeds it and sends it travelling.
        /// </summary>
        [Fact]
        public void ACouplesBabyIsBornFedAndSentTravelling()
        {
            ReachTheWorld("baby01");
            using (OtherPlayer other = new OtherPlayer(m_Server.Port, "baby02", "Partner"))
            {
                UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_express_love, UIFlag.ui_personal_info_new, false, other.Role.m_nRoleID);
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_express_love)));
                EngineLoop.Frame(0.05f);
                Click(UIManager.GetUIWnd(UIFlag.ui_express_love), "m_normalExpress");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_write_love_letter)));
                Enter(UIManager.GetUIWnd(UIFlag.ui_write_love_letter), "m_input", "Be mine");
                Click(UIManager.GetUIWnd(UIFlag.ui_write_love_letter), "m_btnConfirm");
                other.Send(new GameMsg_C2S_SendCoupleRequest { m_nTargetID = other.Expect<GameMsg_S2C_ReceiveCoupleRequest>().m_nSenderID, m_strContent = "Yes" });
                Assert.True(FramesUntil(() => !CSingleton<ClientCouple>.Singleton.Single));
            }
            ClientBaby babies = CSingleton<ClientBaby>.Singleton;
            Assert.True(FramesUntil(() => babies.Babies.Count == 1));
            Assert.True(UICamera.Click(GameObject.Find("WorldMap2(Clone)/City/Buildings/BabyHouse/Collider")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_house)));
            UIWndBase house = UIManager.GetUIWnd(UIFlag.ui_baby_house);
            GameObject baby = ((System.Collections.Generic.List<UILabel>)house.GetType().GetField("m_babyItems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(house))[0].gameObject;
            Assert.True(UICamera.Click(baby));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_embryo)));
            EngineLoop.Frame(0.05f);
            Click(UIManager.GetUIWnd(UIFlag.ui_baby_embryo), "m_btnBorn");
            Assert.True(UICamera.Click(GameObject.Find("BtnOK")));
            Assert.True(FramesUntil(() => babies.Babies[0].EnumStage != BabyInfo.Stage.Unknow));

            Assert.True(UICamera.Click(baby));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_quick_action)));
            // The newborn's food, fed, makes the baby a child.
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(GameObject.Find("Feed").transform.Find("m_button").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_feed)));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(System.Array.FindLast(UIManager.GetUIWnd(UIFlag.ui_baby_feed).GetComponentsInChildren<UI_BabyFeedItem>(), c => true).gameObject));
            Assert.True(FramesUntil(() => babies.Babies[0].EnumStage == BabyInfo.Stage.Child));

            // The child travels with the other food as its provisions.
            Assert.True(UICamera.Click(baby));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_quick_action)));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(GameObject.Find("Travel").transform.Find("m_button").gameObject));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_travel_prepare)));
            EngineLoop.Frame(0.05f);
            UIWndBase travel = UIManager.GetUIWnd(UIFlag.ui_baby_travel_prepare);
            Assert.True(UICamera.Click(Field(Field(travel, "m_foodCell").GetComponent<UI_Cell_Baby_TravelAddTool>(), "m_addBtn")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_baby_show_item) && Object.FindObjectOfType<UI_Baby_Item>() != null));
            EngineLoop.Frame(0.05f);
            Assert.True(UICamera.Click(Object.FindObjectOfType<UI_Baby_Item>().gameObject));
            Click(travel, "m_travelBtn");
            Assert.True(FramesUntil(() => babies.Babies[0].isTravel));
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
        }

        /// <summary>
        /// The map's elven town enters the spirit city with the player in it; the hatch coin that a
        /// new role holds hatches a spirit, which the quick carry window carries, and the room's
        /// first skill button starts its skill.
        /// </summary>
        [Fact]
        public void TheSpiritCityIsEnteredAndASpiritHatchedCarriedAndItsSkillUsed()
        {
            ReachTheWorld("player01");
            ClientSpirit spirits = CSingleton<ClientSpirit>.Singleton;
            Assert.True(UICamera.Click(GameObject.Find("WorldMap2(Clone)/City/Buildings/ElvenTown/Collider")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit)));
            Assert.NotNull(AppInterface.RoomModule.RoomPlayer);
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_world));

            Click(UIManager.GetUIWnd(UIFlag.ui_spirit), "btnIncubate");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit_hatch_eggs)));
            // The window adds its pools' cells as it starts, after its cell's template.
            UIWndBase hatch = UIManager.GetUIWnd(UIFlag.ui_spirit_hatch_eggs);
            Assert.True(FramesUntil(() => hatch.GetComponentsInChildren<UI_Cell_SpiritHatchPool>().Length > 1));
            UI_Cell_SpiritHatchPool pool = System.Array.FindLast(hatch.GetComponentsInChildren<UI_Cell_SpiritHatchPool>(), c => true);
            Assert.True(UICamera.Click(Field(pool, "btn_HatchOne")));
            Assert.True(FramesUntil(() => spirits.GetAllOwnedSpiritList().Count == 1));

            UIWndBase room = UIManager.GetUIWnd(UIFlag.ui_room_common);
            Assert.True(UICamera.Click(Field(room, "btnQuickCarry")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit_quick_carry)));
            UI_Cell_QuickCarry cell = UIManager.GetUIWnd(UIFlag.ui_spirit_quick_carry).transform.Find("List/Cell").GetComponent<UI_Cell_QuickCarry>();
            Assert.True(UICamera.Click(Field(cell, "btnCarry")));
            Assert.True(FramesUntil(() => spirits.LeadingSpirit != null));

            UISprite[] skills = (UISprite[])room.GetType().GetField("btnSpiritSkill", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(room);
            Assert.True(UICamera.Click(skills[0].gameObject));
            Assert.True(FramesUntil(() => spirits.SpriteIsUseSkillByType(eSpiritSkillType.Zoarium)));
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
            // The next test starts outside a room, as a fresh process does.
            AppInterface.RoomModule.QuitRoom();
        }

        /// <summary>
        /// The hatch window, closed back to the spirit window and opened again, shows its
        /// background again.
        /// </summary>
        [Fact]
        public void TheHatchWindowOpenedAgainShowsItsBackground()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click(GameObject.Find("WorldMap2(Clone)/City/Buildings/ElvenTown/Collider")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit)));
            Click(UIManager.GetUIWnd(UIFlag.ui_spirit), "btnIncubate");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit_hatch_eggs)));
            UIWndBase hatch = UIManager.GetUIWnd(UIFlag.ui_spirit_hatch_eggs);
            UITexture bg = Field(hatch, "bgTexture").GetComponent<UITexture>();
            Assert.True(FramesUntil(() => bg.mainTexture != null));

            Assert.True(UICamera.Click(Field(hatch, "btnClose")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit)));
            Click(UIManager.GetUIWnd(UIFlag.ui_spirit), "btnIncubate");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_spirit_hatch_eggs)));
            Assert.True(FramesUntil(() => bg.mainTexture != null));
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
            AppInterface.RoomModule.QuitRoom();
        }

        /// <summary>
        /// The map's courtyard enters the own courtyard with its main window; its pet window shows
        /// the courtyard's pet at the first place.
        /// </summary>
        [Fact]
        public void TheOwnCourtyardIsEnteredAndAPetShown()
        {
            ReachTheWorld("player01");
            Assert.True(UICamera.Click(GameObject.Find("WorldMap2(Clone)/City/Buildings/Courtyard/Collider")));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_courtyard_external_main)));
            Assert.NotNull(AppInterface.RoomModule.RoomPlayer);
            ClientCourtyard court = CSingleton<ClientCourtyard>.Singleton;
            Assert.Equal(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, court.CurHomeID);

            Click(UIManager.GetUIWnd(UIFlag.ui_courtyard_external_main), "m_BtnPet");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_courtyard_pet)));
            UIWndBase pets = UIManager.GetUIWnd(UIFlag.ui_courtyard_pet);
            Assert.True(UICamera.Click(Field(pets, "Button1")));
            Assert.True(UICamera.Click(Field(pets.transform.Find("List/Cell").GetComponent<HomePetItemCtrl>(), "m_BtnShow")));
            Assert.True(FramesUntil(() => court.CurHomeInfo.m_mapShowPetType.ContainsKey(0)));
            Assert.Equal(1u, court.CurHomeInfo.m_mapShowPetType[0]);
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
            AppInterface.RoomModule.QuitRoom();
        }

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
            // Past the feed's cooldown, a feed with no food left opens the quick buy for it.
            for (int i = 0; i < 40; i++)
                EngineLoop.Frame(0.05f);
            Click(aquarium, "m_Btn_Feed");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_quick_buy)));
            UIManager.HideUIWnd(UIFlag.ui_quick_buy);

            Click(aquarium, "m_Btn_FishHourse");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_aquarium_fishhourse)));
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
        }

        /// <summary>
        /// The aquarium's extend window, closed, opens again as it did the first time: one room
        /// chosen, at its one stone, of the ten that the tank may grow by.
        /// </summary>
        [Fact]
        public void TheAquariumsExtendWindowOpensAgainAsAtFirst()
        {
            ReachTheWorld("player01");
            Click(UIManager.GetUIWnd(UIFlag.ui_world), "m_BtnAquarium");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_aquarium)));
            UIWndBase aquarium = UIManager.GetUIWnd(UIFlag.ui_aquarium);
            Assert.True(FramesUntil(() => aquarium.GetComponent<AquariumCtrl>().allFishObj.Count == 2));
            for (int i = 0; i < 2; i++)
            {
                Click(aquarium, "m_Btn_AddCap");
                Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_aquarium_extend)));
                EngineLoop.Frame(0.05f);
                UIWndBase extend = UIManager.GetUIWnd(UIFlag.ui_aquarium_extend);
                Assert.Equal("1/10", extend.transform.Find("m_AddNum").GetComponent<UILabel>().text);
                Assert.EndsWith("/[-][FF0000FF]1[-]", extend.transform.Find("m_MaterialNum_1").GetComponent<UILabel>().text);
                Click(extend, "m_Btn_Chancel");
                Assert.False(UIManager.IsUIShowing(UIFlag.ui_aquarium_extend));
            }
            Assert.Null(m_Log.Find(l => l.StartsWith("Exception")));
        }
    }
}
