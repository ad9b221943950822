using Modules.UI;

namespace Room
{
    /// <summary>
    /// 精灵城: the spirit city.
    /// </summary>
    public class SpiritCityRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_spirit }; }
        }
    }
}
