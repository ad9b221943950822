namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetBabyRes : GameMsgBase
    {
        public Dictionary<uint, BabyInfo> m_listBaby = new Dictionary<uint, BabyInfo>();
        public uint m_nShareTime;
        public uint m_nGameTime;

        public GameMsg_S2C_GetBabyRes() : base(GameMsgType.MSG_S2C_GetBabyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listBaby.Count);
            foreach (KeyValuePair<uint, BabyInfo> pair in m_listBaby)
            {
                DataOut.PutUInt(pair.Key);
                pair.Value.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nShareTime);
            DataOut.PutUInt(m_nGameTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listBaby.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                BabyInfo value = new BabyInfo();
                value.doDecode(DataIn);
                m_listBaby[key] = value;
            }
            m_nShareTime = DataIn.GetUInt();
            m_nGameTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBabyRes();
        }
    }
}
