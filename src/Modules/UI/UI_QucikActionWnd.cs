namespace Modules.UI
{
    /// <summary>
    /// The menu around a player of a room (ui_quick_action), as the room windows find it to close
    /// it when that player leaves.
    /// </summary>
    internal class UI_QucikActionWnd : UI_QucikActionBase
    {
    }
}
