/*
 * Client-to-server message with an empty body. doEncode writes nothing and succeeds, so only the
 * GameMsgType passed to the base constructor identifies it.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_GetSelfApplyList : GameMsgBase
    {
        public GameMsg_C2S_DanceGroup_GetSelfApplyList() : base(GameMsgType.MSG_C2S_DanceGroup_GetSelfApplyList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
