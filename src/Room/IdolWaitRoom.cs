using System.Collections.Generic;
using ClientData;
using Dance;
using Modules.UI;
using UnityGMClient.Network.Utility;

namespace Room
{
    /// <summary>
    /// 超粉等待房间: where the idol playoff, notice and road dancers wait for their song. It takes
    /// the place of the world's windows, as a room made from the world does (leaving it loads the
    /// world again, with the idol window that it was entered from).
    /// </summary>
    public class IdolWaitRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_waite_room }; }
        }

        /// <summary>
        /// The road's event and the playoff are entered on the idol replies, which name no room's
        /// players: the own role is the room's one player, and its host. The road's event (the
        /// room's extend, from the city event window) names the room's song, its level and its
        /// mode (the idol modes follow the bubble's in the same order); it names no stage, so the
        /// song is danced on the first of the rooms' stages.
        /// </summary>
        protected override List<RoomPlayerData> GetAllRoomPlayers()
        {
            List<RoomPlayerData> players = OwnRoleOnly();
            players[0].isHost = true;
            if (m_Param.extend != null)
            {
                Item_t_idolroad_event roadEvent = Config_t_idolroad_event.Singleton.GetItemById((uint)m_Param.extend.extend);
                ClientRoomInfo roomInfo = CSingleton<ClientRoom>.Singleton.CurrRoomInfo;
                roomInfo.chooseSongId = roadEvent.f_MusicID;
                roomInfo.chooseGameLevel = (SongLevel)roadEvent.f_Difficulty;
                roomInfo.chooseGameMode = eDanceGameMode.IdolBubble + roadEvent.f_Pattern - (int)eDanceGameMode.Bubble;
                roomInfo.chooseSceneId = (int)Config_t_scene.Singleton.GetRoomDatasByType(1)[0].f_SceneID;
                roomInfo.bossId = 0;
            }
            return players;
        }

        protected override bool TakesTheWorldsPlace
        {
            get { return true; }
        }
    }
}
