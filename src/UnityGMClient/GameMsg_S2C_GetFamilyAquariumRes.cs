namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetFamilyAquariumRes : GameMsgBase
    {
        public List<OtherRolerFish> m_listRolerFish = new List<OtherRolerFish>();

        public GameMsg_S2C_GetFamilyAquariumRes() : base(GameMsgType.MSG_S2C_GetFamilyAquariumRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRolerFish.Count);
            foreach (OtherRolerFish item in m_listRolerFish)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRolerFish.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                OtherRolerFish info = new OtherRolerFish();
                info.doDecode(DataIn);
                m_listRolerFish.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFamilyAquariumRes();
        }
    }
}
