/*
 * Line shape kinds, with None as 0: Line, Curve, Circle and Customs.
 */
namespace Dance.MusicTool
{
    /// <summary>
    /// 线条类型
    /// </summary>
    public enum eLineType
    {
        None = 0,
        Line = 1,
        Curve = 2,
        Circle = 3,
        Customs = 4,
    }
}
