namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Item_AutoExChangeItemRes : GameMsgBase
    {
        public List<RewardItemElem> ListItem = new List<RewardItemElem>();

        public GameMsg_S2C_Item_AutoExChangeItemRes() : base(GameMsgType.MSG_S2C_Item_AutoExChangeItemRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)ListItem.Count);
            foreach (RewardItemElem item in ListItem)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ListItem.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                RewardItemElem info = new RewardItemElem();
                info.doDecode(DataIn);
                ListItem.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Item_AutoExChangeItemRes();
        }
    }
}
