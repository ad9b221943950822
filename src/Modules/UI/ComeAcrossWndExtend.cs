namespace Modules.UI
{
    /// <summary>
    /// 偶遇界面的打开参数: whether the window, once shown, goes on into the meet room.
    /// </summary>
    public class ComeAcrossWndExtend
    {
        public bool isEnterMeetRoom;
    }
}
