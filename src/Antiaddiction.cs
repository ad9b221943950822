using UnityEngine;

/// <summary>
/// Reports the player's logins (1) and logouts (0) to the anti-addiction service under the
/// player's identity (pi) and device, with the account's state (0 a normal account, 2 a visitor).
/// The service is not part of the game: a report is only logged.
/// </summary>
public class Antiaddiction
{
    private int m_LoginState;
    private string m_DeviceId = "";
    private string m_Pi = "";

    public void Init(int loginState, string deviceId, string pi)
    {
        m_LoginState = loginState;
        m_DeviceId = deviceId;
        m_Pi = pi;
    }

    public void SendUserAction(int action)
    {
        Debug.Log(string.Format("Antiaddiction: action {0}, state {1}, pi {2}, device {3}", action, m_LoginState, m_Pi, m_DeviceId));
    }
}
