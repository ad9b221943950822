namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Party_GameStart : GameMsgBase
    {
        public uint m_nGem;
        public uint m_nGold;

        public GameMsg_C2S_Party_GameStart() : base(GameMsgType.MSG_C2S_Party_GameStart)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGem);
            DataOut.PutUInt(m_nGold);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGem = DataIn.GetUInt();
            m_nGold = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Party_GameStart();
        }
    }
}
