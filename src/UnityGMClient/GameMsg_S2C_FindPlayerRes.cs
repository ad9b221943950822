namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_FindPlayerRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<BasePlayerInfo> m_listFindPlayer = new List<BasePlayerInfo>();

        public GameMsg_S2C_FindPlayerRes() : base(GameMsgType.MSG_S2C_FindPlayerRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listFindPlayer.Count);
            foreach (BasePlayerInfo item in m_listFindPlayer)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listFindPlayer.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BasePlayerInfo info = new BasePlayerInfo();
                info.doDecode(DataIn);
                m_listFindPlayer.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayerRes();
        }
    }
}
