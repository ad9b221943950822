namespace ClientData
{
    /// <summary>
    /// How the friend lists are ordered: players online first, then the higher level first.
    /// </summary>
    public static class FriendInfoRules
    {
        public static int sortRule(FriendInfo a, FriendInfo b)
        {
            if (a.IsOnline != b.IsOnline)
            {
                return a.IsOnline ? -1 : 1;
            }
            return b.Level.CompareTo(a.Level);
        }
    }
}
