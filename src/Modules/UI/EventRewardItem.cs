/*
 * Holds a reward icon slot. ShowItem has an empty body, and HideItem deactivates the game object.
 */
using UnityEngine;

namespace Modules.UI
{
    public class EventRewardItem : MonoBehaviour
    {
        [SerializeField]
        UITexture Icon;

        Common.ImageAssetItem IconAsset;

        public void ShowItem()
        {
            
        }

        public void HideItem()
        {
            gameObject.SetActive(false);
        }
    }
}
