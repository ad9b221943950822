namespace Common.Messenger
{
    /// <summary>
    /// The events of the baby screens, and of meeting. Each id is the event's name, so the code that
    /// broadcasts or listens by the plain string meets the same event.
    /// </summary>
    public static class MessengerEventDef
    {
        public const string Baby_AddTravelTool = "Baby_AddTravelTool";
        public const string Baby_CoupleSpeedStudy = "Baby_CoupleSpeedStudy";
        public const string Baby_CoupleStartStudy = "Baby_CoupleStartStudy";
        public const string Baby_GetBabyBagRes = "Baby_GetBabyBagRes";
        public const string Baby_HideFriend = "Baby_HideFriend";
        public const string Baby_IsCanCarryInRoom = "Baby_IsCanCarryInRoom";
        public const string Baby_OnBabyInfoChangedRes = "Baby_OnBabyInfoChangedRes";
        public const string Baby_OnBagChangedRes = "Baby_OnBagChangedRes";
        public const string Baby_OnCarryRes = "Baby_OnCarryRes";
        public const string Baby_OnClothesChangedRes = "Baby_OnClothesChangedRes";
        public const string Baby_OnExecuteActionRes = "Baby_OnExecuteActionRes";
        public const string Baby_OnGrowToChild = "Baby_OnGrowToChild";
        public const string Baby_OnStudyRes = "Baby_OnStudyRes";
        public const string Baby_OnStudySpeedRes = "Baby_OnStudySpeedRes";
        public const string Baby_OnTravelRes = "Baby_OnTravelRes";
        public const string Baby_OnTravelSucRes = "Baby_OnTravelSucRes";
        public const string Baby_ShowFriend = "Baby_ShowFriend";
        public const string Baby_UpdateWhenDeleteBaby = "Baby_UpdateWhenDeleteBaby";
        public const string MeetChangeStateRes = "MeetChangeStateRes";
    }
}
