namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SpriteShopExchangeItemRes : GameMsgBase
    {
        public uint m_nExchangeID;
        public List<RewardItemElem> listRewards = new List<RewardItemElem>();

        public GameMsg_S2C_SpriteShopExchangeItemRes() : base(GameMsgType.MSG_S2C_SpriteShopExchangeItemRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExchangeID);
            DataOut.PutUShort((ushort)listRewards.Count);
            foreach (RewardItemElem item in listRewards)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUInt();
            listRewards.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                listRewards.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SpriteShopExchangeItemRes();
        }
    }
}
