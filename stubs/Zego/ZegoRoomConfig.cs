// Part of the plain Zego stand-in: a room login's settings.
namespace ZEGO
{
    public class ZegoRoomConfig
    {
        public bool isUserStatusNotify;
    }
}
