/*
 * VOS note kinds: None is 0, three Chinese-named kinds take 1 to 3, then Rest, ShowTime and
 * Critical.
 */
namespace Dance.MusicTool
{
    /// <summary>
    /// VOS音符类型
    /// </summary>
    public enum eVOSNoteType
    {
        None = 0,
        单键 = 1,
        长键 = 2,
        滑键 = 3,
        Rest = 4,
        ShowTime = 5,
        Critical = 6,
    }
}
