using Modules.UI;

namespace Room
{
    /// <summary>
    /// 婚礼房间: the wedding hall.
    /// </summary>
    public class MarryRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_marry_room }; }
        }
    }
}
