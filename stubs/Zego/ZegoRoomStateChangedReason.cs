// Part of the plain Zego stand-in.
namespace ZEGO
{
    public enum ZegoRoomStateChangedReason
    {
        Logining,
        Logined,
        LoginFailed,
        Reconnecting,
        Reconnected,
        ReconnectFailed,
        KickOut,
        Logout,
        LogoutFailed,
    }
}
