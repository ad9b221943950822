namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SendFamily : GameMsgBase
    {
        public uint m_nFamilyID;
        public uint m_nFishType;

        public GameMsg_C2S_SendFamily() : base(GameMsgType.MSG_C2S_SendFamily)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFamilyID);
            DataOut.PutUInt(m_nFishType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFamilyID = DataIn.GetUInt();
            m_nFishType = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SendFamily();
        }
    }
}
