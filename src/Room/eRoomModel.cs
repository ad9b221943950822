namespace Room
{
    /// <summary>
    /// 房间类型: the kind of room RoomModule.EnterRoom builds.
    /// </summary>
    public enum eRoomModel
    {
        None = 0,
        /// <summary>舞厅等待房间</summary>
        Waite,
        /// <summary>婚礼房间</summary>
        MarryRoom,
        /// <summary>精灵城</summary>
        SpiritCity,
        /// <summary>精灵城新手引导</summary>
        SpiritCityGuide,
        /// <summary>舞团房间</summary>
        DanceGroup,
        /// <summary>超粉复赛等待房间</summary>
        IdolPlayoffRoom,
        /// <summary>超粉通告等待房间</summary>
        IdolNoticeRoom,
        /// <summary>超粉出道等待房间</summary>
        IdolRoadWaitRoom,
        /// <summary>聚仙居等待房间</summary>
        CourtyardWait,
        /// <summary>庭院</summary>
        CourtyardExternal,
        /// <summary>游艇派对</summary>
        PartyRoom,
        /// <summary>世界之旅: 夏威夷</summary>
        Hawaii,
        /// <summary>世界之旅: 日本</summary>
        Japan,
        /// <summary>舞会</summary>
        DanceBall,
    }
}
