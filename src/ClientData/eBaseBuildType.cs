namespace ClientData
{
    /// <summary>
    /// The group's facility actions; each value is the facility's type in the facility sync.
    /// </summary>
    public enum eBaseBuildType : byte
    {
        BaseBuild = 2,
        FosterTree = 3,
        CleanHotSpring = 4,
    }
}
