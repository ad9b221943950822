namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_IntoAquariumRes : GameMsgBase
    {
        public List<FishInfo> m_listFish = new List<FishInfo>();

        public GameMsg_S2C_IntoAquariumRes() : base(GameMsgType.MSG_S2C_IntoAquariumRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listFish.Count);
            foreach (FishInfo item in m_listFish)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listFish.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                FishInfo info = new FishInfo();
                info.doDecode(DataIn);
                m_listFish.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_IntoAquariumRes();
        }
    }
}
