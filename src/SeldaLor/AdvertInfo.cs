namespace SeldaLor
{
    public class AdvertInfo
    {
        /// <summary>
        /// 广告位Id
        /// </summary>
        public string AdvertPlaceId;
        /// <summary>
        /// 广告位Keys
        /// </summary>
        public string AdvertPlaceKey;
        /// <summary>
        /// 广告类型
        /// </summary>
        public string Type;
        /// <summary>
        /// 广告宽度
        /// </summary>
        public string Width;
        /// <summary>
        /// 广告高度
        /// </summary>
        public string Height;
        /// <summary>
        /// 广告刷新时间[10 秒]
        /// </summary>
        public string RefreshTime;
        /// <summary>
        /// 广告停止标记[0 为呈现，-1 停用，-2 暂停]
        /// </summary>
        public string StopFlag;
        /// <summary>
        /// 广告Id
        /// </summary>
        public string Id;
        /// <summary>
        /// 广告Key
        /// </summary>
        public string Key;
        /// <summary>
        /// 广告素材地址[广告图片地址，视频地址]
        /// </summary>
        public string Source;
        /// <summary>
        /// 广告素材类型[IMAGE 静态图片，VIDEO_URL 视频 URL，VIDEO_LOCAL_STORAGE 本地视频]
        /// </summary>
        public string ResourceType;
        /// <summary> 
        /// 公版网页
        /// </summary>
        public string MarketWebUrl;
        /// <summary>
        /// PC商店地址
        /// </summary>
        public string MarketStoreUrl;
        /// <summary>
        /// 23位暂为数字[微软PFN标识]
        /// </summary>
        public string MarketId;
        /// <summary>
        /// 是否填充
        /// </summary>
        public string IsForce;
        /// <summary>
        /// 视频长度[秒]
        /// </summary>
        public string VideoTime;

        public bool initSuccess = false;
    }
}
