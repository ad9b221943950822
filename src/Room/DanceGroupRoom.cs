using System.Collections.Generic;
using ClientData;
using Modules.UI;

namespace Room
{
    /// <summary>
    /// 舞团房间: the dance group's hall.
    /// </summary>
    public class DanceGroupRoom : RoomBase
    {
        /// <summary>Entered with the stage alone (no request brings the room's info): the player is its one role.</summary>
        protected override List<RoomPlayerData> GetAllRoomPlayers()
        {
            return OwnRoleOnly();
        }

        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_dance_regiment }; }
        }
    }
}
