namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to an outfit saved (0: saved); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateClothGroupRes : GameMsgBase
    {
        public byte m_nResult;

        public GameMsg_S2C_UpdateClothGroupRes() : base(GameMsgType.MSG_S2C_UpdateClothGroupRes)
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
            return new GameMsg_S2C_UpdateClothGroupRes();
        }
    }
}
