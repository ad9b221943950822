namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyChangeName : GameMsgBase
    {
        public uint m_nBabyID;
        public string m_strName = "";

        public GameMsg_C2S_BabyChangeName() : base(GameMsgType.MSG_C2S_BabyChangeName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutString(m_strName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyChangeName();
        }
    }
}
