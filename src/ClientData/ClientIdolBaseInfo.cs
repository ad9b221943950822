namespace ClientData
{
    /// <summary>
    /// A role's idol level and stats (feel, beat, technique, shape), and whether it is in a group.
    /// </summary>
    public partial class ClientIdolBaseInfo
    {
        public ushort idolLevel;
        public uint feel;
        public uint beat;
        public uint technique;
        public uint shape;
        public bool isHaveGroup;
    }
}
