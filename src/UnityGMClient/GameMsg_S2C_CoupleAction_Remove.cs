namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a couple action gone (expired); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleAction_Remove : GameMsgBase
    {
        public uint m_nID;

        public GameMsg_S2C_CoupleAction_Remove() : base(GameMsgType.GameMsg_S2C_CoupleAction_Remove)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleAction_Remove();
        }
    }
}
