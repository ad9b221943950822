namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SetHorseCardID : GameMsgBase
    {
        public uint m_nCardID;

        public GameMsg_C2S_SetHorseCardID() : base(GameMsgType.MSG_C2S_SetHorseCardID)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCardID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCardID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SetHorseCardID();
        }
    }
}
