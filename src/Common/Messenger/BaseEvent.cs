namespace Common.Messenger
{
    /// <summary>
    /// The events of the start: connecting, logging in, choosing a server, creating a role and the
    /// first load of the world. Each id is the event's name, so the code that
    /// broadcasts or listens by the plain string meets the same event.
    /// </summary>
    public static class BaseEvent
    {
        public const string FinishLoading = "FinishLoading";
        public const string IsOpenMarqueeUI = "IsOpenMarqueeUI";
        public const string LoadWorldUIComplete = "LoadWorldUIComplete";
        public const string OnConnectRes = "OnConnectRes";
        public const string OnCreateAccountRes = "OnCreateAccountRes";
        public const string OnCreateRoleSuc = "OnCreateRoleSuc";
        public const string OnLoginClick = "OnLoginClick";
        public const string OnLoginRes = "OnLoginRes";
        public const string OnLoginStateChange = "OnLoginStateChange";
        public const string OnRequireCreateRole = "OnRequireCreateRole";
        public const string OnServerSelect = "OnServerSelect";
        public const string RefreshLoginButtonState = "RefreshLoginButtonState";
    }
}
