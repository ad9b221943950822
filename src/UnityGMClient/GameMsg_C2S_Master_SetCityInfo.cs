namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: set the city the player shows in the master's house; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Master_SetCityInfo : GameMsgBase
    {
        public uint m_nCity;

        public GameMsg_C2S_Master_SetCityInfo() : base(GameMsgType.MSG_C2S_Master_SetCityInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCity);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCity = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Master_SetCityInfo();
        }
    }
}
