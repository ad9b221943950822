namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's outfits, the one worn and the highest slot unlocked;
    /// its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncClothGroup : GameMsgBase
    {
        public byte m_nCurGroupID;
        public byte m_nMaxGroupID;
        public List<ClothGroupInfo> m_listGroup = new List<ClothGroupInfo>();

        public GameMsg_S2C_SyncClothGroup() : base(GameMsgType.MSG_S2C_SyncClothGroup)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nCurGroupID);
            DataOut.PutByte(m_nMaxGroupID);
            DataOut.PutUShort((ushort)m_listGroup.Count);
            foreach (ClothGroupInfo item in m_listGroup)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurGroupID = DataIn.GetByte();
            m_nMaxGroupID = DataIn.GetByte();
            m_listGroup.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                ClothGroupInfo item = new ClothGroupInfo();
                item.doDecode(DataIn);
                m_listGroup.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncClothGroup();
        }
    }
}
