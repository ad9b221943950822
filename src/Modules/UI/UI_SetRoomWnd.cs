using ClientData;
using Dance;

namespace Modules.UI
{
    /// <summary>
    /// 房间设置: the room's song, mode and level as chosen on the window.
    /// </summary>
    public class UI_SetRoomWnd : UIWndBase
    {
        public eDanceGameMode CurrDanceGameMode;
        public SongLevel CurrentSoneLevel = SongLevel.Easy;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_set_room;
        }
    }
}
