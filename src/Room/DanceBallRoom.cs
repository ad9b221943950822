using Modules.UI;

namespace Room
{
    /// <summary>
    /// 舞会: the dance ball.
    /// </summary>
    public class DanceBallRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_dance_ball_room }; }
        }
    }
}
