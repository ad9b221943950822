using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The activities' state that the rest of the client asks about, such as whether the
    /// carnival (whose prices the mall then uses) is on.
    /// </summary>
    public partial class ClientActivity : CSingleton<ClientActivity>, IClentDataProcesser
    {
        public const string Activity_BusinessStreetIsShow = "Activity_BusinessStreetIsShow";
        public const string Activity_DancerGiftIsShow = "Activity_DancerGiftIsShow";
        public const string Activity_GetStarAvenueInfo = "Activity_GetStarAvenueInfo";
        public const string Activity_OnBuySpecialGiftFinished = "Activity_OnBuySpecialGiftFinished";
        public const string Activity_OnGetStarAvenueRankRes = "Activity_OnGetStarAvenueRankRes";
        public const string Activity_OnSynStarAvenueInfo = "Activity_OnSynStarAvenueInfo";
        public const string Activity_StarAvenueBuyLevelRes = "Activity_StarAvenueBuyLevelRes";
        public const string Activity_StarAvenueRewardRes = "Activity_StarAvenueRewardRes";
        public const string Activity_StarLightIsShow = "Activity_StarLightIsShow";

        public bool CarnivalOpen { get; private set; }

        public void RegisterMessage()
        {
            RegisterTuanZiGiftMessages();
        }

        partial void RegisterTuanZiGiftMessages();

        public void RemoveMessage()
        {
            RemoveTuanZiGiftMessages();
        }

        partial void RemoveTuanZiGiftMessages();

        public void ClearData()
        {
            CarnivalOpen = false;
            m_OpenActIds.Clear();
            m_ActivityExchanges.Clear();
            m_HatchPool = new UnityGMClient.ActivitySpriteHatchPool();
            IsOpenStarLight = IsOpenMagicMark = IsOpenSongZiTreasure = IsOpenTuanZiGift = false;
            DancerGiftIsOpen = SpecialGiftIsOpen = false;
            ActivityTuanZiGifit = null;
            _BusineExchangeInfo = null;
            m_AdInfos.Clear();
            CurrPage = 0;
            CurrRowItemDataList.Clear();
            MyRank = 0;
            SetStarAvenueInfo(new UnityGMClient.ActivityStarAvenue());
        }

        public void Update()
        {
        }
    }
}
