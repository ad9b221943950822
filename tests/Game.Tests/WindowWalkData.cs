using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Dance;
using Modules.UI;
using Room;
using UnityGMClient;
using UnityGMClient.Network;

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
            { UIFlag.ui_actioncard, () => ClientPlayer.Singleton.RoleInfo.RoleID },
            { UIFlag.ui_bubble_info, () => BubbleInfoData.CreateBubbleInfoData(new Item_t_beautify_bubble(), 0) },
            { UIFlag.ui_casual_battle_role, () => Reply(new GameMsg_S2C_PVP_SyncTeamInfo(), true) },
            { UIFlag.ui_casual_battle_settlement, () => Dancing(new SettlementInfo()) },
            { UIFlag.ui_create_room, () => new UI_CreateRoomWnd.Payload { createRoomType = CreateRoomType.Normal } },
            { UIFlag.ui_dance_ball_invite, () => false },
            { UIFlag.ui_dance_ball_music, () => Reply(new GameMsg_S2C_DanceParty_InfoRes(), true) },
            { UIFlag.ui_dance_ball_room, () => Reply(new GameMsg_S2C_CreateRoomSuc { m_RoomInfo = { m_nType = (byte)CreateRoomType.DanceBall } }, null) },
            { UIFlag.ui_dance_bubble, () => Dancing(null) },
            { UIFlag.ui_quick_action, () => ClientRoom.Singleton.GetSelfRoomData() },
            { UIFlag.ui_room_left_player_list, () => { AppInterface.RoomModule.EnterRoom(eRoomModel.DanceBall, new RoomParam { m_StageName = "TuShuGuan_New", isNeedLoadUI = false }); return null; } },
            { UIFlag.ui_settlement, () => Dancing(new SettlementInfo()) },
        };

        /// <summary>A server's reply, handled as the client core handles one that comes in; then the window's data.</summary>
        static object Reply(GameMsgBase reply, object exData)
        {
            CGameClient.Singleton.msgQueue.Enqueue(reply);
            AppInterface.ClientHandle.Update();
            return exData;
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
