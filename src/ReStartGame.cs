using Common;
using Modules.UI;

/// <summary>
/// Going back to the login, as after the SDK's sign-out or the player's quitting to the login: the
/// link to the server is closed, every window closes (a window's hiding may still read the role)
/// and the world map goes, as GameLogic's loads of the world do, the data singletons forget the
/// role and the login window opens. IsDisconnection tells that the link was lost; a new connect
/// clears it.
/// </summary>
public class ReStartGame
{
    public bool IsDisconnection;

    public void GoBackLogic()
    {
        AppInterface.ClientHandle.DisConnect();
        UIManager.CleanAllWnd();
        AppInterface.GUIModule.DestroyWorldMap();
        Main.ClearData();
        UIManager.ShowUISync(UIFlag.ui_login);
    }
}
