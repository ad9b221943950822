namespace Dance.MusicTool
{
    /// <summary>
    /// VOS长键类型
    /// </summary>
    public enum eVOSLongType
    {
        /// <summary>
        /// Long note segments run Start, Drag, Node, End; 0 means not a long note.
        /// </summary>
        None = 0,
        Start = 1,
        Drag = 2,
        Node = 3,
        End = 4,
        /// <summary>
        /// The chart's marker of a hold's head; it shows no note of its own.
        /// </summary>
        Head = 5,
    }
}
