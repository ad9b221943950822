/*
 * Fills one row of pokedex cells from a shared list: slot i shows list[min + i], and slots past
 * the end of the list are hidden. With min 8, four slots and ten entries, slots 0 and 1 show
 * entries 8 and 9, while slots 2 and 3 hide.
 */
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network;
using UnityEngine;

namespace Modules.UI
{
    public class UI_MapRow : MonoBehaviour
    {
        [SerializeField] private UI_CellMapItemCtrl[] m_ArryItem;

        public void InitData(int min, int max, List<PersonalShowPokedexItem> list)
        {
            var totalItemCount = list.Count;
            for (var i = 0; i < m_ArryItem.Length; i++)
            {
                if (min + i < totalItemCount)
                {
                    m_ArryItem[i].ShowUI(list[min + i]);
                }
                else
                {
                    m_ArryItem[i].HideUI();
                }
            }
        }

        public void HideAllItem()
        {
            for (var i = 0; i < m_ArryItem.Length; i++)
            {
                m_ArryItem[i].HideUI();
            }
        }
    }
}
