/*
 * Client-to-server message whose entire payload is one DanceGroupTitle. doEncode hands the buffer
 * to the title's own doEncode, so the bytes sent are whatever that type writes.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_AddTitle : GameMsgBase
    {
        public DanceGroupTitle m_title = new DanceGroupTitle();

        public GameMsg_C2S_DanceGroup_AddTitle() : base(GameMsgType.MSG_C2S_DanceGroup_AddTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_title.doEncode(DataOut);
            return true;
        }
    }
}
