namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a city change (m_nResult 0 when m_nCity is set); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Master_SetCityInfoRes : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nCity;

        public GameMsg_S2C_Master_SetCityInfoRes() : base(GameMsgType.MSG_S2C_Master_SetCityInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUInt(m_nCity);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nCity = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Master_SetCityInfoRes();
        }
    }
}
