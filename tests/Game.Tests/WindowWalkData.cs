using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Modules.UI;
using UnityEngine;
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
            { UIFlag.ui_bag_resolve, () => ShowResolvePwdType.Set },
            { UIFlag.ui_blind_box_buy, () => new BliendBuyExtend { m_SeriesID = 1 } },
            { UIFlag.ui_buy_gold, () => (int)MallCurrencyType.MallCurrencyType_Point },
            { UIFlag.ui_confirm_buy_coin, () => Config_t_consume.eConsumeItemType.SpriteHatchCoin },
            { UIFlag.ui_confirm_buy_posture, () => new Item_t_animation_card { f_item = 1 } },
            { UIFlag.ui_discolor, () => new UI_DiscolorWnd.Payload { itemData = ClientItemData.CreateItem(1) } },
            { UIFlag.ui_egg_welfareWnd, () => 1u },
            { UIFlag.ui_first_show, () => new UI_FirstShowWnd.FirstShowParam() },
            { UIFlag.ui_item_info, () => ClientItemData.CreateItem(1) },
            { UIFlag.ui_item_info_preview, () => new UI_ItemInfoPreviewWnd.ClothsShowParam() },
            { UIFlag.ui_item_reward, () => new List<RewardItemElem>() },
            { UIFlag.ui_item_reward_preview, () => new[] { ClientItemData.CreateItem(1) } },
            { UIFlag.ui_lock_level, () => CSingleton<ClientPlayer>.Singleton.GrowthLineFuncId },
            { UIFlag.ui_mall_gift_bag, () => MallFilter_CountryType1.Default },
            { UIFlag.ui_present_gift, () => new UI_PresentGiftWnd.Content(0, "") },
            { UIFlag.ui_present_gift_done, () => new UI_PrecentGiftDoneWnd.Content(0, 0, 1, 1) },
            { UIFlag.ui_quick_buy, () => new UI_QuickBuyWnd.QuickBuyExData { buyID = 1, buyCount = 1 } },
            { UIFlag.ui_quick_buy_limit, () => new UI_QuickBuyWnd.QuickBuyExData { buyID = 1, buyCount = 1 } },
            { UIFlag.ui_quick_buy_not_in_mall, () => new UI_QuickBuyNotInMallWnd.Extend { buyID = 1, buyCount = 1 } },
            { UIFlag.ui_quick_buy_single, () => new UI_QuickBuyWnd.QuickBuyExData { buyID = 1, buyCount = 1 } },
            { UIFlag.ui_quickresolve, () => false },
            { UIFlag.ui_rechrage_tips, () => new CurGemInfo { hasGemCount = 0, needGemCount = 1 } },
            { UIFlag.ui_shopping_symbol, () => new Item_t_sticker { f_Price = "1,0" } },
            // Opened from the wishing well, whose stage has loaded.
            { UIFlag.ui_star_exchange, () =>
                {
                    AppInterface.GUIModule.WishingWellCtrl.LoadModel();
                    while (!AppInterface.GUIModule.WishingWellCtrl.IsLoadFinished)
                        EngineLoop.Frame(0.05f);
                    return null;
                } },
        };
    }
}
