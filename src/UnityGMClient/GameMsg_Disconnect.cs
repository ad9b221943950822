namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Queued by the link itself when the server closes it or it fails; never sent on the wire.
    /// </summary>
    public class GameMsg_Disconnect : GameMsgBase
    {
        public GameMsg_Disconnect() : base(GameMsgType.MSG_System_Disconnect)
        {
        }
    }
}
