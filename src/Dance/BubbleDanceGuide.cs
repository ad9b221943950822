namespace Dance
{
    /// <summary>
    /// 泡泡新手引导: the bubble mode on the guide's song, difficulty one.
    /// </summary>
    public class BubbleDanceGuide : BubbleDance
    {
    }
}
