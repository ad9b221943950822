namespace Modules.UI
{
    /// <summary>
    /// The window where the master answers an application or the player an invitation, one of
    /// the Lua scripts' windows.
    /// </summary>
    public class UI_MasterApplyWnd
    {
        public static void CreateUI(MasterApplyInfo info)
        {
            UILuaWnd.Show("UI_MasterApplyWnd", info);
        }
    }
}
