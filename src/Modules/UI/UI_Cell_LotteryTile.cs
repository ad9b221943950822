/*
 * Holds one lottery tile's item sprite and lazily caches its Transform, so later accesses skip the
 * component lookup.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_LotteryTile : MonoBehaviour
    {
        [SerializeField] public UISprite spItem;
        private Transform trans;
        public Transform cachedTransform
        {
            get
            {
                if(trans==null)
                {
                    trans = transform;
                }
                return trans;
            }
        }
    }
}
