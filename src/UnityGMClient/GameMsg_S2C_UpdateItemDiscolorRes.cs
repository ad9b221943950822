namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateItemDiscolorRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public long m_nSingleID;

        public GameMsg_S2C_UpdateItemDiscolorRes() : base(GameMsgType.MSG_S2C_UpdateItemDiscolorRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutLong(m_nSingleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nSingleID = DataIn.GetLong();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateItemDiscolorRes();
        }
    }
}
