using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Modules.UI;
using Room;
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
            { UIFlag.ui_illbuy, () => new Item_t_Illustratedhandbook_Mall { f_ItemID = "1,1", f_MaterialItem = "1,10" } },
            { UIFlag.ui_illcloth_detail, () => new ClothDetail { config = new Item_t_Illustratedhandbook(), wnd = UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illcloth) } },
            { UIFlag.ui_illprevious, () => new Item_t_Illustratedhandbook() },
            // UI_IllRewardPrevious.Create's RewardStruct is private to the window.
            { UIFlag.ui_illrewardprevious, () => { Type t = typeof(UIManager).Assembly.GetType("Modules.UI.UI_IllRewardPrevious+RewardStruct"); object o = Activator.CreateInstance(t); t.GetProperty("items").SetValue(o, new ClientItemData[0]); return o; } },
            { UIFlag.ui_illspilit_detail, () => new SpilitData { config = new Item_t_Illustratedhandbook(), wnd = UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illspilit) } },
            { UIFlag.ui_lovers_cloths_show, () => 1u },
            { UIFlag.ui_spirit, () => { AppInterface.RoomModule.EnterRoom(eRoomModel.SpiritCity, new RoomParam { m_StageName = "SpiritStage" }); return null; } },
            { UIFlag.ui_spirit_consume_tips, () => 10u },
            { UIFlag.ui_spirit_game_help, () => new SpiritGameExData { gameModel = eSpiritCatchType.Lottery } },
            { UIFlag.ui_spirit_hatch_detailwnd, () => 10001u },
            { UIFlag.ui_spirit_levelup, () => { CSingleton<CClientCore>.Singleton.SpriteProcesser.onPushMsgSpriteSelfSprites(new GameMsg_S2C_Sprite_SyncSelfSprites { m_listSprites = { new SpriteInfo { m_strSingleID = "1", m_nConfigID = 1, m_nLevel = 1 } } }); return "1"; } },
            { UIFlag.ui_spirit_lottery, () => (ushort)1 },
            { UIFlag.ui_spirit_showhatchfeedback, () => new List<ushort>() },
            { UIFlag.ui_spirit_sports, () => 1u },
            { UIFlag.ui_spirit_summonEvolution, () => 1u },
            { UIFlag.ui_spirit_whell_fortune_help, () => { UI_SpiritWhellFortune.Create(new SpiritGameExData { gameModel = eSpiritCatchType.Destiny }); return UIManager.GetUIWnd(UIFlag.ui_spirit_whell_fortune); } },
            { UIFlag.ui_transformation_change_cloth, () => (byte)0 },
        };
    }
}
