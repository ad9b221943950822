namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: save the clothes of an outfit, by place; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_UpdateClothGroup : GameMsgBase
    {
        public byte m_nGroupID;
        public Dictionary<byte, long> m_mapCloths = new Dictionary<byte, long>();

        public GameMsg_C2S_UpdateClothGroup() : base(GameMsgType.MSG_C2S_UpdateClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGroupID);
            ClothGroupInfo.EncodeCloths(DataOut, m_mapCloths);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetByte();
            m_mapCloths = ClothGroupInfo.DecodeCloths(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UpdateClothGroup();
        }
    }
}
