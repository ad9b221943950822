/*
 * Byte enums for the dynamic mode: four diagonal arrow directions numbered from 1, and key group
 * sizes.
 */
namespace Dance
{
    /// <summary>
    /// 动感箭头方向
    /// </summary>
    public enum eDynamicArrowDir : byte
    {
        LeftUp = 1,
        RightDown = 2,
        LeftDown = 3,
        RightUp = 4,
    }

    /// <summary>
    /// 动感按键组类型
    /// </summary>
    public enum eDynamicKeyGroupType : byte
    {
        /// <summary>
        /// Each key group's value equals its key count, from 4 to 12; Wait is 0.
        /// </summary>
        Wait = 0,
        Key4 = 4,
        Key6 = 6,
        Key8 = 8,
        Key10 = 10,
        Key12 = 12,
    }
}
