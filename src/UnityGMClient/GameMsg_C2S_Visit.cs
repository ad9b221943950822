namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Visit : GameMsgBase
    {
        public uint m_nFamilyID;

        public GameMsg_C2S_Visit() : base(GameMsgType.MSG_C2S_Visit)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFamilyID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFamilyID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Visit();
        }
    }
}
