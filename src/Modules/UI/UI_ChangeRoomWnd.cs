namespace Modules.UI
{
    /// <summary>
    /// The window where the player changes the room of the spirit world (ui_change_line/ui_change_room),
    /// one of the Lua scripts' windows, as the change line window of the same package.
    /// </summary>
    public class UI_ChangeRoomWnd
    {
        public static void Create()
        {
            UILuaWnd.Show("UI_ChangeRoomWnd");
        }
    }
}
