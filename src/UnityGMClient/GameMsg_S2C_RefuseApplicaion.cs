namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_RefuseApplicaion : GameMsgBase
    {
        public uint m_nResult;
        public string m_strResult = "";

        public GameMsg_S2C_RefuseApplicaion() : base(GameMsgType.MSG_S2C_RefuseApplicaion)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutString(m_strResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_strResult = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefuseApplicaion();
        }
    }
}
