using Modules.UI;

namespace Room
{
    /// <summary>
    /// 世界之旅: a city of the world tour, Hawaii or Japan.
    /// </summary>
    public class WorldWideRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_world }; }
        }
    }
}
