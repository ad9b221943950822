using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 精灵进阶: the panel where spirits and exp items are picked to feed one spirit. A picked
    /// spirit sits in a slot; pressing the slot's delete button gives the slot back.
    /// </summary>
    public class UI_SpiritAdvance : MonoBehaviour
    {
        public void UnSelectSpirit(UI_Cell_SelectedSpirit cell)
        {
            cell.OnHide();
        }
    }
}
