namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Sprite_DestinyRandomRes : GameMsgBase
    {
        public uint m_nRes;
        public bool m_bAngel;
        public int m_nLeftCount;

        public GameMsg_S2C_Sprite_DestinyRandomRes() : base(GameMsgType.MSG_S2C_Sprite_DestinyRandomRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutBool(m_bAngel);
            DataOut.PutInt(m_nLeftCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_bAngel = DataIn.GetBool();
            m_nLeftCount = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_DestinyRandomRes();
        }
    }
}
