/*
 * Picks a random loading tip, with each tip's chance in proportion to its weight in the tips
 * table. The total weight is summed once, on first use, and then kept.
 */
using System;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    public class ClientTips : CSingleton<ClientTips>
    {
        int m_allweight = -1;
        int allweight
        {
            get
            {
                if (m_allweight < 0)
                {
                    m_allweight = 0;
                    var array = Config_t_tips.Singleton.Array;
                    foreach (var item in array)
                    {
                        m_allweight += (int)item.f_TipsWeight;
                    }
                }
                return m_allweight;
            }
        }
        public string GetTips()
        {
            // Each tip covers its own band of the roll. With weights 2, 3 and 5 the total is 10,
            // and a roll of 4 picks the second tip (2 is not above 4, but 5 is). If every weight
            // is zero, the first tip is returned.
            int weight1 = UnityEngine.Random.Range(0, allweight);
            UInt32 weight2 = 0;
            for (int i = 0, max = Config_t_tips.Singleton.Array.Length; i < max; i++)
            {
                weight2 += Config_t_tips.Singleton.Array[i].f_TipsWeight;
                if (weight2 > weight1)
                {
                    return Config_t_tips.Singleton.Array[i].f_TipsContent;
                }
            }

            return Config_t_tips.Singleton.Array[0].f_TipsContent;
        }
    }
}
