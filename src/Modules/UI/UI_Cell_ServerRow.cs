/*
 * Lays out one row of server cells: slot i shows server index min + i while that index is below
 * count, and is hidden otherwise.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_ServerRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_Server[] m_ArrayItem ;
        public int currentCount;
        public int dataCount;
        public void InitData( int min,int max,int count)
        {
            dataCount = count;
            for (int i = 0; i < m_ArrayItem.Length; i++)
            {
                // After the loop this holds min plus the last slot index; for example, min 6 with
                // 3 slots leaves 8.
                currentCount = min + i;
                if(min + i >= dataCount)
                {
                    m_ArrayItem[i].cachedGameObject.SetActive(false);
                }
                else
                {
                    m_ArrayItem[i].cachedGameObject.SetActive(true);
                    m_ArrayItem[i].InitUI(min + i);
                }

            }


        }
    }
}
