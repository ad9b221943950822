namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A code of 0 is success,
    /// and the sign is then the current one.
    /// </summary>
    public class GameMsg_S2C_StarSign_SwitchRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nStarSignID;

        public GameMsg_S2C_StarSign_SwitchRes() : base(GameMsgType.MSG_S2C_StarSign_SwitchRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nStarSignID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nStarSignID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarSign_SwitchRes();
        }
    }
}
