namespace ClientData
{
    /// <summary>
    /// The tabs of the chat window: every line, the world's, the private talks, the dance group's,
    /// the system's.
    /// </summary>
    public enum eChatTagType
    {
        Total = 0,
        World = 1,
        Private = 2,
        Group = 3,
        System = 4,
    }
}
