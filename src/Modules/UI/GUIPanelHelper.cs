using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A helper a page keeps on its panel in the prefab; the mail page only holds it.
    /// </summary>
    public class GUIPanelHelper : MonoBehaviour
    {
    }
}
