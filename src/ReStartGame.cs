using Common;
using Modules.UI;

/// <summary>
/// Going back to the login, as after the SDK's sign-out or the player's quitting to the login: the
/// link to the server is closed, the data singletons forget the role, every window closes and the
/// login window opens. IsDisconnection tells that the link was lost; a new connect clears it.
/// </summary>
public class ReStartGame
{
    public bool IsDisconnection;

    public void GoBackLogic()
    {
        AppInterface.ClientHandle.DisConnect();
        Main.ClearData();
        UIManager.CleanAllWnd();
        UIManager.ShowUISync(UIFlag.ui_login);
    }
}
