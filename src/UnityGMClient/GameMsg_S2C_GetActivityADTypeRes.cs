namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. The ad's settings come
    /// only when the config time the client sent is not the server's (m_bConfigChanged); m_bOpen
    /// is false when the type has no ad.
    /// </summary>
    public class GameMsg_S2C_GetActivityADTypeRes : GameMsgBase
    {
        public byte m_nType;
        public bool m_bOpen;
        public uint m_nConfigTime;
        public bool m_bConfigChanged;
        public AdInfoConfigData m_AdConfig;
        public List<ActivityADRoleData> m_listRoleData = new List<ActivityADRoleData>();
        public byte m_nVIPLeft;

        public GameMsg_S2C_GetActivityADTypeRes() : base(GameMsgType.MSG_S2C_GetActivityADTypeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutBool(m_bOpen);
            DataOut.PutUInt(m_nConfigTime);
            DataOut.PutBool(m_bConfigChanged);
            if (m_bConfigChanged)
            {
                m_AdConfig.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listRoleData.Count);
            foreach (ActivityADRoleData item in m_listRoleData)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutByte(m_nVIPLeft);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_bOpen = DataIn.GetBool();
            m_nConfigTime = DataIn.GetUInt();
            m_bConfigChanged = DataIn.GetBool();
            m_AdConfig = null;
            if (m_bConfigChanged)
            {
                m_AdConfig = new AdInfoConfigData();
                m_AdConfig.doDecode(DataIn);
            }
            m_listRoleData.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                ActivityADRoleData item = new ActivityADRoleData();
                item.doDecode(DataIn);
                m_listRoleData.Add(item);
            }
            m_nVIPLeft = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityADTypeRes();
        }
    }
}
