using UnityEngine;

namespace JaldeLio
{
    /// <summary>The grey-out of the widgets under it; nothing is drawn here.</summary>
    public class Gray : MonoBehaviour
    {
    }
}
