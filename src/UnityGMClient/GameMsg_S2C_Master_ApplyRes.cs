namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to an application (m_nResult 0 when it is sent to the master); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Master_ApplyRes : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nMasterID;

        public GameMsg_S2C_Master_ApplyRes() : base(GameMsgType.MSG_S2C_Master_ApplyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUInt(m_nMasterID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nMasterID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Master_ApplyRes();
        }
    }
}
