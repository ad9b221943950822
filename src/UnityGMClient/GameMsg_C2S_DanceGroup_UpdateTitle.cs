/*
 * Client-to-server message whose payload is one DanceGroupTitle. Encoding delegates entirely to
 * that title's doEncode, so the wire layout is defined there.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_UpdateTitle : GameMsgBase
    {
        public DanceGroupTitle m_title = new DanceGroupTitle();

        public GameMsg_C2S_DanceGroup_UpdateTitle() : base(GameMsgType.MSG_C2S_DanceGroup_UpdateTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_title.doEncode(DataOut);
            return true;
        }
    }
}
