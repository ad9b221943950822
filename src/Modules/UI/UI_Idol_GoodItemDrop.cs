using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A reward icon of an idol road event: the item icon of its base, with the tag that marks an
    /// open activity's extra drop.
    /// </summary>
    public class UI_Idol_GoodItemDrop : UI_Idol_GoodItemBase
    {
        [SerializeField] GameObject ActivityTag;

        public void ShowActivityTag(bool show)
        {
            ActivityTag.SetActive(show);
        }
    }
}
