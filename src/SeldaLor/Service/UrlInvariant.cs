namespace SeldaLor.Service
{
    internal class UrlInvariant
    {
        #region Api
        /// <summary>
        /// All properties below are built from this value each time they are read. Advert and
        /// AdvertConector write the same host directly into their own URLs instead.
        /// </summary>
        static string Host = "https://api.sdkhost.example";
        internal static string InitUrl { get => $"{Host}/init"; }

        internal static string SignInUrl { get => $"{Host}/user/signin"; }

        internal static string SignOutUrl { get => $"{Host}/user/signout"; }


        internal static string NormalSignUpUrl { get => $"{Host}/user/normalsignup"; }
        internal static string GetPayMethods { get => $"{Host}/store/getGoodsPay"; }

        internal static string UserAgreementWebUrl { get => $"{Host}/user/module"; }
        #endregion

        #region ScanMail
        /// <summary>
        /// 通过邮箱获取验证码
        /// </summary>
        internal static string GetEmailUrl { get => $"{Host}/user/sendIdentiEmail/bindEmailSave"; }
        /// <summary>
        /// 邮箱绑定
        /// </summary>
        internal static string BindEmailUrl { get => $"{Host}/user/bindEmailSaveSDK"; }
        #endregion

        #region NewAccount
        /// <summary>
        /// 获取新账号
        /// </summary>
        internal static string GetNewAccount { get => $"{Host}/user/getNewAccount"; }
        #endregion

        #region PhoneApi
        internal static string ratingUrl { get => $"{Host}/user/ratingReview"; }

        internal static string IsratingUrl { get => $"{Host}/user/isRatingReview"; }

        internal static string CertificationstatusUrl { get => $"{Host}/user/certificationstatus"; }

        internal static string Certificationtime { get => $"{Host}/user/certificationtime"; }

        internal static string SetLanUrl { get => $"{Host}/initlanguage"; }

        /// <summary>
        /// Ends with "token=", so callers append the token value directly.
        /// </summary>
        internal static string BubbleUrl { get => $"{Host}/csd/index?token="; }

        /// <summary>
        /// 更新资产
        /// </summary>
        internal static string UpdateAssetsUrl { get => $"{Host}/assets"; }

        #endregion
        #region Ad
        /// <summary>
        /// 资产操作
        /// </summary>
        internal static string UseAssetUrl { get => $"{Host}/asset/use"; }



        /// <summary>
        /// 广告奖励
        /// </summary>
        internal static string UpdateAdRewardsUrl { get => $"{Host}/rewards"; }
        /// <summary>
        /// 领取广告
        /// </summary>
        internal static string GetAdRewardUrl { get => $"{Host}/reward/get"; }

        /// <summary>
        /// Advert，Normal
        /// </summary>
        internal static string GetAdUrl { get => $"{Host}/ad"; }
        internal static string ShowAdUrl { get => $"{Host}/ad/show"; }
        internal static string ClickAdUrl { get => $"{Host}/ad/click"; }

        /// <summary>
        /// Advert，Task
        /// </summary>
        internal static string ScanTasksUrl { get => $"{Host}/ad/scantasks"; }
        internal static string GetAdTasksUrl { get => $"{Host}/ad/tasks"; }
        internal static string UpdateAdTaskStatusUrl { get => $"{Host}/ad/status"; }
        #endregion

        #region UrlCode
        /// <summary>
        /// ConfirmPhoneNumber
        /// </summary>
        internal static string PhoneSignUpUrl { get => $"{Host}/user/phonesignup"; }

        /// <summary>
        /// GetCode
        /// </summary>
        internal static string GetCodeUrl { get => $"{Host}/user/getcode"; } 
        #endregion
    }
}
