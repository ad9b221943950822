using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The couple's love tree: the love tree coins the role holds, the drop its rewards come
    /// from (t_marry_tree), and the watering, whose code and rewards are broadcast.
    /// </summary>
    public partial class ClientCouple
    {
        public const string str_LoveTreeReawrdRes = "ClientCouple_LoveTreeRewardRes";

        /// <summary>The love tree coins in the bag.</summary>
        public uint LoveTreeCoinCount
        {
            get
            {
                uint itemID = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.LoveTreeCoin);
                return CSingleton<ClientItem>.Singleton.GetItemAllCount(itemID);
            }
        }

        /// <summary>The drop of the love tree's row (the table holds the tree's one row).</summary>
        public uint GetLoveTreeRewardDropId()
        {
            return Config_t_marry_tree.Singleton.Array[0].f_DropID;
        }

        /// <summary>Waters the tree with this many coins.</summary>
        public void SendMsgWatering(uint count)
        {
            Common.AppInterface.ClientHandle.SendMsgWaterMarryTree(count, (GameMsg_S2C_WaterMarryTreeRes r) =>
            {
                Messenger<uint, List<RewardItemElem>>.Broadcast(str_LoveTreeReawrdRes, r.m_nMsgCode, r.m_listReward);
            });
        }
    }
}
