/*
 * Builds one row of VIP comparison cells. It splits the config's f_VIPSubstance on '|' and clones
 * the m_Cell template once for each piece under m_Grid.
 */
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using Common;

namespace Modules.UI
{
    public class UI_Cell_CenterRow : MonoBehaviour
    {
        [SerializeField]
        private UIGrid m_Grid = null;
        [SerializeField]
        private GameObject m_Cell = null;


        public void Show(Item_t_vipcontent config, uint rowIndex)
        {
            gameObject.SetActive(true);

            var vipcontentArray = config.f_VIPSubstance.Split('|');
            // Cells are created only while the list is empty. A second Show on the same row
            // reactivates it but leaves the existing cells and their texts as they are.
            if (array.Count == 0)
            {
                for (int i = 0; i < vipcontentArray.Length; i++)
                {
                    UI_Cell_VipContentNum cell = GameObject.Instantiate(m_Cell.gameObject, m_Grid.transform).GetComponent<UI_Cell_VipContentNum>();
                    cell.gameObject.SetActive(true);
                    array.Add(cell);
                    // Columns are numbered from 1. For "a|b|c" the pieces get column indexes 1, 2
                    // and 3, and the cell compares these with the player's VIP level.
                    cell.Show(vipcontentArray[i], rowIndex,(ushort)(i+1));
                }
            }
        }

        private List<UI_Cell_VipContentNum> array = new List<UI_Cell_VipContentNum>();
    }
}
