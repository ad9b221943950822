/*
 * Fills one row of sticker cells. Cell i shows 1-based index min+i+1 while min+i is below the
 * group's configured count, and is hidden otherwise. For example, with min 8, count 10 and four
 * cells, indices 9 and 10 show and the last two cells hide.
 */
using UnityEngine;

namespace Modules.UI
{

    public class UI_Cell_StickerRow : MonoBehaviour
    {

        [SerializeField]
        private UI_Cell_Sticker[] m_ArrySticker;

        public void InitData(int min, int max, Item_t_sticker sticker, Item_t_sticker_details stickerDetails, bool isZoom)
        {
            int maxNum = Config_t_sticker_details.Singleton.GetMaxNum(sticker.f_GroupID);

            for (int i = 0, imax = m_ArrySticker.Length; i < imax; i++)
            {
                if (min + i >= maxNum)
                {
                    m_ArrySticker[i].Hide();
                }
                else
                {
                    m_ArrySticker[i].Show(min + i + 1, sticker, stickerDetails, isZoom);
                    m_ArrySticker[i].IsGif(stickerDetails);
                }
            }
        }

    }

}
