namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the idol group with this id and its members; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_SearchGroup : GameMsgBase
    {
        public uint m_nGroupID;

        public GameMsg_C2S_Idol_SearchGroup() : base(GameMsgType.MSG_C2S_Idol_SearchGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_SearchGroup();
        }
    }
}
