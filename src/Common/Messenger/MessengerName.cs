namespace Common.Messenger
{
    /// <summary>
    /// The events of the ad, VIP and mall-gift screens. Each id is the event's name, so the code that
    /// broadcasts or listens by the plain string meets the same event.
    /// </summary>
    public static class MessengerName
    {
        public const string OnRefreshVIPInfo = "OnRefreshVIPInfo";
        public const string Str_ActivityADRes = "Str_ActivityADRes";
        public const string Str_GetActivityADRewardRes = "Str_GetActivityADRewardRes";
        public const string Str_OnMallGiftClickItem = "Str_OnMallGiftClickItem";
        public const string Str_OnMallGiftItemId = "Str_OnMallGiftItemId";
    }
}
