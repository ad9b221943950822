namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to an outfit put on (0: worn); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
    {
        public byte m_nResult;

        public GameMsg_S2C_SelectClothGroupRes() : base(GameMsgType.MSG_S2C_SelectClothGroupRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectClothGroupRes();
        }
    }
}
