/*
 * Client-to-server message whose payload is one uint, m_nTitleID, written by PutUInt. There is no
 * doDecode override for it.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_RemoveTitle : GameMsgBase
    {
        public uint m_nTitleID;

        public GameMsg_C2S_DanceGroup_RemoveTitle() : base(GameMsgType.MSG_C2S_DanceGroup_RemoveTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTitleID);
            return true;
        }
    }
}
