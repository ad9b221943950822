namespace ClientData
{
    /// <summary>
    /// The check-in's message names.
    /// </summary>
    public static class CheckInCommonDef
    {
        public const string Str_OnCheckInRes = "OnCheckInRes";
    }
}
