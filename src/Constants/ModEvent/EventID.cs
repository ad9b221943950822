namespace Constants.ModEvent
{
    /// <summary>
    /// The events of the mail and friend screens. Each id is the event's name, so the code that
    /// broadcasts or listens by the plain string meets the same event.
    /// </summary>
    public static class EventID
    {
        public const string OnGetRecommendFriendsRes = "OnGetRecommendFriendsRes";
        public const string OnMailDeleteRes = "OnMailDeleteRes";
        public const string OnMailGetItemRes = "OnMailGetItemRes";
        public const string OnMailOpenRes = "OnMailOpenRes";
    }
}
