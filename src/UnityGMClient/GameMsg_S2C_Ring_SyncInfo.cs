namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's rings (ring id to star), the partner's stars, the ring and effect worn; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Ring_SyncInfo : GameMsgBase
    {
        public Dictionary<uint, uint> m_mapRingStar = new Dictionary<uint, uint>();
        public uint m_nCoupleRingStar;
        public uint m_nUsedRingID;
        public uint m_nUsedEffectID;

        public GameMsg_S2C_Ring_SyncInfo() : base(GameMsgType.MSG_S2C_Ring_SyncInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapRingStar.Count);
            foreach (KeyValuePair<uint, uint> kv in m_mapRingStar)
            {
                DataOut.PutUInt(kv.Key);
                DataOut.PutUInt(kv.Value);
            }
            DataOut.PutUInt(m_nCoupleRingStar);
            DataOut.PutUInt(m_nUsedRingID);
            DataOut.PutUInt(m_nUsedEffectID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mapRingStar.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint ringID = DataIn.GetUInt();
                m_mapRingStar[ringID] = DataIn.GetUInt();
            }
            m_nCoupleRingStar = DataIn.GetUInt();
            m_nUsedRingID = DataIn.GetUInt();
            m_nUsedEffectID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Ring_SyncInfo();
        }
    }
}
