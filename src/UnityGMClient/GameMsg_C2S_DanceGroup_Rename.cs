/*
 * Client-to-server message carrying one string, m_strNewName, written by PutString. The field
 * starts empty rather than null.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_Rename : GameMsgBase
    {
        public string m_strNewName = "";

        public GameMsg_C2S_DanceGroup_Rename() : base(GameMsgType.MSG_C2S_DanceGroup_Rename)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strNewName);
            return true;
        }
    }
}
