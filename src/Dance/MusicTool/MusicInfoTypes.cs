/*
 * Song language and style enums with explicit values; each ends with other, which is 4 for
 * language and 5 for style.
 */
namespace Dance.MusicTool
{
    /// <summary>
    /// 歌曲语言
    /// </summary>
    public enum eMusicLanguage
    {
        chinese = 0,
        english = 1,
        japanese = 2,
        korea = 3,
        other = 4,
    }

    /// <summary>
    /// 歌曲风格
    /// </summary>
    public enum eMusicStyle
    {
        pop = 0,
        rock = 1,
        blues = 2,
        hiphop = 3,
        rap = 4,
        other = 5,
    }
}
