namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the fields of the
    /// courtyard the player is in, and how many seeds the player planted and fertilizers used
    /// today.
    /// </summary>
    public class GameMsg_S2C_SyncHomeField : GameMsgBase
    {
        public List<HomeFieldInfo> m_listField = new List<HomeFieldInfo>();
        public uint m_nDayPlantCount;
        public uint m_nDayFertilizeCount;

        public GameMsg_S2C_SyncHomeField() : base(GameMsgType.MSG_S2C_SyncHomeField)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listField.Count);
            foreach (HomeFieldInfo item in m_listField)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nDayPlantCount);
            DataOut.PutUInt(m_nDayFertilizeCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listField.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                HomeFieldInfo info = new HomeFieldInfo();
                info.doDecode(DataIn);
                m_listField.Add(info);
            }
            m_nDayPlantCount = DataIn.GetUInt();
            m_nDayFertilizeCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncHomeField();
        }
    }
}
