/*
 * Fills one row of the cabinet list from a dictionary of blind box data. InitData copies the keys
 * into a list and gives cell i the entry at position min + i, hiding cells past the count;
 * HideAllItem hides every cell, which also releases their icons.
 */
using Common;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
namespace Modules.UI
{
    public class  UI_Cell_CabinetRow : MonoBehaviour
    {
        [SerializeField] private UI_Cell_CabinetGoods[] m_ArryGoods;
         
        public void InitData(int min, int max, ClientData.BlindBoxFilter_Cabine currType, UI_BlindBoxWnd m_Wnd, Dictionary<uint, BlindboxData> data)
        {
            int _currCount = data.Count;
            var  keyList = new List<UInt32>(data.Keys);
            for (int i = 0 , length= m_ArryGoods.Length; i < length; i++)
            {
                if (min + i >= _currCount)
                {
                    m_ArryGoods[i].HideUI();
                    continue;
                }
                m_ArryGoods[i].ShowUI(currType, m_Wnd, keyList[min + i], data[keyList[min + i]]);
            }
        }

        public void HideAllItem ()
        {
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                m_ArryGoods[i].HideUI();
            }
        }
    }
}
