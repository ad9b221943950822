using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One blessing entry of the guardian angel window: the effect's icon and what it adds.
    /// </summary>
    public class BlessEffectItem : MonoBehaviour
    {
        [SerializeField]
        private UISprite iconSpr;

        [SerializeField]
        private UILabel valLbl;

        /// <summary>
        /// A copy of this item under the parent, shown.
        /// </summary>
        public BlessEffectItem Clone(GameObject parent)
        {
            BlessEffectItem item = NGUITools.AddChild(parent, gameObject).GetComponent<BlessEffectItem>();
            item.gameObject.SetActive(true);
            return item;
        }

        public void ShowItem(eBlessEffectType type, uint val)
        {
            iconSpr.spriteName = type.ToString();
            valLbl.text = string.Format("{0}+{1}", Localization.Get(type.ToString()), val);
        }
    }
}
