using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SeldaLor
{
    /// <summary>
    /// Needs an Image on this object: it is hidden until the ad image loads, shown by ShowAd, and
    /// clicking it opens the advertiser page through OpenAdvert.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class Advert : MonoBehaviour ,IPointerClickHandler
    {
        [Header("广告位Key")]
        public string _advertplacekey;

        private string _originAdUrl = "https://api.sdkhost.example";
        private string _advertkey;
        private GameObject _closeBtn;
        public AdType _adType = AdType.Table;
        public AdAnchor _anchor;
        /// <summary>
        /// 广告信息
        /// </summary>
        protected AdvertInfo _advertInfo;

        private System.Action _refreshAd;
        private float _timer;
        private float _timeCold = -1f;

        private System.Action _quitAdAct;
        private System.Action _rewardAct;
        private System.Action _closeBtnAct;

        private bool _isShowOnce = false;
        /// <summary>
        /// Refresh only runs once ShowAd has set _timeCold from RefreshTime; with the default -1
        /// nothing is ever refetched. Each refresh redoes the whole fetch, parse and image load.
        /// </summary>
        private void Update()
        {
            if (_timeCold > 0)
            {
                _timer += Time.deltaTime;
                if (_timer >= _timeCold)
                {
                    _timer = 0;
                    if (_refreshAd!=null)
                    {
                        _refreshAd();
                    }
                }
            }
        }
        
        /// <summary>
        /// Exit-screen ads are never drawn; InitImage hooks OpenAdvert here, so the advertiser page
        /// opens when this object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (_quitAdAct!=null)
            {
                _quitAdAct();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OpenAdvert();
        }
        #region UI

        /// <summary>
        /// Expects a child named "close" holding a Button, or Find returns null and this throws.
        /// Calling it twice adds the close listeners twice.
        /// </summary>
        public void InitAdvert(string advertplacekey,AdType adType,System.Action action=null,System.Action closeCallBack=null)
        {
            _closeBtn = this.transform.Find("close").gameObject;
            _closeBtn.GetComponent<Button>().onClick.AddListener(CloseAdvert);
            _closeBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (closeCallBack != null)
                {
                    closeCallBack();
                }
            });
            // Also kept in _closeBtnAct so a failed load or a stopped placement can report closing
            // even though the button was never pressed.
            if (closeCallBack!=null)
            {
                _closeBtnAct += closeCallBack;
            }

            _advertplacekey = advertplacekey;
            _adType = adType;
            _rewardAct = action;

            // Stays hidden until GetAdImage has a sprite ready, so no empty frame shows.
            gameObject.GetComponent<Image>().enabled = false;

            // If the SDK is not ready yet, the fetch waits for its init event. The handler is
            // never removed, so a later init event would fetch again.
            if (!ZALRANEXConector.sdkInitSuccess)
            {
                ZALRANEXConector.zalranexInitSuccessEvent += InitAdvertInfo;
            }
            else
            {
                InitAdvertInfo();
            }
            
        }

        /// <summary>
        /// _isShowOnce is set after the base call, so it is still false during a fetch that runs
        /// synchronously inside it; that fetch only reads it later, on click.
        /// </summary>
        public void InitAdvert(string advertplacekey, AdType adType,AdAnchor adAnchor,System.Action action = null, System.Action closeAdCall = null, bool isShowOnce = false)
        {
            _anchor = adAnchor;
            InitAdvert(advertplacekey, adType, action, closeAdCall);
            _isShowOnce = isShowOnce;
        } 

        public void ShowAd()
        {
            gameObject.GetComponent<Image>().enabled = true;
            _closeBtn.SetActive(true);
            // A second call, such as after a timed refresh, keeps the existing timer and does not
            // add InitAdvertInfo to _refreshAd again.
            if (_timeCold > 0)
            {
                return;
            }
            float timeCold = -1f;
            // A missing, non-numeric or non-positive RefreshTime leaves timeCold at or below 0,
            // and the ad is then never refreshed.
            float.TryParse(_advertInfo.RefreshTime, out timeCold);
            if (timeCold>0)
            {
                _refreshAd += InitAdvertInfo;
                _timeCold = timeCold;
            }
        }
        public void CloseAdvert()
        {
            Debug.Log("关闭广告");
            Destroy(this.gameObject);
        }
        #endregion
        #region 逻辑

        public void AdShowWeb(string advertplacekey, string advertkey)
        {
            string url = _originAdUrl + "/advert/show?advertplacekey=" + advertplacekey + "&advertkey=" + advertkey + "&token=" + ZALRANEX.Token+"&sign="+ZALRANEX._Instance.sign;
            Debug.Log(url);
            ZALRANEX.GetPage(url);
        }


        /// <summary>
        /// Blocking request made through ZALRANEX.GetPage; its reply is parsed and drives the image
        /// load.
        /// </summary>
        private void InitAdvertInfo()
        {
            string url = _originAdUrl + "/advert?advertplacekey=" + _advertplacekey + "&token=" + ZALRANEX.Token+"&sign=" + ZALRANEX._Instance.sign;
            Debug.Log(url);
            string receive = ZALRANEX.GetPage(url);
            Debug.Log("MSPurchaseSendReport>>www::" + receive);
            XmlParse(receive);
        }

        /// <summary>
        /// LoadXml throws on an empty or malformed reply before _advertInfo is replaced. If there
        /// is no AdUnit node, InitImage is never called and the object stays hidden.
        /// </summary>
        private void XmlParse(string str)
        {
            XmlDocument xmldoc = new XmlDocument();
            // No resolver, so a DTD or external entity in the reply is never fetched.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(str);
            
            // 创建广告信息
            _advertInfo = new AdvertInfo();
            // 节点AdUnit
            XmlNode root = xmldoc.SelectSingleNode("AdUnit");
            if(root==null)
                return;
            // Any missing attribute or missing Ad node leaves initSuccess false; InitImage then
            // treats the placement as unavailable.
            try
            {
                _advertInfo.AdvertPlaceId = root.Attributes.GetNamedItem("AdvertPlaceId").InnerText;
                _advertInfo.AdvertPlaceKey = root.Attributes.GetNamedItem("AdvertPlaceKey").InnerText;
                _advertInfo.Type = root.Attributes.GetNamedItem("Type").InnerText;
                _advertInfo.Width = root.Attributes.GetNamedItem("Width").InnerText;
                _advertInfo.Height = root.Attributes.GetNamedItem("Height").InnerText;
                _advertInfo.RefreshTime = root.Attributes.GetNamedItem("RefreshTime").InnerText;
                _advertInfo.StopFlag = root.Attributes.GetNamedItem("StopFlag").InnerText;
                // 节点Item
                XmlNode item = root.SelectSingleNode("Ad");
                _advertInfo.Id = item.Attributes.GetNamedItem("Id").InnerText;
                _advertInfo.Key = item.Attributes.GetNamedItem("Key").InnerText;
                _advertInfo.Source = item.Attributes.GetNamedItem("Source").InnerText;
                _advertInfo.ResourceType = item.Attributes.GetNamedItem("ResourceType").InnerText;
                _advertInfo.MarketWebUrl = item.Attributes.GetNamedItem("MarketWebUrl").InnerText;
                _advertInfo.MarketStoreUrl = item.Attributes.GetNamedItem("MarketStoreUrl").InnerText;
                _advertInfo.MarketId = item.Attributes.GetNamedItem("MarketId").InnerText;
                _advertInfo.IsForce = item.Attributes.GetNamedItem("IsForce").InnerText;
                _advertInfo.VideoTime = item.Attributes.GetNamedItem("VideoTime").InnerText;
                _advertInfo.initSuccess = true;
            }
            catch
            {
                Debug.LogError("Fail:can't get advertInfo!!");
            }
            InitImage();
        }

        #endregion
        #region 广告图片

        private void InitImage()
        {
            // Only StopFlag "0" is shown (see AdvertInfo.StopFlag). This destroys just the Advert
            // component, so the GameObject and its close button stay.
            if (!_advertInfo.initSuccess || _advertInfo.StopFlag!="0")
            {
                if (_closeBtnAct!=null)
                {
                    _closeBtnAct();
                }
                Destroy(this);
                return;
            }
            
            // Exit-screen ads load no image. The click is sent and the page opens when this object
            // is destroyed.
            if (_adType == AdType.QuitScreen)
            {
                _quitAdAct += OpenAdvert;
                return;
            }

            int width = 400;
            int height = 80;
            // TryParse writes 0 on failure, so the 400x80 defaults are lost when the size
            // attributes are not numbers.
            int.TryParse(_advertInfo.Width, out width);
            int.TryParse(_advertInfo.Height, out height);
            StartCoroutine(GetAdImage(width, height));
        }

        /// <summary>
        /// Stretches the position Vector3 and then halves it, so Table and Down both place the
        /// centre at (Screen.width/2, rect.height/2), the bottom middle. Up and Right work out the
        /// centre from the top and right edges.
        /// </summary>
        private void SetAdPosition(Rect rect)
        {
            if (_anchor== AdAnchor.Normal)
            {
                switch (_adType)
                {
                    case AdType.Table:
                        transform.position = new Vector3(Screen.width, rect.height, 0) * 0.5f;
                        break;
                    case AdType.Spread:
                        transform.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (_anchor)
                {
                    case AdAnchor.Up:
                        transform.position = new Vector3(Screen.width * 0.5f, Screen.height - rect.height * 0.5f, 0);
                        break;
                    case AdAnchor.Down:
                        transform.position = new Vector3(Screen.width, rect.height, 0) * 0.5f;
                        break;
                    case AdAnchor.Center:
                        transform.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
                        break;
                    case AdAnchor.Left:
                        transform.position = new Vector3(rect.width, Screen.height, 0) * 0.5f;
                        break;
                    case AdAnchor.Right:
                        transform.position = new Vector3(Screen.width - rect.width * 0.5f, Screen.height * 0.5f, 0);
                        break;
                    default:
                        transform.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
                        break;
                }
            }
        }

        protected IEnumerator GetAdImage(int width, int height)
        {
            WWW www = new WWW(_advertInfo.Source);
            yield return www;
            // On a download error nothing is shown or reported and the object stays hidden.
            if (www.isDone && www.error == null)
            {
                try
                {
                    Texture2D tex = new Texture2D(width, height);
                    www.LoadImageIntoTexture(tex);

                    Rect rect = new Rect(0f, 0f, width, height);
                    Sprite sp = Sprite.Create(tex, rect, new Vector2(0.5f, 0.5f));

                    Image img = this.gameObject.GetComponent<Image>();
                    img.sprite = sp;
                    img.SetNativeSize();

                    RectTransform cbrt = _closeBtn.GetComponent<RectTransform>();
                    Vector2 newanchoredPosition = new Vector2(-15, -15);
                    // Only Spread fills the screen. For example, a 400x80 image on 1920x1080 gets
                    // a scale of 4.8 by 13.5; every other type stays at scale 1.
                    float xScale = _adType == AdType.Spread ? (Screen.width * 1.0f) / (width * 1.0f) : 1;
                    float yScale = _adType == AdType.Spread ? (Screen.height * 1.0f) / (1.0f * height) : 1;
                    this.transform.localScale = new Vector3(xScale, yScale, 1);
                    // 取消缩放
                    _closeBtn.transform.localScale = new Vector3(1f / xScale, 1f / yScale, 1);
                    newanchoredPosition.x /= xScale;
                    newanchoredPosition.y /= yScale;
                    cbrt.anchoredPosition = newanchoredPosition;

                    SetAdPosition(rect);
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(string.Format("ShoeAd Error,{0}",ex.ToString()));
                    if(_closeBtnAct!=null)
                    {
                        _closeBtnAct();
                    }
                    // This object is already destroyed, yet the show report and ShowAd below still
                    // run after this catch.
                    GameObject.DestroyImmediate(this.gameObject);
                }
                AdShowWeb(_advertplacekey, _advertInfo.Key);
                ShowAd();
            }
        }

        protected IEnumerator GetAdImage(GameObject target, string uri, int width, int height)
        {
            WWW www = new WWW(uri);
            yield return www;
            if (www.isDone && www.error == null)
            {
                Texture2D tex = new Texture2D(width, height);
                www.LoadImageIntoTexture(tex);

                Sprite sp = Sprite.Create(tex, new Rect(0f, 0f, width, height), Vector2.zero);
                target.GetComponent<Image>().sprite = sp;
            }
        }

        /// <summary>
        /// Does nothing until a fetch has created _advertInfo. Each click reports to the server,
        /// which may grant the reward, before opening the page.
        /// </summary>
        protected void OpenAdvert()
        {
            if (_advertInfo == null)
                return;
            AdvertClick();
            Application.OpenURL(_advertInfo.MarketWebUrl);
            if (_isShowOnce)
            {
                Destroy(gameObject);
            }
        }

        protected void AdvertClick()
        {
            //advertplacekey    是    是    String    广告位Key           
             //advertkey        是    是    String    广告key             
             //token            是    是    String    会话号              
            string receive = ZALRANEX.GetPage(_originAdUrl + "/advert/click?advertplacekey=" + _advertplacekey + "&advertkey=" + _advertInfo.Key + "&token=" + ZALRANEX.Token+"&sign="+ZALRANEX._Instance.sign);
            Debug.Log("AdvertClick>>www::" + receive);
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            // A non-XML reply throws here, outside the try, and the page does not open.
            xmldoc.LoadXml(receive);
            try
            {
                if (xmldoc.SelectSingleNode("root/result").InnerText == "success")
                {
                    if (_rewardAct != null)
                    {
                        _rewardAct();
                    }
                    // Records the clicked ad id for AdvertConector's task check, which later looks
                    // for the advertised app being installed.
                    if (!AdvertConector._adIdList.Contains(_advertInfo.Id))
                    {
                        AdvertConector._adIdList.Add(_advertInfo.Id);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

    }
}
