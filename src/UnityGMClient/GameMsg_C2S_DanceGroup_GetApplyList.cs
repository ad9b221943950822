/*
 * Payload-free client-to-server message. doEncode writes no bytes and returns true, leaving the
 * GameMsgType from the base constructor as its only content.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_GetApplyList : GameMsgBase
    {
        public GameMsg_C2S_DanceGroup_GetApplyList() : base(GameMsgType.MSG_C2S_DanceGroup_GetApplyList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
