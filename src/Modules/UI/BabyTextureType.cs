/*
 * Baby texture kinds Default, Study and Photo, numbered 0 to 2.
 */
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 贴图类型
    /// </summary>
    [SerializeField]
    public enum BabyTextureType
    {
        Default = 0,
        Study = 1,
        Photo = 2,
    }


}
