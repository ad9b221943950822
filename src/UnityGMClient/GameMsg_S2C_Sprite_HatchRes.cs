namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the hatch ids of the rewards drawn follow.
    /// </summary>
    public class GameMsg_S2C_Sprite_HatchRes : GameMsgBase
    {
        public uint m_nRes;
        public List<ushort> m_listHatchIDs = new List<ushort>();

        public GameMsg_S2C_Sprite_HatchRes() : base(GameMsgType.MSG_S2C_Sprite_HatchRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutUShort((ushort)m_listHatchIDs.Count);
            foreach (ushort id in m_listHatchIDs)
            {
                DataOut.PutUShort(id);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_listHatchIDs.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_listHatchIDs.Add(DataIn.GetUShort());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_HatchRes();
        }
    }
}
