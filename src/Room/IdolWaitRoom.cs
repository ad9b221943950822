using Modules.UI;

namespace Room
{
    /// <summary>
    /// 超粉等待房间: where the idol playoff, notice and road dancers wait for their song.
    /// </summary>
    public class IdolWaitRoom : RoomBase
    {
        protected override UIFlag[] RoomUIs
        {
            get { return new UIFlag[] { UIFlag.ui_joy_stick, UIFlag.ui_room_common, UIFlag.ui_waite_room }; }
        }
    }
}
