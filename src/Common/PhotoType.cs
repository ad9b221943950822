/*
 * Byte-backed photo kinds, where HeadIcon is 0, then Badge, then Idol.
 */
namespace Common
{
    public enum PhotoType:byte
    {
        HeadIcon = 0,
        Badge,
        Idol,
    }
}
