/*
 * Starts a game SDK session inside Unity and carries payment, privacy, rating and real-name checks
 * for it. A persistent singleton component builds a signed device-info query, fetches the init XML
 * with WWW, and stores the payment URI, token, ad URI and privacy link in static fields that later
 * calls read. A purchase goes through OpenStore, which uses AppendCommand to add command and
 * payment-method parameters to the stored payment URI. The result is either opened in a browser or
 * fetched synchronously as an order XML and handed to ZALRANEXConector. Payment calls need
 * InitGame's response first, because without StoreUri OpenStore does nothing.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using SeldaLor;
using SeldaLor.Utilities;
using LitJson;
namespace SeldaLor
{
    /// <summary>
    /// Scene singleton; the static fields below are shared process-wide and are filled from the
    /// init response, so every instance and static helper sees the same session state.
    /// </summary>
    public class ZALRANEX : MonoBehaviour
    {
        /// <summary>
        /// Reassigned to the live component in Awake, so readers should use it only after Awake has
        /// run.
        /// </summary>
        public static ZALRANEX _Instance = new ZALRANEX();
        string WebRequestStr;
        /// <summary>
        /// Set from the Payment element's Url attribute in ParseInitialize; OpenStore returns
        /// without doing anything while it is still null.
        /// </summary>
        static Uri StoreUri;
        /// <summary>
        /// Taken from the Token element's Id attribute; appended to the language, privacy, payment,
        /// rating and certification requests.
        /// </summary>
        public static string Token;
        /// <summary>
        /// Copy of appKey made in InitGame, so static and later request builders can read the key
        /// without the instance.
        /// </summary>
        public static string iAppKey;
        public static string _user, _password;
        /// <summary>
        /// Parsed from Config/Community/Open with int.Parse; a non-integer text throws and stops
        /// ParseInitialize before the later statics are set.
        /// </summary>
        public static int bubbleSwitch;
        string deviceName;
        string viewWidth, viewHeight, scaleFactor, deviceId;
        public string osName;
        public string osVersion;
        public string appVersion;
        public string appUrl;
        string appPlatformVersion;
        string ratingState;
        /// <summary>
        /// 用户是否评论
        /// </summary>
        public bool isRating;

        #region 变量设置

        public string language;
        string url;
        /// <summary>
        /// Loaded from PlayerPrefs at the end of InitGame; PlayerPrefs.GetInt yields 0 when the key
        /// has never been stored.
        /// </summary>
        public int IsSignInSuccess;
        public string sign;
        /// <summary>
        /// AppKey
        /// </summary>
        private string appKey = "YOUR_APP_KEY";
        /// <summary>
        /// These device fields start empty and are concatenated as empty query values, for example
        /// "devicefirmwareversion=&amp;".
        /// </summary>
        private string deviceFirmwareVersion = "";
        private string deviceHardwareVersion = "";
        private string deviceManufacturer = "";
        private string region = "";
        /// <summary>
        /// URL-escaped and appended to the server's GoogleAdURI text in ParseInitialize.
        /// </summary>
        public string googleAdKey;
        /// <summary>
        /// 全屏模式Ad
        /// </summary>
        public string FullSceneAdkey;
        /// <summary>
        /// 横屏模式Ad
        /// </summary>
        public string TableAdKey;
        /// <summary>
        /// 横幅模式Ad
        /// </summary>
        public string BannerAdKey;
        /// <summary>
        /// 退出插屏广告
        /// </summary>
        [NonSerialized]
        public string ExitAdKey = "YOUR_EXIT_AD_KEY";
        public static string GoogleAdURI;
        public static string DisplayCustomerCenter;
        /// <summary>
        /// 隐私条款链接
        /// </summary>
        public static string privacyUrl;
        /// <summary>
        /// UserUrl with its "/{0}" segment removed; PrivacyAsync uses it when the localized page
        /// cannot be fetched.
        /// </summary>
        public static string privacynolanUrl;
        public static string BubbleDebug;
        /// <summary>
        /// Falls back to 0 when the PlayerLevel element is missing or is not an integer.
        /// </summary>
        public static int PlayerLevel;
        /// <summary>
        /// Copied from device info in InitGame; XmlParse uses it as the key into the order's
        /// msGoodsKeyJson object.
        /// </summary>
        string msappid;
        /// <summary>
        /// Set by XmlParse; true routes the order to MicrosoftPurchase2, false to
        /// MicrosoftPurchase. A failed parse leaves the earlier value in place.
        /// </summary>
        public static bool isGetmsId;
        /// <summary>
        /// GetCertificationStatus compares this with "CN" to log a region warning.
        /// </summary>
        public string CurrentRegion;
        #endregion
        /// <summary>
        /// DontDestroyOnLoad keeps this component, and any coroutine it is running, alive across
        /// scene loads.
        /// </summary>
        void Awake()
        {
            _Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Builds the signed init query from fixed view values and device info, then starts the
        /// request as a coroutine, so the method returns before any response arrives.
        /// </summary>
        public void InitGame()
        {
            // Exceptions from the device-type read or the log are swallowed so that the request
            // below is still sent.
            try
            {
                osName = SystemInfo.deviceType.ToString() ?? "";
                Debug.Log(language);
            } catch
            {

            }

            // Fixed view size; only viewWidth and viewHeight reach the query, while ScaleFactor is
            // taken from the device info.
            viewWidth = "800"; viewHeight = "480"; scaleFactor = "1";
            deviceId = SystemInfo.deviceUniqueIdentifier;
            appPlatformVersion = "10";
            deviceName = SystemInfo.deviceType.ToString();
          
            // Each dis property is concatenated directly; in C# string concatenation a null
            // property contributes an empty string.
            MgSDKCSharpDLL.DeviceInfoStruct  dis = MgSDKCSharpDLL.GetDeviceInfo();
            // Query text without the base URL, passed to CreateSign.Sign; the empty tickcount
            // value produces "tickcount=&isdebug=False".
            string strOut = "viewwidth=" + viewWidth + "&viewheight=" + viewHeight + "&ScaleFactor=" + dis.ScaleFactor
            + "&key=" + appKey + "&deviceid=" + deviceId
            + "&sdkversion=1.0.0.0&OSName=" + dis.OSName + "&OSVersion=" + dis.OSVersion
            + "&appversion=" + appVersion + "&appurl=" + appUrl + "&appplatformversion=" + dis.AppPlatformVersion
            + "&devicename=" + deviceName + "&devicefirmwareversion=" + deviceFirmwareVersion + "&devicehardwareversion=" + deviceHardwareVersion + "&devicemanufacturer=" + deviceManufacturer + "&advertisingid=" + dis.AdvertisingId
            + "&tickcount=" + "&isdebug=False&Region=" + dis.Region + "&Language=" + dis.Language
            + "&Sdkflag=" + dis.Sdkflag + "&PackageName=" + dis.PackageName + "&Cid=" + dis.Cid + "&Ashwid=" + dis.Ashwid + "&Msappid=" + dis.Msappid + "&Packageversion=" + dis.Packageversion
            + "&DeviceId=" + dis.DeviceId + "&SDKVersion=" + dis.SDKVersion + "&_=" + DateTime.Now.Ticks.ToString()
            + "&sign=" + sign;
            // The signing key passed to CreateSign.Sign is the app key followed by the endpoint
            // URL; the rating and certification requests use the same pattern with their own
            // endpoints.
            string appKeys = appKey + Service.UrlInvariant.InitUrl;

            sign = CreateSign.Sign(strOut, appKeys);

           // Full request URL: the init endpoint, "?", then the same parameter list used for
           // signing.
           url = Service.UrlInvariant.InitUrl + "?viewwidth=" + viewWidth + "&viewheight=" + viewHeight + "&ScaleFactor=" + dis.ScaleFactor
            + "&key=" + appKey + "&deviceid=" + deviceId  
            + "&sdkversion=1.0.0.0&OSName=" + dis.OSName + "&OSVersion=" + dis.OSVersion  
            + "&appversion=" + appVersion + "&appurl=" + appUrl + "&appplatformversion=" + dis.AppPlatformVersion 
            + "&devicename=" + deviceName + "&devicefirmwareversion=" + deviceFirmwareVersion + "&devicehardwareversion=" + deviceHardwareVersion + "&devicemanufacturer=" + deviceManufacturer + "&advertisingid=" + dis.AdvertisingId
            + "&tickcount=" + "&isdebug=False&Region=" + dis.Region + "&Language=" + dis.Language
            + "&Sdkflag=" + dis.Sdkflag + "&PackageName=" + dis.PackageName + "&Cid=" + dis.Cid + "&Ashwid=" + dis.Ashwid + "&Msappid=" + dis.Msappid + "&Packageversion=" + dis.Packageversion 
            + "&DeviceId=" + dis.DeviceId + "&SDKVersion=" + dis.SDKVersion + "&_=" + DateTime.Now.Ticks.ToString()
            + "&sign=" + sign;
           msappid = dis.Msappid;
           CurrentRegion = dis.Region; 
            iAppKey = appKey;
            Debug.LogError(url); 
            // The coroutine fills Token and StoreUri later, so callers must wait for
            // zalranexInitSuccessEvent before using them.
            StartCoroutine(WebWWRequest());

            IsSignInSuccess = PlayerPrefs.GetInt("IsSignInSuccess");
        }
        /// <summary>
        /// Parses the body only when WWW reports no error; an exception from ParseInitialize ends
        /// the coroutine before the success event is raised.
        /// </summary>
        IEnumerator WebWWRequest()
        {
            WWW www = new WWW(url);
            yield return www;
            Debug.Log(www.text);
            if (www.isDone && www.error == null)
            {
                WebRequestStr = www.text;
                Debug.Log("WebRequestStr:" + WebRequestStr);
                // XmlDocument.LoadXml throws on a body that is not XML, which also ends this
                // coroutine here.
                ParseInitialize(WebRequestStr);
                // The language push starts only inside this branch, so with no subscriber on the
                // event the server language is never set.
                if (ZALRANEXConector.zalranexInitSuccessEvent != null)
                {
                    ZALRANEXConector.zalranexInitSuccessEvent();
                    StartCoroutine(SetServerLan(PlayerPrefs.GetString("Language_MSG")));
                }
            }

        }
        void Update()
        {
            GetRatingState();
        }
        /// <summary>
        /// Sends the stored language to the server with the token from ParseInitialize; the
        /// response is awaited but ignored.
        /// </summary>
        IEnumerator SetServerLan(string lan)
        {
            WWW www = new WWW(Service.UrlInvariant.SetLanUrl + "?token=" + Token + "&language=" + lan);
            yield return www;
        }
       /// <summary>
       /// Reads its values from the child elements of the root in a fixed order. A missing element
       /// throws a NullReferenceException and leaves every later static unset; only PlayerLevel is
       /// guarded.
       /// </summary>
       public void ParseInitialize(string str)//返回解析付费接口
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(str);  
            Debug.Log("str：" + str);
            XmlElement root = xml.DocumentElement;
            Debug.Log(string.Format("elm：{0}", root));

            // The Uri(string) constructor needs an absolute URI, which AppendCommand relies on
            // when it reads Query.
            StoreUri = new Uri(root.SelectSingleNode("Payment").Attributes.GetNamedItem("Url").InnerText);

            Token = root.SelectSingleNode("Token").Attributes.GetNamedItem("Id").InnerText;


            bubbleSwitch = int.Parse(root.SelectSingleNode("Config/Community/Open").InnerText);

            // The element text is a prefix: the escaped ad key is appended straight after it, so
            // the text must end where the key value belongs.
            GoogleAdURI = root.SelectSingleNode("GoogleAdURI").InnerText + WWW.EscapeURL(googleAdKey);

            DisplayCustomerCenter = root.SelectSingleNode("DisplayCustomerCenter").InnerText;

            BubbleDebug = root.SelectSingleNode("Debug").InnerText;

            XmlNode privacy = root.SelectSingleNode("Privacy");

            // The return value is discarded; ParsePrivacy sets privacyUrl itself, immediately or
            // later through PrivacyAsync.
            ParsePrivacy(privacy);

            try
            {
                PlayerLevel = int.Parse(root.SelectSingleNode("PlayerLevel").InnerText);
            }
            catch (Exception)
            {
                PlayerLevel = 0;
               
                Debug.LogError("PlayerLevel参数设置错误,请在后台里面重新修改");
            }
            Debug.Log("StoreUri:" + StoreUri + "||Token:" + Token);
        }
       /// <summary>
       /// Two modes. A UserUrl containing "{0}" gets a language code and is checked asynchronously.
       /// Any other UserUrl gets token and app_key parameters at once. In the first mode the
       /// returned privacyUrl is the value from before the check, so callers should read the static
       /// after PrivacyAsync finishes.
       /// </summary>
       internal string ParsePrivacy(XmlNode root)
        {
            string userUrl = root.SelectSingleNode("UserUrl").InnerText;
            string policyUrl = root.SelectSingleNode("PolicyUrl").InnerText;
            if (userUrl.Contains("{0}"))
            {
                string PrivacyLanguage = "en-US";

                if (PlayerPrefs.HasKey("Language"))
                {
                    // Keeps the part before the first '-', for example "zh-CN" becomes "zh"; a
                    // value without '-' is kept whole.
                    string[] temps = PlayerPrefs.GetString("Language").Split('-');
                    PrivacyLanguage = temps[0];
                }

                // For a template ending in "/privacy/{0}" this gives ".../privacy"; a placeholder
                // not preceded by '/' is left in place.
                privacynolanUrl = userUrl.Replace("/{0}", "");

                userUrl = userUrl.Replace("{0}", PrivacyLanguage);
                StartCoroutine(PrivacyAsync(userUrl));
                return privacyUrl;
            }
            else
            {
                // Adds the query with '?', so a UserUrl that already has a query would end up with
                // a second '?'.
                privacyUrl = userUrl + "?token=" + Token + "&app_key=" + iAppKey;

                return privacyUrl;
            }
        }
        /// <summary>
        /// Probes the localized page; any WWW error falls back to the language-free URL, so
        /// privacyUrl is always set once the request ends.
        /// </summary>
        public IEnumerator PrivacyAsync(string userUrl)
        {
           WWW getURl = new WWW(userUrl);
           
            yield return getURl;
            if (getURl.isDone&&getURl.error==null)
            {
                privacyUrl = userUrl;
            }
            else
            {
                privacyUrl = privacynolanUrl;
            }
        }
        /// <summary>
        /// Builds the purchase URL as text. Uri.Query includes the leading '?', so a length above 1
        /// means parameters already exist and '&amp;' is added; length 0 adds '?'; a bare '?'
        /// (length 1) adds nothing. Comment and CallbackId are read from the StoreNavigationCommand
        /// members, which hide the base ones.
        /// </summary>
        public static Uri AppendCommand(Uri uri, INavigationCommand command, PayMethodMode payMethodMode)//添加购买的商品
        {
            StoreNavigationCommand snc = command as StoreNavigationCommand;

            Uri result = uri;
            StringBuilder sb = new StringBuilder(result.OriginalString);
            if (result.Query.Length > 1)
            {
                sb.Append("&");
            }
            else if (result.Query.Length == 0)
            {
                sb.Append("?");
            }
            // Only the value is escaped; EscapeUriString leaves '&' and '=' unescaped, so such
            // characters inside Comment split into extra parameters.
            if (snc.Comment != null)
              sb.Append("comment=").Append(Uri.EscapeUriString(snc.Comment));

            if (!string.IsNullOrEmpty(snc.CallbackId))
            {
                sb.Append("&callback=").Append(Uri.EscapeUriString(snc.CallbackId)).Append("&");
            }
            sb.Append("token=").Append(Token).Append("&");
            // The Sign parameter here is only the current tick count.
            sb.Append("Sign=").Append(DateTime.Now.Ticks.ToString());
            sb.Append("&paymenttype=" + payMethodMode.PaymentType + "&paymentcode=" + payMethodMode.PaymentCode + "&paymentcountry=" + payMethodMode.PaymentCountry);
            // Goods parameters are added only with a non-empty key and a positive count; the
            // DigitalGoodsCount setter already rejects counts of zero or less.
            if (snc != null && !string.IsNullOrEmpty(snc.DigitalGoodsKey) && snc.DigitalGoodsCount > 0)
            {
                sb.Append("&goodskey=").Append(Uri.EscapeUriString(snc.DigitalGoodsKey)).Append("&goodsnum=").Append(snc.DigitalGoodsCount.ToString());
            }
            // Built as a relative Uri so the assembled string is kept as it stands; ToString
            // returns it unchanged.
            result = new Uri(sb.ToString(), UriKind.Relative);
            return result;
        }
        /// <summary>
        /// A null command throws, and a missing StoreUri returns silently. The in-app path is
        /// chosen when the command asks for it or when PaymentType is "S"; every other case hands
        /// the URL to the system browser.
        /// </summary>
        public void OpenStore(INavigationCommand command, PayMethodMode payMethodMode)//执行额意图网页
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (StoreUri == null)
                return;
            StoreNavigationCommand snc = command as StoreNavigationCommand;
            Uri uri = AppendCommand(StoreUri, command, payMethodMode);
            Debug.Log(uri.ToString());
            if (snc.OpenMicrosoftPay || payMethodMode.PaymentType == "S")
            {
                // When isBuyEnd is false the request is dropped with no message.
                if (MicrosoftPayments.isBuyEnd)
                {
                    // GetMSOrderResult performs a synchronous HTTP GET, so the calling thread
                    // waits for the order server.
                    GetMSOrderResult(uri.ToString(), snc.Comment); 
                }
                // 微软支付
                return;
            }
            else
            {
                Application.OpenURL(uri.ToString());
            }
        }
        /// <summary>
        /// With isOnlyMicrosoft false the panel is shown and the UI mask starts; with true the
        /// panel is hidden and no mask starts. initPurchase runs in both cases whenever the panel
        /// has a PurchaseControl.
        /// </summary>
        public static void PaymentController(GameObject purchasePanle, bool isOnlyMicrosoft, string productId, int productCount,string payDescription,string callbackId)//点击购买付费的时候需要判断
        {
            if (!isOnlyMicrosoft)
            { ZALRANEXConector.UIEventMaskBegin(); }
            purchasePanle.SetActive(!isOnlyMicrosoft);
            PurchaseControl purchaseControl;
            // Unity's overloaded bool conversion of a component makes a missing PurchaseControl
            // false, so no call is made.
            if ((purchaseControl = purchasePanle.GetComponent<PurchaseControl>()))
            {
                purchaseControl.initPurchase(isOnlyMicrosoft, productId, productCount,payDescription,callbackId);
            }

        }
        #region 获取微软订单
        /// <summary>
        /// An empty string from GetPage marks any failure, because GetPage turns exceptions into
        /// "".
        /// </summary>
        public void GetMSOrderResult(string ur,string comment)//获取微软订单
        {
            string urs = GetPage(ur);
            if (!string.IsNullOrEmpty(urs))
            {
                XmlParse(urs,comment);
            }
            else
            {
                Debug.Log("获取微软订单xml失败!");
            }
        }

        /// <summary>
        /// 通过url 获取页面内容string
        /// </summary>
        /// <param name="requestUrl">url</param>
        /// <returns>string 页面内容</returns>
        public static string GetPage(string requestUrl)
        {
            // ServicePointManager.ServerCertificateValidationCallback is process-wide, so setting
            // it here applies to every later HttpWebRequest, not only this one.
            ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
            try
            {
                //打开地址  
                HttpWebRequest request = WebRequest.Create(requestUrl) as HttpWebRequest;
                               
                // A new container per call means no cookies carry over between requests.
                CookieContainer cookieContainer = new CookieContainer();
                request.CookieContainer = cookieContainer;
                request.Method = "GET";
                request.ContentType = "application/x-www-form-urlencoded";
                // GetResponse throws for HTTP error statuses, which the catch turns into an empty
                // string.
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string xmlStr = reader.ReadToEnd();
                
                return xmlStr;
               
            } catch (Exception e) {
                Console.Write(e);
                return "";
            }
        }
        /// <summary>
        /// A name mismatch or a missing certificate rejects at once. For other errors, each chain
        /// status other than RevocationStatusUnknown triggers a rebuild with online revocation over
        /// the whole chain and a one-minute retrieval timeout; the first failed rebuild returns
        /// false. A chain whose only problem is unknown revocation status is accepted.
        /// </summary>
        public static bool MyRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool isOk = true;
            if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
            {
                return false;
            }
            // If there are errors in the certificate chain, look at each error to determine the cause.
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                for (int i = 0; i < chain.ChainStatus.Length; i++)
                {
                    if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                        chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
                        bool chainIsValid = chain.Build((X509Certificate2)certificate);
                        if (!chainIsValid)
                        {
                            isOk = false;
                            break;
                        }
                    }
                }
            }
            return isOk;
        }

        /// <summary>
        /// Expects a "microsoft" root with an xmlResult child; any other result text logs
        /// xmlErrorMsg instead. A missing field throws inside the try and leaves the remaining
        /// fields null. Fields read before the failure keep their values.
        /// </summary>
        private void XmlParse(string xml, string comment)//解析微软支付内容
        {
            Debug.Log(xml);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode root = doc.SelectSingleNode("microsoft");
            Debug.Log(root.SelectSingleNode("xmlResult").InnerText.Trim());
            if (root.SelectSingleNode("xmlResult").InnerText.Trim() == "success")
            {

                MicrosoftPurchaseOrderInfo orderInfo = new MicrosoftPurchaseOrderInfo(); //微软订单 
                try
                {
                    orderInfo.orderKey = root.SelectSingleNode("orderKey").InnerText.Trim();
                    orderInfo.amount = root.SelectSingleNode("amount").InnerText.Trim();
                    orderInfo.currencyCode = root.SelectSingleNode("currencyCode").InnerText.Trim();
                    orderInfo.description = root.SelectSingleNode("description").InnerText.Trim();
                    orderInfo.notifyUrl = root.SelectSingleNode("notifyUrl").InnerText.Trim();
                    orderInfo.returnUrl = root.SelectSingleNode("returnUrl").InnerText.Trim();
                    orderInfo.secretKey = root.SelectSingleNode("secretKey").InnerText.Trim();
                    orderInfo.msGoodsKeyJson = root.SelectSingleNode("msGoodsKeyJson").InnerText.Trim();
                    // Example: msGoodsKeyJson {"app1":"p9"} with msappid "app1" gives productId
                    // "p9" and selects MicrosoftPurchase2; otherwise productId comes from the
                    // productId element.
                    if (orderInfo.msGoodsKeyJson != "" && msappid != "")
                    {
                        Debug.Log("msGoodsKeyJson msappid 以获取" + orderInfo.msGoodsKeyJson);
                        JsonData jd = JsonMapper.ToObject(orderInfo.msGoodsKeyJson);
                        orderInfo.productId = jd[msappid].ToString();
                        Debug.Log("productId=" + orderInfo.productId);
                        isGetmsId = true;
                    }
                    else
                    {
                        Debug.Log("msGoodsKeyJson 或 msappid 没有获取");
                        orderInfo.productId = root.SelectSingleNode("productId").InnerText.Trim();
                        isGetmsId = false;
                    }
                }
                catch 
                {
                    Debug.Log("Fail:can't get orderInfo!!");
                }
                // secretKey is read before msGoodsKeyJson and productId, so a failure in those
                // later reads still dispatches an order, whose productId may then be null.
                if (!string.IsNullOrEmpty(orderInfo.secretKey))//判断内容密钥是否为空
                {
                    if (isGetmsId)
                    { ZALRANEXConector.MicrosoftPurchase2(orderInfo); }
                    else
                    { ZALRANEXConector.MicrosoftPurchase(orderInfo); }
                   
                }
            }
            else
            {
                XmlNode errorMsg = root.SelectSingleNode("xmlErrorMsg");
                Debug.Log("创建订单失败.Error::" + (errorMsg != null ? errorMsg.InnerText : ""));
            }
        }
       /// <summary>
       /// Returns the MD5 of the UTF-8 bytes as 32 uppercase hex characters, unlike byteToHexStr,
       /// which lowercases.
       /// </summary>
       private static string UserMd5(string str)//md5加密
        {
            string cl = str;
            StringBuilder pwd = new StringBuilder();
            MD5 md5 = MD5.Create();
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(cl));
            for (int i = 0; i < s.Length; i++)
            {
                pwd.Append(s[i].ToString("X2"));
            }
            return pwd.ToString();
        }
        /// <summary>
        /// Encodes the UTF-8 bytes of the message as Base64; this is an encoding, not encryption.
        /// </summary>
        public static string Base64Encode(string message)//Base64加密
        {
            return Convert.ToBase64String(Encoding.GetEncoding("utf-8").GetBytes(message));
        }
        /**
        * 将byte数组转换成16进制小写的字符串
        *
        * @param bytes 输入数组
        * @return 转换后的字符串
        */
        public static string byteToHexStr(byte[] bytes)
        {
            string sign = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    sign += bytes[i].ToString("X2");
                }
            }
            return sign.ToLower();
        }

        /**
     * 发送微软支付信息.
     *
     * @param orderInfo the order info bean
     * @param status    the status string
     */
        public void MSPurchaseSendReport(MicrosoftPurchaseOrderInfo orderInfo, string status)
        {
            Debug.Log("MSPurchaseSendReport>>>" + orderInfo.productId + orderInfo.transactionid);
            string ur = orderInfo.notifyUrl + "?orderkey=" + orderInfo.orderKey + "&transactionid=" + orderInfo.transactionid
                + "&amount=" + orderInfo.amount + "&description=" + URLEncoder.Encode(orderInfo.description) + "&currencycode=" + orderInfo.currencyCode
                + "&status=" + status + "&version=v1&sign=";
            MD5Managed signBuilds = new MD5Managed();
            string secretKeyForOpen = orderInfo.secretKey;
            byte[] secretKeyForOpenBuf = Encoding.UTF8.GetBytes(secretKeyForOpen);
            byte[] secretKeyForOpenByteArray = signBuilds.ComputeHash(secretKeyForOpenBuf);
            string stringForSign = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",
                    "microsoft", orderInfo.amount, orderInfo.currencyCode, orderInfo.transactionid, status,
                    byteToHexStr(secretKeyForOpenByteArray));
            byte[] stringForSignBuf = Encoding.UTF8.GetBytes(stringForSign);
            string sign = byteToHexStr(signBuilds.ComputeHash(stringForSignBuf));
            // The query built above ends with "sign=", so the hex digest becomes that parameter's
            // value.
            ur += sign;
             Debug.Log("md5Sign:::" + sign);
            Debug.Log("MSPurchaseSendReport>>ur::" + ur);
            string strHtml = GetPage(ur);
            Debug.Log("MSPurchaseSendReport>>www::" + strHtml);
        }

        /**
     * 返回微软支付结果
     *
     * @param orderInfo
     * @return
     */
        public void MSPaymentCanle(MicrosoftPurchaseOrderInfo orderInfo)
        {
            string strHtml = GetPage(orderInfo.returnUrl);
            Debug.Log("MSPurchaseSendReport>>www::" + strHtml);
        }
        #endregion
        /// <summary>
        /// 请求验证是否已评价接口
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private IEnumerator WebWRequestRating(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            Debug.Log("RequestRating!!!" + www.text);
            if (int.Parse(www.text) > 0)
            {
                isRating = true;
                Debug.Log("用户已完成评价");
            }
            else
            {
                isRating = false;
                Debug.Log("用户未完成评价");
            }
        }
        
        /// <summary>
        /// 实名认证状态
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private IEnumerator WebWRequestCertification(string url)
        {
            WWW www = new WWW(url);

            yield return www;

            LoadXmlCertification(www.text);
        }
        /// <summary>
        /// 节假日状态
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private IEnumerator WebWRequestCertificationtime(string url)
        {
            WWW www = new WWW(url);

            yield return www;
            Debug.Log("节假日状态!!!" + www.text);
            LoadXmlCertificationtime(www.text);
        }
        /// <summary>
        /// 是否可以有好评提示
        /// </summary>
        public void ShowRatingReview()
        {
            IsRatingReview();
            if (ZALRANEXConector.Token != null && ZALRANEXConector.Token != "" && !isRating)
            {
                Debug.Log("开始调用好评接口");
            }
        }
        /// <summary>
        /// 获取好评状态接口
        /// </summary>
        public void GetRatingState()
        {
        }
        /// <summary>
        /// 获取实名认证状态
        /// </summary>
        public void GetCertificationStatus()
        {
            if (!ZALRANEXConector.sdkInitSuccess)
            {
                UnityEngine.Debug.LogError("初始化未完成");
            }
            if (!"CN".Equals(ZALRANEXConector.zalranex.CurrentRegion))
            {
                UnityEngine.Debug.LogError("当前设备地区未在中国");
            }
            if (!ZALRANEXConector.isLogin)
            {
                UnityEngine.Debug.LogError("当前未登陆账号");
            }
            // The signed text uses ZALRANEXConector.Token while the URL uses this class's static
            // Token; these are separate fields and must hold the same value for the request to
            // match its signature.
            string str = "token=" + ZALRANEXConector.Token + "&appkey" + iAppKey + "&customerkey" + ZALRANEXConector.UserId;
            string appKeys = iAppKey + SeldaLor.Service.UrlInvariant.CertificationstatusUrl;
            string sign = CreateSign.Sign(str, appKeys);
            string url = SeldaLor.Service.UrlInvariant.CertificationstatusUrl + "?token=" + Token + "&sign=" + sign;
            Debug.Log(url);
            StartCoroutine(WebWRequestCertification(url));
        }
        /// <summary>
        /// 开始反防沉迷请求
        /// </summary>
        public void StartAntiAdditionProcess()
        {
           
            if (Token != null && Token != "")
            {
                string str = "token=" + ZALRANEXConector.Token + "&appkey" + iAppKey + "&customerkey" + ZALRANEXConector.UserId;
                string appKeys = iAppKey + SeldaLor.Service.UrlInvariant.Certificationtime;
                string sign = CreateSign.Sign(str, appKeys);
                string url = SeldaLor.Service.UrlInvariant.Certificationtime + "?sign=" + sign;
                Debug.Log(url);
                StartCoroutine(WebWRequestCertificationtime(url));
            }

        }
        /// <summary>
        /// 实名认证状态
        /// </summary>
        /// <param name="path"></param>
        public void LoadXmlCertification(string path)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(path);
                XmlElement root = xmlDoc.DocumentElement;
                //                        <response>
                //    <result>True</result >
                //                        < errCode >-200</errCode>
                //                        <errMsg>用户未实名认证</errMsg>
                //                        <msg>未认证 </msg>
                //</response>

                XmlNode result = root.SelectSingleNode("result");
                XmlNode errCode = root.SelectSingleNode("errCode");
                XmlNode errMsg = root.SelectSingleNode("errMsg");
                XmlNode msg = root.SelectSingleNode("msg");
                Debug.Log(result.InnerText + "--" + errCode.InnerText + "--" + errMsg.InnerText + "--" + msg.InnerText);
                if (result.InnerText.Equals("True"))
                {
                    if (int.Parse(msg.InnerText) >= 18)
                    {
                        Debug.Log("用户已成年可以正常游戏");
                    }
                    else
                    {
                        Debug.Log("用户未成年开启防沉迷模式");
                      }

                }
                else
                {
                    Debug.Log("用户未完成实名认证");
                    StartAntiAdditionProcess();

                }

            }
            catch (Exception Ex)
            {
                UnityEngine.Debug.LogError(Ex.Message);
                return;
            }
        }
        /// <summary>
        /// 节假日状态
        /// </summary>
        /// <param name="path"></param>
        public void LoadXmlCertificationtime(string path)
        {
            try
            {
                JsonData jd = JsonMapper.ToObject(path);
                JsonData jdata = jd["data"];
                string holidays_flag = jdata["holidays_flag"].ToString();
                string timestamp = jdata["timestamp"].ToString();
                string datetime = jdata["datetime"].ToString();

                Debug.Log(holidays_flag + "--" + timestamp + "--" + datetime);
            }
            catch (Exception Ex)
            {
                UnityEngine.Debug.LogError(Ex.Message);
                return;
            }
        }
        /// <summary>
        /// 是否可以评价好评
        /// </summary>
        public void IsRatingReview()
        {
            if (Token != null && Token != "" && ZALRANEXConector.UserId != null && ZALRANEXConector.UserId != "")
            {
                string str = "token=" + ZALRANEXConector.Token + "&appkey" + iAppKey + "&customerkey" + ZALRANEXConector.UserId;
                string appKeys = iAppKey + SeldaLor.Service.UrlInvariant.IsratingUrl;
                string sign = CreateSign.Sign(str, appKeys);
                string url = SeldaLor.Service.UrlInvariant.IsratingUrl + "?appkey=" + iAppKey + "&customerkey=" + ZALRANEXConector.UserId + "&token=" + Token + "&sign=" + sign;
                Debug.Log(url);
                StartCoroutine(WebWRequestRating(url));
            }
            else
            {
                Debug.LogWarning("未获取到用户信息");
            }
            
        }
    }

    #region 微软订单信息
    /// <summary>
    /// XmlParse fills every property except transactionid, which must be assigned before
    /// MSPurchaseSendReport signs and sends it.
    /// </summary>
    public class MicrosoftPurchaseOrderInfo  //微软订单
    {
        public string productId { get; set; } //内容ID
        public string msGoodsKeyJson { get; set; }
        internal string transactionid { get; set; }
        public string orderKey { get; set; }
        public string amount { get; set; } //价格
        public string currencyCode { get; set; }//货币代码
        public string description { get; set; }//描述
        public string notifyUrl { get; set; }//消息链接
        public string returnUrl { get; set; }//返回链接
        public string secretKey { get; set; }//密匙
    }
    #endregion
    #region 命令意图
    /// <summary>
    /// A plain class despite its name. StoreNavigationCommand hides Comment and CallbackId with
    /// new, so values set through an INavigationCommand reference go to the base properties, while
    /// AppendCommand reads the derived ones.
    /// </summary>
    public class INavigationCommand//导航命令
    {
        /// <summary>
        /// Gets or sets PArent Container.
        /// </summary>
        public object ParentContainer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether information for back handling.
        /// </summary>
        public bool CanHandleBackRequest { get; set; }
        public string Comment { get; set; }
        public string CallbackId { get; set; }
    }
    public class StoreNavigationCommand : INavigationCommand
    {
        /// <summary>
        /// Backing field for DigitalGoodsCount; it starts at 1, so a new command has a count of
        /// one.
        /// </summary>
        public int _DigitalGoodsCount = 1;

        public StoreNavigationCommand()
        {
            // Inside this class the name resolves to the hiding property, so the base
            // CanHandleBackRequest stays false.
            CanHandleBackRequest = true;
        }
        /// <summary>
        /// Gets or sets PArent Container.
        /// </summary>
        new public object ParentContainer { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether information for back handling.
        /// </summary>
        new public bool CanHandleBackRequest { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether information for comment.
        /// </summary>
        new public string Comment { get; set; }
        new public string CallbackId { get; set; }
        public bool OpenMicrosoftPay { get; set; }
        /// <summary>
        /// Gets or sets the digital goods key.
        /// </summary>
        public string DigitalGoodsKey { get; set; }

        /// <summary>
        /// Gets or sets the digital goods count.
        /// </summary>
        public int DigitalGoodsCount
        {
            get
            {
                return this._DigitalGoodsCount;
            }

            set
            {
                // Zero or negative counts throw, so AppendCommand's count check passes for any
                // value set through this setter.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("DigitalGoodsCount must be greater than zero.");
                }

                this._DigitalGoodsCount = value;
            }
        }
    } 
    #endregion
    #region API接口
    /// <summary>
    /// Holds the device-info container read by InitGame and a command-line check for toast
    /// activation.
    /// </summary>
    public class MgSDKCSharpDLL
    {
        [Serializable]
        public class DeviceInfoStruct
        {
            private string viewWidth;
            public string ViewWidth
            {
                get { return viewWidth; }
                set { viewWidth = value; }
            }

            private string viewHeight;
            public string ViewHeight
            {
                get { return viewHeight; }
                set { viewHeight = value; }
            }

            private string deviceId;
            public string DeviceId
            {
                get { return deviceId; }
                set { deviceId = value; }
            }

            private string sDKVersion;
            public string SDKVersion
            {
                get { return sDKVersion; }
                set { sDKVersion = value; }
            }

            private string oSName;
            public string OSName
            {
                get { return oSName; }
                set { oSName = value; }
            }

            private string oSVersion;
            public string OSVersion
            {
                get { return oSVersion; }
                set { oSVersion = value; }
            }

            private string appPlatformVersion;
            public string AppPlatformVersion
            {
                get { return appPlatformVersion; }
                set { appPlatformVersion = value; }
            }

            private string region;
            public string Region
            {
                get { return region; }
                set { region = value; }
            }

            private string language;
            public string Language
            {
                get { return language; }
                set { language = value; }
            }

            private string scaleFactor;
            public string ScaleFactor
            {
                get { return scaleFactor; }
                set { scaleFactor = value; }
            }

            private string packageName;
            public string PackageName
            {
                get { return packageName; }
                set { packageName = value; }
            }
            /// <summary>
            /// 广告ID
            /// </summary>
            private string advertisingId;

            public string AdvertisingId
            {
                get { return advertisingId; }
                set { advertisingId = value; }
            }
            private string sdkflag;
            public string Sdkflag
            {
                get { return sdkflag; }
                set { sdkflag = value; }
            }
            private string cid;
            public string Cid
            {
                get { return cid; }
                set { cid = value; }
            }

            private string msappid;

            public string Msappid
            {
                get { return msappid; }
                set { msappid = value; }
            }
            private string ashwid;

            public string Ashwid
            {
                get { return ashwid; }
                set { ashwid = value; }
            }
            private string packageversion;

            public string Packageversion
            {
                get { return packageversion; }
                set { packageversion = value; }
            }

            public void FromJson(string a,string json)
            {

            }
        }
        public static DeviceInfoStruct GetDeviceInfo()
        {
            return new DeviceInfoStruct();
        }
        public static void Init()
        {
        }
        /// <summary>
        /// True when the process was started with the exact argument "-ToastActivated".
        /// </summary>
        public static bool IsToastActivated()
        {
            return containArgument("-ToastActivated");
        }
        /// <summary>
        /// Uses exact, case-sensitive equality; the first element, the executable path, is checked
        /// as well.
        /// </summary>
        static bool containArgument(string s)
        {
            string[] args = Environment.GetCommandLineArgs();
            foreach (string t in args)
            {
                if (s == t)
                    return true;
            }
            return false;
        }
    }
    #endregion

    #region 第三方登陆方式
    public class ThirdLogin
    {
        internal string Id { get; set; }
        internal string Name { get; set; }
        internal string Icon { get; set; }
        internal string Used { get; set; }

       /// <summary>
       /// Formats all four fields, for example "ThirdLogin[Id =a_1,Name=x,Icon=y,Used=z]".
       /// </summary>
       public override string ToString()
        {
            return string.Format("ThirdLogin[Id ={0},Name={1},Icon={2},Used={3}]", Id, Name, Icon, Used);
        }
    }
    #endregion
    #region 第三方登陆UI显示
    public class ThridLoginGroupUI
    {
        public Button button;

        /// <summary>
        /// Only index 0 changes the label. The fixed text is followed by the part of Id before the
        /// first '_': an Id of "wx_123" appends "wx", an Id without '_' is used whole, and a null
        /// Id throws.
        /// </summary>
        public void UpdateThridLogin(ThirdLogin tl, int index)
        {
            if (index == 0)
            {
                button.GetComponentInChildren<Text>().text = "第三方登录" + tl.Id.Split('_')[0];
            }
        }
    }
    #endregion
}
