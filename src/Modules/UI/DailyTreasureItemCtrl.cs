using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A mode's treasure box in the challenge gather window; the window only holds the boxes.
    /// </summary>
    public class DailyTreasureItemCtrl : MonoBehaviour
    {
    }
}
