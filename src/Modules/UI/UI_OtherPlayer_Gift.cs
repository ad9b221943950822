using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// The gifts tab of another player's profile: the presents the player got, most first, in up to
    /// six cells; a hint when there are none.
    /// </summary>
    public class UI_OtherPlayer_Gift : MonoBehaviour
    {
        [SerializeField]
        private UI_CellGiftItem m_giftTemp;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UILabel m_labelNoGifts;

        private List<UI_CellGiftItem> m_giftItemList = new List<UI_CellGiftItem>();
        private int m_MaxGiftShowCount = 6;

        public void Reset(OtherPlayerInfo info)
        {
            gameObject.SetActive(true);
            List<CPresentInfo> allInfos = info.PresentInfo != null ? new List<CPresentInfo>(info.PresentInfo.MapPresent.Values) : new List<CPresentInfo>();
            allInfos.Sort((a, b) => b.Count.CompareTo(a.Count));
            int index = 0;
            foreach (CPresentInfo present in allInfos)
            {
                Item_t_present config = System.Array.Find(Config_t_present.Singleton.Array, p => p.f_PresentId == present.PresentID);
                if (config == null || index >= m_MaxGiftShowCount)
                    continue;
                if (index == m_giftItemList.Count)
                    m_giftItemList.Add(m_giftTemp.Instantiate(m_grid.transform));
                m_giftItemList[index].ShowAndReset(config, present.Count);
                index++;
            }
            for (int i = index; i < m_giftItemList.Count; i++)
                m_giftItemList[i].Hide();
            m_labelNoGifts.gameObject.SetActive(index == 0);
            m_grid.Reposition();
        }
    }
}
