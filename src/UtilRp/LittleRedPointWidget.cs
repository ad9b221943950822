using Common;
using UnityEngine;

namespace UtilRp
{
    /// <summary>
    /// The red dot of a badge node, made under a widget at a position and drawn just above it.
    /// </summary>
    public class LittleRedPointWidget : MonoBehaviour
    {
        public static LittleRedPointWidget Create(UIWidget parent, Vector3 pos)
        {
            NGUIAssetItem item = new NGUIAssetItem("common", "little_red_point");
            item.Load(null);
            GameObject dot = item.Instantiate(parent.transform);
            dot.transform.localPosition = pos;
            UIWidget widget = dot.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.depth = parent.depth + 1;
            }
            LittleRedPointWidget ui = dot.AddComponent<LittleRedPointWidget>();
            ui.Show = false;
            return ui;
        }

        public bool Show
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }
    }
}
