using Modules.UI;

namespace Room
{
    /// <summary>
    /// 游艇派对: the yacht party.
    /// </summary>
    public class PartyRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common }; }
        }
    }
}
