// Part of the plain Firebase stand-in: analytics. There is no analytics service here, so the
// events the game logs go nowhere.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventEarnVirtualCurrency = "earn_virtual_currency";
        public const string EventLevelUp = "level_up";
        public const string EventLogin = "login";
        public const string EventPurchase = "purchase";
        public const string EventShare = "share";
        public const string EventSpendVirtualCurrency = "spend_virtual_currency";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterCurrency = "currency";
        public const string ParameterItemId = "item_id";
        public const string ParameterItemName = "item_name";
        public const string ParameterItems = "items";
        public const string ParameterTransactionId = "transaction_id";
        public const string ParameterValue = "value";
        public const string ParameterVirtualCurrencyName = "virtual_currency_name";
        public const string UserPropertyAllowAdPersonalizationSignals = "allow_personalized_ads";

        public static void LogEvent(string name) { }

        public static void LogEvent(string name, params Parameter[] parameters) { }

        public static void SetUserProperty(string name, string property) { }

        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
    }
}
