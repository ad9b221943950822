namespace Common.Messenger
{
    /// <summary>
    /// The events of the guardian-angle god screens. Each id is the event's name, so the code that
    /// broadcasts or listens by the plain string meets the same event.
    /// </summary>
    public static class EMessengerEvents
    {
        public const string NotifyRefresnGodExpAndLevel = "NotifyRefresnGodExpAndLevel";
        public const string PushNotifySyncNewGod = "PushNotifySyncNewGod";
        public const string SendMsgGodUpgradeRes = "SendMsgGodUpgradeRes";
    }
}
