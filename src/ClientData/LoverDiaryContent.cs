namespace ClientData
{
    /// <summary>
    /// One entry of a couple's diary, as a page of the diary holds it: who wrote it, when
    /// (server time, seconds) and what.
    /// </summary>
    public class LoverDiaryContent
    {
        public uint RoleID;
        public uint Time;
        public string Content = string.Empty;
    }
}
