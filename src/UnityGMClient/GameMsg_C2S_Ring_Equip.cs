namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: wear a ring (by its row index; 0 takes it off); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Ring_Equip : GameMsgBase
    {
        public uint m_nIndexID;

        public GameMsg_C2S_Ring_Equip() : base(GameMsgType.MSG_C2S_Ring_Equip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndexID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndexID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Ring_Equip();
        }
    }
}
