using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The profile's themes and backgrounds: every dress-up item of the table (f_Type 1 a theme,
    /// 2 a background; the defaults are the table's items 6901 and 6900, f_Default 1).
    /// </summary>
    public class ClientDressup : CSingleton<ClientDressup>
    {
        private List<ClientDressupData> m_Goods;

        public List<ClientDressupData> GetDressUpGoods()
        {
            if (m_Goods == null)
            {
                m_Goods = new List<ClientDressupData>();
                foreach (Item_t_Dressup config in Config_t_Dressup.Singleton.Array)
                {
                    m_Goods.Add(ClientDressupData.CreateDressup(config.f_ItemID, config.f_Type == 2 ? DataType.Bg : DataType.Theme));
                }
            }
            return m_Goods;
        }
    }
}
