using System.Collections.Generic;
using ClientData;
using Modules.UI;

namespace Room
{
    /// <summary>
    /// 超粉等待房间: where the idol playoff, notice and road dancers wait for their song.
    /// </summary>
    public class IdolWaitRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_waite_room }; }
        }

        /// <summary>
        /// The road's event and the playoff are entered on the idol replies, which name no room's
        /// players: the own role is the room's one player.
        /// </summary>
        protected override List<RoomPlayerData> GetAllRoomPlayers()
        {
            return OwnRoleOnly();
        }
    }
}
