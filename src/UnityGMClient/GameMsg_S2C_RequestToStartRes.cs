namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the room's dance starts, to every player of the room, with its
    /// song, mode, level and stage; or, to the host alone, why it does not. Its fields travel in
    /// the order declared.
    /// </summary>
    public class GameMsg_S2C_RequestToStartRes : GameMsgBase
    {
        public ERequestToStartRes m_nResult;
        public uint m_nMusicID;
        public byte m_nMusicMode;
        public byte m_nMusicLevel;
        public uint m_nScene;

        public GameMsg_S2C_RequestToStartRes() : base(GameMsgType.MSG_S2C_RequestToStartRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nResult);
            DataOut.PutUInt(m_nMusicID);
            DataOut.PutByte(m_nMusicMode);
            DataOut.PutByte(m_nMusicLevel);
            DataOut.PutUInt(m_nScene);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = (ERequestToStartRes)DataIn.GetByte();
            m_nMusicID = DataIn.GetUInt();
            m_nMusicMode = DataIn.GetByte();
            m_nMusicLevel = DataIn.GetByte();
            m_nScene = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestToStartRes();
        }
    }
}
