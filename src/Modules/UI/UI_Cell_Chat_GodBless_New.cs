using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The blessing banner of the world chat bar. The bar only keeps it; nothing here fills it.
    /// </summary>
    public class UI_Cell_Chat_GodBless_New : MonoBehaviour
    {
    }
}
