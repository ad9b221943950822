using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// A paid world scene's tickets: until when the player may enter it, until when an invitation
    /// lets the player in (both server times in seconds), and the roles the player has invited.
    /// </summary>
    public class ClientPaySceneData
    {
        public uint sceneID;
        public uint enterTime;
        public uint invitedTime;
        public List<uint> inviteRoleList = new List<uint>();
    }
}
