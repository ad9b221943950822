/*
 * Client-to-server message whose payload is one string, m_strAnnouncement, written by PutString.
 * The field defaults to an empty string, never null.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_UpdateAnnouncement : GameMsgBase
    {
        public string m_strAnnouncement = "";

        public GameMsg_C2S_DanceGroup_UpdateAnnouncement() : base(GameMsgType.MSG_C2S_DanceGroup_UpdateAnnouncement)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strAnnouncement);
            return true;
        }
    }
}
