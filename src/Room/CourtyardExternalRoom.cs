using Modules.UI;

namespace Room
{
    /// <summary>
    /// 庭院: the home courtyard outside.
    /// </summary>
    public class CourtyardExternalRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_courtyard_external_main }; }
        }
    }
}
