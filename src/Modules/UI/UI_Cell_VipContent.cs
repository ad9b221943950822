/*
 * Shows a VIP feature's description and turns the row background on only for odd row indexes,
 * which stripes alternate rows. For example, row 3 gets a background and row 4 does not.
 */
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_VipContent : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelInfo = null;
        [SerializeField]
        private GameObject bg = null;

        public void Show(Item_t_vipcontent conf, uint rowIndex)
        {
            m_LabelInfo.text = conf.f_VIPContent;
            gameObject.SetActive(true);
            bg.SetActive(rowIndex%2 != 0);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
