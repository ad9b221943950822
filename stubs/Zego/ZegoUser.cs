// Part of the plain Zego stand-in: a user in a voice room.
namespace ZEGO
{
    public class ZegoUser
    {
        public string userID;

        public ZegoUser(string userID) { this.userID = userID; }
    }
}
