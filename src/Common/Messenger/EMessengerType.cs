namespace Common.Messenger
{
    /// <summary>
    /// The events of the guardian-angle prayer screens. Each id is the event's name, so the code that
    /// broadcasts or listens by the plain string meets the same event.
    /// </summary>
    public static class EMessengerType
    {
        public const string AddGodExpRes = "AddGodExpRes";
        public const string GetPrayInfoRes = "GetPrayInfoRes";
        public const string GodPrayRes = "GodPrayRes";
        public const string NotifyRefresnGodExpAndLevel = "NotifyRefresnGodExpAndLevel";
        public const string PushNotifySyncNewGod = "PushNotifySyncNewGod";
        public const string Str_ActivityADRes = "Str_ActivityADRes";
    }
}
