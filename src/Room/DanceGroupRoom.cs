using Modules.UI;

namespace Room
{
    /// <summary>
    /// 舞团房间: the dance group's hall.
    /// </summary>
    public class DanceGroupRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_dance_regiment }; }
        }
    }
}
