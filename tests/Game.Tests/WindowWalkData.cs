using System;
using System.Collections.Generic;
using System.Reflection;
using ClientData;
using Common;
using Dance;
using Dance.MusicTool;
using Modules.UI;
using Room;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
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
            { UIFlag.ui_achievement_event, () => new Item_t_achievement() },
            { UIFlag.ui_actioncard, () => ClientPlayer.Singleton.RoleInfo.RoleID },
            { UIFlag.ui_ad_pray, () => new AdDataInfo { m_AdConfig = new AdInfoConfigData() } },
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
            { UIFlag.ui_baby_power_detail, () => Nested(typeof(UI_BabyPowerDetailWnd), "PowerDetailData") },
            { UIFlag.ui_baby_quick_action, () => Baby().m_nID },
            { UIFlag.ui_baby_study, () => Baby() },
            { UIFlag.ui_baby_study_tool, () => Baby().m_nID },
            { UIFlag.ui_baby_travel_prepare, () => Baby().m_nID },
            { UIFlag.ui_bag_resolve, () => ShowResolvePwdType.Set },
            { UIFlag.ui_blind_box_buy, () => new BliendBuyExtend { m_SeriesID = 1 } },
            { UIFlag.ui_bubble_info, () => BubbleInfoData.CreateBubbleInfoData(new Item_t_beautify_bubble(), 0) },
            { UIFlag.ui_buy_gold, () => (int)MallCurrencyType.MallCurrencyType_Point },
            { UIFlag.ui_casual_battle_role, () => Reply(new GameMsg_S2C_PVP_SyncTeamInfo(), true) },
            { UIFlag.ui_casual_battle_settlement, () => Dancing(new SettlementInfo()) },
            { UIFlag.ui_change_name, () => new FriendInfo() },
            { UIFlag.ui_change_star_sign_boss, StarSignRoom },
            { UIFlag.ui_chat_player_board, () => 1u },
            { UIFlag.ui_come_across_res, () => (int)EMeetRes.EMeetRes_BeFriend },
            { UIFlag.ui_confirm_buy_coin, () => Config_t_consume.eConsumeItemType.SpriteHatchCoin },
            { UIFlag.ui_confirm_buy_posture, () => new Item_t_animation_card { f_item = 1 } },
            { UIFlag.ui_constellation_boss_info, () => Config_t_star_sign.Singleton.Array[0].f_BossID },
            { UIFlag.ui_constellation_inject_sand, () => new UI_ConstellationInjectSandWnd.Content { StarID = ClientStarSign.Singleton.ListAllSign[0].Stars[0].ID, CanClick = true } },
            { UIFlag.ui_courtyard_order_help_playerList, () => new List<HomeFriendsInfo>() },
            { UIFlag.ui_courtyard_setpetname, () => new HomePetInfo() },
            { UIFlag.ui_courtyard_unlockshow, () => new UI_Courtyard_UnLockShow.UnLockData { itemList = new List<uint>() } },
            { UIFlag.ui_courtyard_warehouse_sell, () => new HomeHouseData { itemID = 1, count = 1 } },
            { UIFlag.ui_create_room, () => new UI_CreateRoomWnd.Payload { createRoomType = CreateRoomType.Normal } },
            { UIFlag.ui_createrole_reward, () => new List<RewardItemElem>() },
            { UIFlag.ui_dance_ball_invite, () => false },
            { UIFlag.ui_dance_ball_music, () => Reply(new GameMsg_S2C_DanceParty_InfoRes(), true) },
            { UIFlag.ui_dance_ball_room, () => Reply(new GameMsg_S2C_CreateRoomSuc { m_RoomInfo = { m_nType = (byte)CreateRoomType.DanceBall } }, null) },
            { UIFlag.ui_dance_bubble, () => Dancing(null) },
            { UIFlag.ui_discolor, () => new UI_DiscolorWnd.Payload { itemData = ClientItemData.CreateItem(1) } },
            { UIFlag.ui_egg_welfareWnd, () => 1u },
            { UIFlag.ui_express_love, () => 1u },
            { UIFlag.ui_family, () => Nested(typeof(UI_FamilyWnd), "FamilyWndExData", "roleID", 1u) },
            { UIFlag.ui_family_invite, () => false },
            { UIFlag.ui_family_member_card, () => new UIFamilyMemberCardExtendData { member = new ClientFamilyMember { playerInfo = new FamilyMemberInfo() } } },
            { UIFlag.ui_family_send_list, () => new FamilySendListExData() },
            { UIFlag.ui_first_show, () => new UI_FirstShowWnd.FirstShowParam() },
            { UIFlag.ui_fish_info, () => ClientItemData.CreateItem(1, 1, 0) },
            // Opens for a player in a dance group (the server's sync says which).
            { UIFlag.ui_guardian_angle, JoinDanceGroup },
            { UIFlag.ui_idol_exchange, () => Reply(new GameMsg_S2C_Idol_SyncExchangeInfo(), null) },
            { UIFlag.ui_idol_grouplist, () => new List<IdolGroupListInfo>() },
            { UIFlag.ui_idol_member, () => new ClientIdolGroupListInfo() },
            { UIFlag.ui_illbuy, () => new Item_t_Illustratedhandbook_Mall { f_ItemID = "1,1", f_MaterialItem = "1,10" } },
            { UIFlag.ui_illcloth_detail, () => new ClothDetail { config = new Item_t_Illustratedhandbook(), wnd = UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illcloth) } },
            { UIFlag.ui_illprevious, () => new Item_t_Illustratedhandbook() },
            // UI_IllRewardPrevious.Create's RewardStruct is private to the window.
            { UIFlag.ui_illrewardprevious, () =>
                {
                    Type t = typeof(UIManager).Assembly.GetType("Modules.UI.UI_IllRewardPrevious+RewardStruct");
                    object content = Activator.CreateInstance(t);
                    t.GetProperty("items").SetValue(content, new ClientItemData[0]);
                    return content;
                } },
            { UIFlag.ui_illspilit_detail, () => new SpilitData { config = new Item_t_Illustratedhandbook { f_FemaleComposeID = "1" }, wnd = UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illspilit) } },
            { UIFlag.ui_item_info, () => ClientItemData.CreateItem(1) },
            { UIFlag.ui_item_info_preview, () => new UI_ItemInfoPreviewWnd.ClothsShowParam() },
            { UIFlag.ui_item_resolve, () => ClientItemData.CreateItem(104, 1) },
            { UIFlag.ui_item_reward, () => new List<RewardItemElem>() },
            { UIFlag.ui_item_reward_preview, () => new[] { ClientItemData.CreateItem(1) } },
            { UIFlag.ui_lock_level, () => CSingleton<ClientPlayer>.Singleton.GrowthLineFuncId },
            { UIFlag.ui_lover_diary, () => Nested(typeof(UI_LoverDiaryWnd), "LoverDiaryExData", "info", new CCoupleInfo(), "diaryInfo", new CoupleDiary(), "roleData", new Dictionary<uint, UI_LoverDiaryWnd.DiaryRoleData>()) },
            { UIFlag.ui_lovers_cloths_show, () => 1u },
            { UIFlag.ui_mall_gift_bag, () => MallFilter_CountryType1.Default },
            { UIFlag.ui_marry_letter, () => new RoomInviterInfo { m_listInfo = { new RoomInviterRoleInfo(), new RoomInviterRoleInfo() } } },
            // Opens when a level-up unlocks a function, as GameLogic.ShowNewFunTipWnd finds.
            { UIFlag.ui_new_fun_tip, () => { NewFunExtendData data = new NewFunExtendData { oldLevel = 1, newLevel = 10 }; Config_t_levellock.Singleton.IsOpenNewFunc(data.oldLevel, data.newLevel, NewFunManager.configList); return data; } },
            // Opens once the notice and its picture have come.
            { UIFlag.ui_notice, () => { ClientNotice.Singleton.textureNotice.Add(new Texture2D(1, 1)); return null; } },
            { UIFlag.ui_npc_dialog, () => new Item_t_world_npc { f_NpcFunction = "" } },
            { UIFlag.ui_other_player_info_new, () => 1u },
            { UIFlag.ui_pray, JoinDanceGroup },
            { UIFlag.ui_present_gift, () => new UI_PresentGiftWnd.Content(0, "") },
            { UIFlag.ui_present_gift_done, () => new UI_PrecentGiftDoneWnd.Content(0, 0, 1, 1) },
            { UIFlag.ui_quick_action, () => ClientRoom.Singleton.GetSelfRoomData() },
            { UIFlag.ui_quick_buy, () => new UI_QuickBuyWnd.QuickBuyExData { buyID = 94, buyCount = 1 } },
            { UIFlag.ui_quick_buy_limit, () => new UI_QuickBuyWnd.QuickBuyExData { buyID = 1, buyCount = 1 } },
            { UIFlag.ui_quick_buy_not_in_mall, () => new UI_QuickBuyNotInMallWnd.Extend { buyID = 1, buyCount = 1 } },
            { UIFlag.ui_quick_buy_single, () => new UI_QuickBuyWnd.QuickBuyExData { buyID = 94, buyCount = 1 } },
            { UIFlag.ui_quickresolve, () => false },
            { UIFlag.ui_rechrage_tips, () => new CurGemInfo { hasGemCount = 0, needGemCount = 1 } },
            { UIFlag.ui_report, () => new ChatParam(1u, "", ReportType.InfoReport) },
            // the ring's row and the next star's, as the church ring's upgrade button sets them
            { UIFlag.ui_ring_star, () => { UI_RingLStarsWnd.currentRing = Config_t_marry_ring.Singleton.GetConfig(1); UI_RingLStarsWnd.nextRing = Config_t_marry_ring.Singleton.GetConfig(2); return null; } },
            { UIFlag.ui_room_left_player_list, () => { AppInterface.RoomModule.EnterRoom(eRoomModel.DanceBall, new RoomParam { m_StageName = "TuShuGuan_New", isNeedLoadUI = false }); return null; } },
            { UIFlag.ui_sacrifice, JoinDanceGroup },
            { UIFlag.ui_select_friend, () => new UI_SelectFriendWnd.Content() },
            { UIFlag.ui_settlement, () => Dancing(new SettlementInfo()) },
            { UIFlag.ui_shopping_cart, () => Nested(typeof(UI_ShoppingCartWnd), "Content") },
            { UIFlag.ui_shopping_symbol, () => new Item_t_sticker { f_Price = "1,0" } },
            // The spirit city window opens in the spirit city room, once its stage is there.
            { UIFlag.ui_spirit, () =>
                {
                    AppInterface.RoomModule.EnterRoom(eRoomModel.SpiritCity, new RoomParam { m_StageName = "SpiritStage" });
                    for (int i = 0; i < 10 && !AppInterface.RoomModule.GetRoom().IsLoadStageComplete; i++)
                        EngineLoop.Frame(0.05f);
                    return null;
                } },
            { UIFlag.ui_spirit_consume_tips, () => 10u },
            // The hatch rewards open it on a spirit's group.
            { UIFlag.ui_spirit_evolve_chain, () => Config_t_spirit.Singleton.GetConfigById(1).f_Group },
            { UIFlag.ui_spirit_game_help, () => new SpiritGameExData { gameModel = eSpiritCatchType.Lottery } },
            { UIFlag.ui_spirit_hatch_detailwnd, () => 10001u },
            // The level-up window shows a spirit that the role owns, as the server's list of them gives it.
            { UIFlag.ui_spirit_levelup, () =>
                {
                    GameMsg_S2C_Sprite_SyncSelfSprites sprites = new GameMsg_S2C_Sprite_SyncSelfSprites();
                    sprites.m_listSprites.Add(new SpriteInfo { m_strSingleID = "1", m_nConfigID = 1, m_nLevel = 1 });
                    return Reply(sprites, "1");
                } },
            { UIFlag.ui_spirit_lottery, () => (ushort)1 },
            { UIFlag.ui_spirit_showhatchfeedback, () => new List<ushort>() },
            // A spirit of the evolve chain, which it is opened from.
            { UIFlag.ui_spirit_skill_preview, () =>
                {
                    UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_evolve_chain, UIFlag.ui_spirit_cultivate, false, Config_t_spirit.Singleton.GetConfigById(1).f_Group);
                    return 1u;
                } },
            { UIFlag.ui_spirit_sports, () => 1u },
            { UIFlag.ui_spirit_summonEvolution, () => 1u },
            { UIFlag.ui_spirit_whell_fortune_help, () =>
                {
                    UI_SpiritWhellFortune.Create(new SpiritGameExData { gameModel = eSpiritCatchType.Destiny });
                    return UIManager.GetUIWnd(UIFlag.ui_spirit_whell_fortune);
                } },
            // Opened from the wishing well, whose stage has loaded.
            { UIFlag.ui_star_exchange, () =>
                {
                    AppInterface.GUIModule.WishingWellCtrl.LoadModel();
                    while (!AppInterface.GUIModule.WishingWellCtrl.IsLoadFinished)
                        EngineLoop.Frame(0.05f);
                    // and the well's info reply, with one refresh a day at 10
                    return Reply(new GameMsg_S2C_GetWishingWellInfoRes { m_nMaxRefreshNum = 1, m_listRefreshPrice = { 10 } }, null);
                } },
            { UIFlag.ui_star_sign_begin, StarSignRoom },
            { UIFlag.ui_starlight_theatre_dance, () => new UI_StarlightTheatreDanceWnd.Content { ConfigMusic = Config_t_perform_music.Singleton.Array[0], Players = new List<RoomPlayerData>(), MusicData = Chart() } },
            { UIFlag.ui_starlight_theatre_request_friend, () => new UI_StarlightTheatreRequestFriendWnd.Content { Index = 1, Friends = new List<FriendInfo>() } },
            { UIFlag.ui_starlight_theatre_reward, () => new UI_StarlightTheatreRewardWnd.Content { Config = Config_t_perform_album.Singleton.Array[0], Data = new PerformAlbumInfo() } },
            { UIFlag.ui_starlight_theatre_song, () => Config_t_perform_album.Singleton.Array[0] },
            { UIFlag.ui_start_feta, () =>
                {
                    JoinDanceGroup();
                    ClientDanceRegiment.Singleton.SendMsgGetSacrificeInfo(new GameMsg_C2S_God_GetSacrificeInfo());
                    return Reply(new GameMsg_S2C_God_GetSacrificeInfoRes(), null);
                }
            },
            // Opens in a month that runs a monthly activity (the server's reply says which).
            { UIFlag.ui_task_monthly_rewardpreviewwnd, () => Reply(new GameMsg_S2C_GetMonthQuestInfoRes { m_nActivityID = 1 }, null) },
            { UIFlag.ui_transformation_change_cloth, () => (byte)0 },
            { UIFlag.ui_write_love_letter, () => new UI_WriteLoveLetterWnd.Content(1u, ClientCouple.LoveLetterStyle.Normal) },
            { UIFlag.ui_yacht_invitation, () => new PartyInviteInfo() },

        };

        /// <summary>The package that its callers open a window in, where that is not its own flag
        /// and its view lies there.</summary>
        public static readonly Dictionary<UIFlag, UIFlag> Package = new Dictionary<UIFlag, UIFlag>
        {
            { UIFlag.ui_chat, UIFlag.ui_world },
            { UIFlag.ui_create_room, UIFlag.ui_select_room },
            { UIFlag.ui_idol_speedup, UIFlag.ui_idol },
            { UIFlag.ui_spirit_skill_preview, UIFlag.ui_spirit },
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

        /// <summary>The theatre song's chart, loaded as its song list loads it (on a later frame).</summary>
        static MusicData Chart()
        {
            MusicData chart = null;
            BaseDance.LoadMusicData(Config_t_perform_music.Singleton.Array[0].f_MusicID, (asset, data) => chart = data);
            for (int i = 0; chart == null && i < 10; i++)
                EngineLoop.Frame(0.05f);
            return chart;
        }

        /// <summary>The server's push of the role's dance group, with its guardian god, as it comes for a member.</summary>
        static object JoinDanceGroup()
        {
            return Reply(new GameMsg_S2C_DanceGroup_SyncInfo { m_nGroupID = 1, m_DanceGroupInfo = { BaseInfo = { m_nGodId = 1 } } }, null);
        }

        /// <summary>A window's own private data class, with these fields (name, value, ...) set, as its Create builds it.</summary>
        static object Nested(Type wnd, string name, params object[] fields)
        {
            object data = Activator.CreateInstance(wnd.GetNestedType(name, BindingFlags.NonPublic), true);
            for (int i = 0; i < fields.Length; i += 2)
                data.GetType().GetField((string)fields[i]).SetValue(data, fields[i + 1]);
            return data;
        }

        /// <summary>A server's reply, handled as the client core handles one that comes in; then the window's data.</summary>
        static object Reply(GameMsgBase reply, object exData)
        {
            CGameClient.Singleton.msgQueue.Enqueue(reply);
            AppInterface.ClientHandle.Update();
            return exData;
        }

        /// <summary>The star sign room of the first sign, with the test song chosen on the room settings window,
        /// as the server's yes to its creation makes it (the world window enters its wait room).</summary>
        static object StarSignRoom()
        {
            ClientRoom.Singleton.songIdOnSetWnd = 1;
            return Reply(new GameMsg_S2C_CreateRoomSuc { m_RoomInfo = { m_nType = (byte)CreateRoomType.StarSignRoom, m_nScene = Config_t_scene.Singleton.GetRoomDatasByType(3)[0].f_SceneID, m_nExtend = (int)Config_t_star_sign.Singleton.Array[0].f_StarSignID } }, null);
        }

        /// <summary>A bubble dance of the test song by the own role, as a room starts one; then the window's data.</summary>
        static object Dancing(object exData)
        {
            DanceParameter param = new DanceParameter { MusicID = 1, difficulty = 1 };
            param.DancePlayerDataList.Add(ClientRoom.Singleton.GetSelfRoomData());
            AppInterface.DanceModule.StartDance(eDanceGameMode.Bubble, param);
            return exData;
        }
    }
}
