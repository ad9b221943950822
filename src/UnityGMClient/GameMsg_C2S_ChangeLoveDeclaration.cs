namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeLoveDeclaration : GameMsgBase
    {
        public uint m_nDBIndexID;
        public string m_strLoveDeclaration = "";

        public GameMsg_C2S_ChangeLoveDeclaration() : base(GameMsgType.MSG_C2S_ChangeLoveDeclaration)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDBIndexID);
            DataOut.PutString(m_strLoveDeclaration);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDBIndexID = DataIn.GetUInt();
            m_strLoveDeclaration = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeLoveDeclaration();
        }
    }
}
