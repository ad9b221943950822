using Modules.UI;

namespace Room
{
    /// <summary>
    /// 聚仙居: inside the home courtyard's house.
    /// </summary>
    public class CourtyardInternalRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_waite_room, UIFlag.ui_world, UIFlag.ui_chat_bubble }; }
        }
    }
}
