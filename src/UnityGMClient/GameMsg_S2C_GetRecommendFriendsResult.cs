namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the players recommended as friends; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetRecommendFriendsResult : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<BasePlayerInfo> m_listPlayer = new List<BasePlayerInfo>();

        public GameMsg_S2C_GetRecommendFriendsResult() : base(GameMsgType.MSG_S2C_GetRecommendFriendsResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listPlayer.Count);
            foreach (BasePlayerInfo item in m_listPlayer)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listPlayer.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BasePlayerInfo item = new BasePlayerInfo();
                item.doDecode(DataIn);
                m_listPlayer.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRecommendFriendsResult();
        }
    }
}
