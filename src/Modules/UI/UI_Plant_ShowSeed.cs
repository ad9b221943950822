using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The seeds and fertilizers the plant panel offers; the one chosen (0 for none) is shared
    /// by its cells.
    /// </summary>
    public class UI_Plant_ShowSeed : MonoBehaviour
    {
        public static uint ChooseingID;
    }
}
