/*
 * Fills one row of item cells from a start index into the shared list. Slots past the end of the
 * list are hidden; for example, 4 slots at index 8 of 10 items show 2 items and hide 2 slots.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;

namespace Modules.UI
{
    public class UI_QuickResolveRow :MonoBehaviour
    {
        [SerializeField] private UI_QuickResolveItem[] itemArray;


        public void InitData(int min, int max, List<ClientItemData> list)
        {

            int listCount = list.Count;
            for (int i = 0, length = itemArray.Length; i < length; i++)
            {
                if (min + i >= listCount)
                    itemArray[i].HideUI();
                else
                    itemArray[i].ShowUI(list[min + i]);
            }
        }

        public void HideAllItem()
        {
            for (int i = 0, length = itemArray.Length; i < length; i++)
                itemArray[i].HideUI();
        }
    }
}
