/*
 * Serializable activity tab entry that holds its id, transform, two name labels and two time
 * labels.
 */
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 活动页签
    /// </summary>
    [System.Serializable]
    public struct TabItem
    {
        public uint ActivityId;
        public Transform Trans;
        public UILabel ActivityName1;
        public UILabel ActivityName2;
        public UILabel TimeLabel1;
        public UILabel TimeLabel2;
        /// <summary>
        /// Config is still serialized but does not appear in the Inspector.
        /// </summary>
        [HideInInspector]
        public Item_t_activity Config;
    }
}
