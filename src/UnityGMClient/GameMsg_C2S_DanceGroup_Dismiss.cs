/*
 * Client-to-server message with no payload. doEncode writes nothing and returns true, so the
 * message is told apart only by the GameMsgType given to the base constructor.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_Dismiss : GameMsgBase
    {
        public GameMsg_C2S_DanceGroup_Dismiss() : base(GameMsgType.MSG_C2S_DanceGroup_Dismiss)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
