using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The profile's themes and backgrounds: the two defaults and every dress-up item of the
    /// table (f_Type 1 a theme, 2 a background).
    /// </summary>
    public class ClientDressup : CSingleton<ClientDressup>
    {
        private List<ClientDressupData> m_Goods;

        public List<ClientDressupData> GetDressUpGoods()
        {
            if (m_Goods == null)
            {
                m_Goods = new List<ClientDressupData>();
                m_Goods.Add(ClientDressupData.CreateDressup(0, DataType.DefaultTheme));
                m_Goods.Add(ClientDressupData.CreateDressup(0, DataType.DefaultBg));
                foreach (Item_t_Dressup config in Config_t_Dressup.Singleton.Array)
                {
                    m_Goods.Add(ClientDressupData.CreateDressup(config.f_ItemID, config.f_Type == 2 ? DataType.Bg : DataType.Theme));
                }
            }
            return m_Goods;
        }
    }
}
