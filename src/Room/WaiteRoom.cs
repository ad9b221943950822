using Modules.UI;

namespace Room
{
    /// <summary>
    /// 舞厅等待房间: the dance hall's room where the dancers wait for the song to start.
    /// </summary>
    public class WaiteRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_waite_room }; }
        }
    }
}
