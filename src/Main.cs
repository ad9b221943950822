using UnityEngine;

/// <summary>
/// The start: the bootstrap that the first scene runs. It sets the game going and drives it
/// every frame; the code reads commonVersion and resLoadType from it.
/// </summary>
public partial class Main : MonoBehaviour
{
    /// <summary>The version of the common resources; the asset manager keeps it after a full init.</summary>
    public static string commonVersion = "1.0.0";

    /// <summary>Where the assets are loaded from.</summary>
    public static ResLoadType resLoadType = ResLoadType.EditorSimulate;

    void Start()
    {
        Debug.Log("Main start, version " + commonVersion);
        StartGame();
    }

    void Update()
    {
        UpdateGame();
    }

    void LateUpdate()
    {
        LateUpdateGame();
    }

    void OnGUI()
    {
        OnGUIGame();
    }

    // The start's steps and each frame's work, in Main.Start.cs.
    partial void StartGame();
    partial void UpdateGame();
    partial void LateUpdateGame();
    partial void OnGUIGame();

    /// <summary>
    /// Starts loading every table; each sets its Singleton when its data/t_<name>.u has loaded.
    /// </summary>
    void InitTables()
    {
        Config_t_account.Init();
        Config_t_achievement.Init();
        Config_t_achievement_reward.Init();
        Config_t_activateflying.Init();
        Config_t_active.Init();
        Config_t_active_shop.Init();
        Config_t_activie_doublepoint.Init();
        Config_t_activity.Init();
        Config_t_activity_7day_fight.Init();
        Config_t_activity_7day_fight_reward.Init();
        Config_t_activity_Activetask.Init();
        Config_t_activity_Activeweeklytask.Init();
        Config_t_activity_ad.Init();
        Config_t_activity_card.Init();
        Config_t_activity_card_reward.Init();
        Config_t_activity_exchange.Init();
        Config_t_activity_idolroad_constant.Init();
        Config_t_activity_idolroad_recycle.Init();
        Config_t_activity_Limitedtimepurchase.Init();
        Config_t_activity_recharge_shopping1.Init();
        Config_t_activity_redpacket.Init();
        Config_t_activity_starlight_buylevel.Init();
        Config_t_activity_starlight_level.Init();
        Config_t_activity_starlight_recharge.Init();
        Config_t_activity_welfare_egg.Init();
        Config_t_activity_welfare_item.Init();
        Config_t_activity_welfare_spirithatch.Init();
        Config_t_anim_emotion.Init();
        Config_t_anim_emotion_frame.Init();
        Config_t_animation_card.Init();
        Config_t_aquarium_capacity.Init();
        Config_t_aquarium_constant.Init();
        Config_t_aquarium_exchange.Init();
        Config_t_aquarium_hunger.Init();
        Config_t_aquarium_recycle.Init();
        Config_t_area.Init();
        Config_t_awaken_suit.Init();
        Config_t_baby_anim_emotion.Init();
        Config_t_baby_constant.Init();
        Config_t_baby_friend.Init();
        Config_t_baby_initial.Init();
        Config_t_baby_intimacy.Init();
        Config_t_baby_language.Init();
        Config_t_baby_seven_piece_puzzle.Init();
        Config_t_baby_star.Init();
        Config_t_baby_study1.Init();
        Config_t_baby_study2.Init();
        Config_t_baby_study3.Init();
        Config_t_baby_travel_handbook.Init();
        Config_t_baby_travel_item.Init();
        Config_t_baby_travel_photo.Init();
        Config_t_ball_constant.Init();
        Config_t_ball_gift.Init();
        Config_t_ball_opentime.Init();
        Config_t_ball_rank_award.Init();
        Config_t_beautify_bubble.Init();
        Config_t_beautify_card.Init();
        Config_t_bgm.Init();
        Config_t_blindbox.Init();
        Config_t_blindbox_billboard.Init();
        Config_t_blindbox_coupon.Init();
        Config_t_blindbox_series.Init();
        Config_t_change_line.Init();
        Config_t_check.Init();
        Config_t_cloth_scene.Init();
        Config_t_common.Init();
        Config_t_consume.Init();
        Config_t_cumulative_check_days.Init();
        Config_t_dance_classification.Init();
        Config_t_dance_company_facilities.Init();
        Config_t_dance_company_hot_spring.Init();
        Config_t_dance_company_jurisdiction.Init();
        Config_t_dance_company_soap.Init();
        Config_t_dance_company_tree.Init();
        Config_t_dance_company_upgrade.Init();
        Config_t_dance_partner.Init();
        Config_t_dancer_gift.Init();
        Config_t_default_fashion.Init();
        Config_t_discolor.Init();
        Config_t_Dressup.Init();
        Config_t_drop.Init();
        Config_t_equip.Init();
        Config_t_facebook.Init();
        Config_t_family_exchange.Init();
        Config_t_family_head_frame.Init();
        Config_t_fishing.Init();
        Config_t_fishing_bait.Init();
        Config_t_fishing_catch.Init();
        Config_t_fishing_handbook.Init();
        Config_t_footprint.Init();
        Config_t_functional_description.Init();
        Config_t_gain_quest_obtain.Init();
        Config_t_gain_quest_obtain_tab.Init();
        Config_t_game_config.Init();
        Config_t_gift.Init();
        Config_t_god.Init();
        Config_t_god_constant.Init();
        Config_t_god_level.Init();
        Config_t_god_pray.Init();
        Config_t_god_rank_reward.Init();
        Config_t_god_sacrifice.Init();
        Config_t_growth_line.Init();
        Config_t_guidance_of_growth.Init();
        Config_t_Headframe.Init();
        Config_t_help.Init();
        Config_t_home_constant.Init();
        Config_t_home_fertilizer.Init();
        Config_t_home_field.Init();
        Config_t_home_furniture.Init();
        Config_t_home_furniture_suit.Init();
        Config_t_home_helppoint.Init();
        Config_t_home_level.Init();
        Config_t_home_npc.Init();
        Config_t_home_order.Init();
        Config_t_home_order_number.Init();
        Config_t_home_pet.Init();
        Config_t_home_purchase.Init();
        Config_t_home_room.Init();
        Config_t_home_seed.Init();
        Config_t_home_warehouse.Init();
        Config_t_idollevel.Init();
        Config_t_idolroad_chapter.Init();
        Config_t_idolroad_event.Init();
        Config_t_idolroad_level.Init();
        Config_t_idolshop.Init();
        Config_t_Illustratedhandbook.Init();
        Config_t_Illustratedhandbook_activity.Init();
        Config_t_Illustratedhandbook_Mall.Init();
        Config_t_item.Init();
        Config_t_item_show.Init();
        Config_t_ItemExchange.Init();
        Config_t_level.Init();
        Config_t_levellock.Init();
        Config_t_light_star.Init();
        Config_t_lovers_diary.Init();
        Config_t_lovers_intimacy.Init();
        Config_t_lovers_level.Init();
        Config_t_luckyroulette.Init();
        Config_t_luckyroulette_reward.Init();
        Config_t_marry_ring.Init();
        Config_t_marry_ring_effect.Init();
        Config_t_marry_tree.Init();
        Config_t_master_active.Init();
        Config_t_master_constant.Init();
        Config_t_master_graduation.Init();
        Config_t_master_level.Init();
        Config_t_master_reputation.Init();
        Config_t_master_tips.Init();
        Config_t_match_constant.Init();
        Config_t_match_rule.Init();
        Config_t_mood.Init();
        Config_t_motion.Init();
        Config_t_music.Init();
        Config_t_name.Init();
        Config_t_newsflash.Init();
        Config_t_noteskin.Init();
        Config_t_notice.Init();
        Config_t_novice_guide_premium.Init();
        Config_t_partyroom.Init();
        Config_t_perform_album.Init();
        Config_t_perform_assist.Init();
        Config_t_perform_music.Init();
        Config_t_perform_theme.Init();
        Config_t_personal_name.Init();
        Config_t_pinenuts_shop.Init();
        Config_t_pokedex.Init();
        Config_t_present.Init();
        Config_t_purchase_channel.Init();
        Config_t_purchase_times.Init();
        Config_t_quest.Init();
        Config_t_quest_condition.Init();
        Config_t_quest_encounter.Init();
        Config_t_quest_hint.Init();
        Config_t_quest_monthly.Init();
        Config_t_quest_monthly_config.Init();
        Config_t_rebate_config.Init();
        Config_t_Recharge.Init();
        Config_t_Recharge_CN_activity.Init();
        Config_t_RechargeFirst.Init();
        Config_t_scene.Init();
        Config_t_scene_pay.Init();
        Config_t_shop_mystic.Init();
        Config_t_ShoppingStreet_board.Init();
        Config_t_spirit.Init();
        Config_t_spirit_attribute.Init();
        Config_t_spirit_break.Init();
        Config_t_spirit_catch_drop.Init();
        Config_t_spirit_chara.Init();
        Config_t_spirit_fight_constant.Init();
        Config_t_spirit_hatch.Init();
        Config_t_spirit_hatch_constant.Init();
        Config_t_spirit_magic.Init();
        Config_t_spirit_quest.Init();
        Config_t_spirit_shop.Init();
        Config_t_spirit_shop_constant.Init();
        Config_t_spirit_skill.Init();
        Config_t_spirit_skill_animation.Init();
        Config_t_spirit_skill_effect.Init();
        Config_t_spirit_skill_effectlist.Init();
        Config_t_star_sign.Init();
        Config_t_star_sign_boss.Init();
        Config_t_star_sign_skill.Init();
        Config_t_star_synthetise.Init();
        Config_t_sticker.Init();
        Config_t_sticker_details.Init();
        Config_t_sundry.Init();
        Config_t_symbol.Init();
        Config_t_synthetise.Init();
        Config_t_system_config.Init();
        Config_t_teambattle_debuff.Init();
        Config_t_teambattle_music.Init();
        Config_t_teambattle_reward.Init();
        Config_t_teambattle_time.Init();
        Config_t_tips.Init();
        Config_t_title.Init();
        Config_t_Transformation.Init();
        Config_t_tuanzigift.Init();
        Config_t_vip.Init();
        Config_t_vip_animation.Init();
        Config_t_vipcontent.Init();
        Config_t_VIPgift.Init();
        Config_t_wish_pool.Init();
        Config_t_wish_pool_exchange.Init();
        Config_t_Witchshop.Init();
        Config_t_world_constant.Init();
        Config_t_world_dance.Init();
        Config_t_world_exchange.Init();
        Config_t_world_firework.Init();
        Config_t_world_firework_refresh.Init();
        Config_t_world_guide.Init();
        Config_t_world_jigsaw.Init();
        Config_t_world_jigsaw_piece.Init();
        Config_t_world_npc.Init();
        Config_t_world_npc_function.Init();
        Config_t_yachtrule.Init();
    }
}
