/*
 * Enums for VOS charts: channel, color, double-key part, slide direction, start position and
 * type-note marker. Each has None as 0.
 */
namespace Dance.MusicTool
{
    /// <summary>
    /// VOS通道
    /// </summary>
    public enum eVOSChannel
    {
        None = 0,
        A = 1,
        B = 2,
        C = 3,
        D = 4,
        /// <summary>
        /// Type, at 5, follows the four lettered channels, which run from 1 to 4.
        /// </summary>
        Type = 5,
    }

    /// <summary>
    /// VOS颜色
    /// </summary>
    public enum eVOSColor
    {
        None = 0,
        /// <summary>
        /// The colors aa to dd use the same values, 1 to 4, as channels A to D.
        /// </summary>
        aa = 1,
        bb = 2,
        cc = 3,
        dd = 4,
    }

    /// <summary>
    /// VOS双键类型
    /// </summary>
    public enum eVOSDoubleType
    {
        None = 0,
        Head = 1,
        End = 2,
    }

    /// <summary>
    /// VOS滑键方向
    /// </summary>
    public enum eVOSSliderDir
    {
        None = 0,
        /// <summary>
        /// Slide directions and start positions keep their Chinese identifiers as they stand, with
        /// values counted from 1.
        /// </summary>
        左 = 1,
        右 = 2,
    }

    /// <summary>
    /// VOS出生点
    /// </summary>
    public enum eVOSStartPos
    {
        None = 0,
        出生点1 = 1,
        出生点2 = 2,
        出生点3 = 3,
        出生点4 = 4,
    }

    /// <summary>
    /// VOS类型音符
    /// </summary>
    public enum eVOSTypeNote
    {
        None = 0,
        Start = 1,
        End = 2,
    }
}
