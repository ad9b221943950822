namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the one-click
    /// sowing's result (0 done).
    /// </summary>
    public class GameMsg_S2C_OneClick_PlantRes : GameMsgBase
    {
        public ushort m_nResult;

        public GameMsg_S2C_OneClick_PlantRes() : base(GameMsgType.MSG_S2C_OneClick_PlantRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OneClick_PlantRes();
        }
    }
}
