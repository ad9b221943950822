using Modules.UI;

namespace Room
{
    /// <summary>
    /// 婚礼房间: the wedding hall. It takes the place of the world's windows, as a dance hall room
    /// does (its window's close leaves it and loads the world again).
    /// </summary>
    public class MarryRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_marry_room }; }
        }

        protected override bool TakesTheWorldsPlace
        {
            get { return true; }
        }
    }
}
