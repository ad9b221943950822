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
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                FishInfo item1 = new FishInfo();
                item1.doDecode(DataIn);
                m_listFish.Add(item1);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_IntoAquariumRes();
        }
    }
}
