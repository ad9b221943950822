/*
 * Decodes a ushort-counted list of byte key/byte value pairs into m_mapData. It then copies the
 * values under keys 1 through 6 into named fields. Key 1 sets m_bCanSign, and keys 2 to 6 fill the
 * count fields. A key that is absent leaves its field at its prior value.
 */
namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_S2C_DanceGroup_SyncFacility : GameMsgBase
    {
        public Dictionary<byte, byte> m_mapData;
        public byte m_nBuildCount;
        public byte m_nTreeGrowCount;
        public byte m_nSpringCleanCount;
        public byte m_nThrowSoapCount;
        public byte m_nPickUpSoapCount;
        
        /// <summary>
        /// Defaults to true, so it stays true when key 1 is not sent.
        /// </summary>
        public bool m_bCanSign = true;
        public GameMsg_S2C_DanceGroup_SyncFacility() : base(GameMsgType.MSG_S2C_DanceGroup_SyncFacility)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Rebuilt on each decode, so pairs from an earlier call do not survive.
            m_mapData = new Dictionary<byte, byte>();
            ushort dataCdc = DataIn.GetUShort();
            for (int i = 0; i < dataCdc; ++i)
            {
                byte nFacilityType = DataIn.GetByte();
                byte nLevel = DataIn.GetByte();
                // Indexer assignment, so a repeated key keeps its last value instead of throwing.
                m_mapData[nFacilityType] = nLevel;
            }

            if (m_mapData.ContainsKey(2))
            {
                m_nBuildCount = m_mapData[2];
            }
            
            if (m_mapData.ContainsKey(1))
            {
                // True only when the value under key 1 is 0. For example, the pairs (1,0) and
                // (2,3) give m_bCanSign true and m_nBuildCount 3, while (1,1) makes m_bCanSign
                // false.
                m_bCanSign = m_mapData[1] == 0;
            }
            
            if (m_mapData.ContainsKey(3))
            {
                m_nTreeGrowCount = m_mapData[3];
            }
            
            if (m_mapData.ContainsKey(4))
            {
                m_nSpringCleanCount = m_mapData[4];
            }
            
            if (m_mapData.ContainsKey(5))
            {
                m_nThrowSoapCount = m_mapData[5];
            }
            
            if (m_mapData.ContainsKey(6))
            {
                m_nPickUpSoapCount = m_mapData[6];
            }
            
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_SyncFacility();
        }
    }
}
