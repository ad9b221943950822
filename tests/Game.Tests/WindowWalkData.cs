using System;
using System.Collections.Generic;
using System.Reflection;
using ClientData;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Game.Tests
{
    /// <summary>
    /// The data that a window's callers hand it when they open it (UIManager.ShowUISync's exData),
    /// for the windows that read one, by flag.
    /// </summary>
    static class WindowWalkData
    {
        public static readonly Dictionary<UIFlag, Func<object>> ExData = new Dictionary<UIFlag, Func<object>>
        {
            { UIFlag.ui_aquarium_other, () => new OtherRolerFish() },
            { UIFlag.ui_baby_action_card, () => Baby().m_nID },
            { UIFlag.ui_baby_bag, () => Baby().m_nID },
            { UIFlag.ui_baby_change_sex, () => Baby().m_nID },
            { UIFlag.ui_baby_data, () => Baby().m_nID },
            { UIFlag.ui_baby_embryo, () => Baby(BabyInfo.Stage.Unknow).m_nID },
            { UIFlag.ui_baby_feed, () => Baby().m_nID },
            { UIFlag.ui_baby_fix_name, () => Baby() },
            { UIFlag.ui_baby_mall, () => { Baby(); return null; } },
            // its callers hand it their own private PowerDetailData (type, sex, level)
            { UIFlag.ui_baby_power_detail, () => Activator.CreateInstance(typeof(UI_BabyPowerDetailWnd).GetNestedType("PowerDetailData", BindingFlags.NonPublic)) },
            { UIFlag.ui_baby_quick_action, () => Baby().m_nID },
            { UIFlag.ui_baby_study, () => Baby() },
            { UIFlag.ui_baby_study_tool, () => Baby().m_nID },
            { UIFlag.ui_baby_travel_prepare, () => Baby().m_nID },
            { UIFlag.ui_courtyard_order_help_playerList, () => new List<HomeFriendsInfo>() },
            { UIFlag.ui_courtyard_setpetname, () => new HomePetInfo() },
            { UIFlag.ui_courtyard_unlockshow, () => new UI_Courtyard_UnLockShow.UnLockData { itemList = new List<uint>() } },
            { UIFlag.ui_courtyard_warehouse_sell, () => new HomeHouseData { itemID = 1, count = 1 } },
            { UIFlag.ui_fish_info, () => ClientItemData.CreateItem(1, 1, 0) },
        };

        /// <summary>The player's child (or unborn baby) with its three abilities, as a reply hands it to
        /// ClientBaby.</summary>
        static BabyInfo Baby(BabyInfo.Stage stage = BabyInfo.Stage.Child)
        {
            BabyInfo baby = new BabyInfo { m_nID = 1, m_nStage = (byte)stage };
            foreach (EBabyAbilityType type in new[] { EBabyAbilityType.EBabyAbilityType_Language, EBabyAbilityType.EBabyAbilityType_Motion, EBabyAbilityType.EBabyAbilityType_DIY })
                baby.m_mapAbility[(byte)type] = new BabyAbility();
            CSingleton<ClientBaby>.Singleton.SetBaby(baby);
            return baby;
        }
    }
}
