/*
 * Bridges the game to the ZALRANEX kit on a persistent object. Awake subscribes its handlers to
 * the static events and keeps the object and canvas alive across scenes. Start loads the bubble,
 * sign-in and purchase prefabs from bundles and asks the kit to initialise. The handlers fill
 * static state: InitResult sets sdkInitSuccess, which SignIn requires, and the login handler
 * stores UserId and Token, which EnterGame passes on. Payment records the pairing of a game
 * product key with its Microsoft key and opens a purchase panel, and MicrosoftPurchase later swaps
 * the key through that table before calling MicrosoftPayments.Purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using Common;
using UnityEngine.UI;
using UnityGMClient.Network.Utility;

public delegate void MGSDKinitSuccessDele();
public delegate void SecondLoginDele();
public delegate void LoginResultDele(string userID, string token);
public delegate void EnterGameDele();
public delegate void ShowBubbleDele();
public class ZALRANEXConector : MonoBehaviour {
    public float timeCold = 3;

    static public MGSDKinitSuccessDele zalranexInitSuccessEvent;
    static public SecondLoginDele secondLoginEvent;
    static public LoginResultDele loginResultEvent;
    static public EnterGameDele enterGameEvent;
    static public ShowBubbleDele showBubbleEvent;
    /// <summary>
    /// Guards the mask calls so Begin and End each act only once per switch, however often they are
    /// called.
    /// </summary>
    static public bool UIMasking = false;

    static public bool sdkInitSuccess = false;
    static public ZALRANEXConector _instance;
    static public SeldaLor.ZALRANEX zalranex;
    void Awake() {
        // Handlers are added with +=, so any other subscribers to these static events are kept.
        zalranexInitSuccessEvent += new MGSDKinitSuccessDele(InitResult);
        loginResultEvent += new LoginResultDele(LoginResultSuccess);
        enterGameEvent += new EnterGameDele(EnterGame);
        showBubbleEvent += new ShowBubbleDele(ShowBubble);
        try {
            zalranex = gameObject.GetComponent<SeldaLor.ZALRANEX>();
        }
        catch (Exception e) {
            Debug.Log(e.ToString());
        }
        // The canvas's MG child starts hidden.
        uGUICanvas.transform.Find("MG").gameObject.SetActive(false);
        gameObject.transform.position = Vector3.zero;
        _instance = this;
        // Both the connector and the canvas survive scene loads, so _instance and uGUICanvas stay
        // usable after a scene change.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(uGUICanvas);
    }
    public GameObject uGUICanvas;
    public Transform SignInObj;
    public Transform purchaseObj;

    Transform SignInG;
    public Transform BubbleBtn; // 气泡按钮 
    Transform Bubble;
    // Use this for initialization
    void Start() {
        BubbleBtn = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("bubble.u", "bubble").transform;
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("bubble.u");
        SignInObj = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("signin.u", "signin").transform;
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("signin.u");
        purchaseObj = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("purchasemethod.u", "purchasemethod").transform;
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("purchasemethod.u");
        Debug.Log(string.Format("ZALRANEX Start BubbleBtn:{0},SignInObj:{1},purchaseObj:{2}", BubbleBtn, SignInObj, purchaseObj));
        // Initialisation is only requested here; sdkInitSuccess turns true later, when the kit
        // raises zalranexInitSuccessEvent.
        MGInit();
    }
    public static string UserId;
    public static string Token;
    public static string Comment;
    public static string CallBackId;
    public static bool isLogin;
    float timer = 0;
    float timerddd = 0;
    public static string pushUrl;
    public static bool BubbleisDrag;
    // Update is called once per frame
    void Update() {
        timerddd += Time.deltaTime;
        if (timerddd >= 1)
        {
            timerddd = 0;
        }
        getMicrosoftPaymentStatus();
        if (BubbleBtn.gameObject.activeSelf)
        {
            // Re-pins the bubble every frame at x = 26 - width / 2, using integer division, so a
            // width of 1920 or 1921 both give -934.
            Bubble.GetComponent<RectTransform>().anchoredPosition = new Vector2(26 - Screen.width / 2, 0);
        }
    }
    static public void UIEventMaskBegin() {
        if (!UIMasking) {
            UIMasking = true;
            EventMaskNGUI();
        }
    }
    static public void UIEventMaskEnd() {
        if (UIMasking) {
            UIMasking = false;
            EventMaskNGUICancel();
        }
    }
    static void EventMaskNGUI() {
    }
    static void EventMaskNGUICancel() {
    }

    static private void InitResult() {
        // Raised through zalranexInitSuccessEvent; until then SignIn does nothing.
        sdkInitSuccess = true;
        Debug.Log("ZALRANEX----sdkInitSuccess：");
    }

    void LoginResultSuccess(string userID, string token) {
        UserId = userID;
        Token = token;
        isLogin = true;
        Debug.Log("ZALRANEX----LoginResultSuccess：");
    }
    void EnterGame() {
        Debug.Log("登陆时的token：" + Token);
        Debug.Log("登陆时的ID：" + UserId);
        // Queries certification and rating status before handing the stored user id and token to
        // ZALRANEXManager.
        zalranex.GetCertificationStatus();
        zalranex.IsRatingReview();
        ZALRANEXManager.Singleton.EnterGame(UserId, Token, PlayerPrefs.GetString("User")); // 直接取用户名作为检验码
    }
    void ShowBubble() {
        //是否打开气泡界面
        if (SeldaLor.ZALRANEX.BubbleDebug.Contains("OpenCsd") && SeldaLor.ZALRANEX.bubbleSwitch == 1)
        {
            Bubble = Instantiate(BubbleBtn, transform.localPosition, Quaternion.Euler(0, 0, 0));
            Bubble.transform.parent = uGUICanvas.transform;
            Bubble.gameObject.SetActive(true);
            Bubble.GetComponent<RectTransform>().anchoredPosition = new Vector2(26 - Screen.width / 2, 0);
            Bubble.GetComponent<Button>().onClick.AddListener(Bubbleonclick);
        }
    }
    //支付取消时MG_PayResultUserCancel
    void PayResultUserCancel(SeldaLor.MicrosoftPurchaseOrderInfo orderInfo, string status) {
        // A cancelled order is reported with an empty transaction id, and isBuyEnd is reset
        // afterwards so MicrosoftPayments.Purchase accepts the next order.
        orderInfo.transactionid = "";
        zalranex.MSPurchaseSendReport(orderInfo, status);
        zalranex.MSPaymentCanle(orderInfo);
        MicrosoftPayments.isBuyEnd = true;
        Debug.Log("User Cancel Pay");
    }
    //支付成功将MG_payResultSunccess
    void PayResultSuccess(SeldaLor.MicrosoftPurchaseOrderInfo orderInfo, string status, string trackingId) {
        // The tracking id becomes the transaction id for the report; isBuyEnd is not reset here.
        orderInfo.transactionid = trackingId;
        zalranex.MSPurchaseSendReport(orderInfo, status);
        Debug.Log("PayResultSuccess");
    }
    public void MGInit() {
        SeldaLor.ZALRANEX._Instance.InitGame();
        Debug.Log("MH Init");
    }
    //MH的登陆
    public void MGLogin() {
        SignIn();
    }
    //MH的支付
    // microsoftPay 是否使用微软支付
    public void Payment(string mgProductId, string msProductId, bool isOnlyMicrosoft, int productCount, string comment, string callbackId = null) {
        Comment = comment;
        CallBackId = callbackId;
        // Records the game-to-Microsoft key pairing before the panel opens, so MicrosoftPurchase
        // can map the key later.
        MsGoodsKeyBindingInit(mgProductId, msProductId);
        // PurchaseMethodPanel creates a new purchase panel on every call and passes it to the
        // kit's PaymentController.
        SeldaLor.ZALRANEX.PaymentController(PurchaseMethodPanel(), isOnlyMicrosoft, mgProductId, productCount, comment, callbackId);
    }

    public static Dictionary<string, string> msGoodsKeys;
    void MsGoodsKeyBindingInit(string mgProductId, string msProductId) {
        if (msGoodsKeys == null) {
            msGoodsKeys = new Dictionary<string, string>();
        }
        // The first pairing for a game key wins; a later Payment with a different Microsoft key
        // leaves the stored one unchanged.
        if (msGoodsKeys.ContainsKey(mgProductId)) {
            return;
        }
        else {
            msGoodsKeys.Add(mgProductId, msProductId);
        }
    }
    //获取支付状态
    void getMicrosoftPaymentStatus() {
    }

    public static void MicrosoftPurchase(SeldaLor.MicrosoftPurchaseOrderInfo orderInfo)
    {
        // Replaces the game key in the order with its Microsoft key; an unpaired key becomes an
        // empty string and no purchase is started.
        orderInfo.productId = GetMSGoodsKey(orderInfo.productId);
        if (!string.IsNullOrEmpty(orderInfo.productId))
        {
            Debug.Log("MGGoodsKey::" + orderInfo.productId);
            MicrosoftPayments.Purchase(orderInfo);
        }
        else
            Debug.LogError("MGGoodsKey was not found!!");
    }
    public static void MicrosoftPurchase2(SeldaLor.MicrosoftPurchaseOrderInfo orderInfo)
    {
        // Unlike MicrosoftPurchase, this uses the order's productId as given, with no lookup in
        // msGoodsKeys.
        if (!string.IsNullOrEmpty(orderInfo.productId))
        {
            Debug.Log("MGGoodsKey::" + orderInfo.productId);
            MicrosoftPayments.Purchase(orderInfo);
        }
        else
            Debug.LogError("MGGoodsKey was not found!!");
    }
  
    /// <summary>
    /// Returns the Microsoft key paired with a game key, or an empty string when none was recorded;
    /// msGoodsKeys is created only by Payment.
    /// </summary>
    public static string GetMSGoodsKey(string value)
    {
        var state = msGoodsKeys.ContainsKey(value);
        Debug.Log(state);
        if (msGoodsKeys.ContainsKey(value))
        {
            return msGoodsKeys[value];
        }
        else
        {
            return "";
        }
    }
    //切换账号
    bool secondaryLogonStap_1() {
        // Runs only when a previous sign-in was saved (IsSignInSuccess is 1). It reloads the saved
        // user and password into the kit, shows a sign-in panel and starts a sign-out, then
        // returns true so SignIn skips its own panel.
        if (PlayerPrefs.GetInt("IsSignInSuccess") == 1) {
            //event SecondLoginDele secondLoginEvent; 指向SecondaryLogonStap_2()
            secondLoginEvent += new SecondLoginDele(secondaryLogonStap_2);
            //下面几行代码和SingIn()相同
            SignInG = Instantiate(SignInObj, transform.localPosition, Quaternion.Euler(0, 0, 0));
            SignInG.transform.parent = uGUICanvas.transform;
            // Half the screen size centres the panel, so a 1920 by 1080 screen gives (960, 540).
            SignInG.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
            SeldaLor.ZALRANEX._user = PlayerPrefs.GetString("User");
            SeldaLor.ZALRANEX._password = PlayerPrefs.GetString("Password");
            SignInG.GetComponent<SignInControl>().SignOutAsync();
            return true;
        }
        return false;
    }
    void secondaryLogonStap_2() {
        // Acts only once IsSignInSuccess reads 0; it clears the event so this step runs once,
        // signs in again with the saved credentials and stores them back with the flag set to 1.
        if (PlayerPrefs.GetInt("IsSignInSuccess") == 0) {
            secondLoginEvent = null;
            Debug.Log(PlayerPrefs.GetString("User") + "***");
            SignInG.GetComponent<SignInControl>().SignInAsync(SeldaLor.ZALRANEX._user, SeldaLor.ZALRANEX._password);
            PlayerPrefs.SetString("User", SeldaLor.ZALRANEX._user);
            PlayerPrefs.SetString("Password", SeldaLor.ZALRANEX._password);
            PlayerPrefs.SetInt("IsSignInSuccess", 1);
        }
    }

    //Inform游戏激活login界面
    void SignIn() {
        //SDK 初始化成功
        if (sdkInitSuccess) {
            // Masking starts here on both sign-in paths and stays on until UIEventMaskEnd runs,
            // which PurchaseControl calls when it is destroyed.
            UIEventMaskBegin();
            //##检测到保存有上一次的登录账号里，自动使用这个进行自动登录操作。
            if (_instance.secondaryLogonStap_1()) { return; }
            //实例化一个登陆界面
            SignInG = Instantiate(SignInObj, transform.localPosition, Quaternion.Euler(0, 0, 0));
            //设置为Canvas的子类
            SignInG.transform.parent = uGUICanvas.transform;
            //登陆界面的位置
            SignInG.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
        }
    }
    //打开商品付款界面
    GameObject PurchaseMethodPanel() {
        //实例化一个购买界面
        Transform p = Instantiate(purchaseObj, transform.localPosition, Quaternion.Euler(0, 0, 0));
        //设置为Canvas的子类
        p.transform.parent = uGUICanvas.transform;
        //购买界面的位置
        p.transform.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
        return p.gameObject;
    }

    //全屏广告的回掉
    public void FullScreenAD() {
        // Each ad method passes the matching ad key from the kit component, together with its ad
        // type, to AdvertConector.
        SeldaLor.AdvertConector._instance.CreateAdvertObj(zalranex.FullSceneAdkey, SeldaLor.AdType.Spread);
    }
    //插屏广告回掉
    public void TableAD() {
        SeldaLor.AdvertConector._instance.CreateAdvertObj(zalranex.TableAdKey, SeldaLor.AdType.Table);
    }
    //横幅广告回掉
    public void BannerAD() {
        SeldaLor.AdvertConector._instance.CreateAdvertObj(zalranex.BannerAdKey, SeldaLor.AdType.Banner);
    }
    //退屏广告回掉
    public void ExitAD() {
        SeldaLor.AdvertConector._instance.CreateAdvertObj(zalranex.ExitAdKey, SeldaLor.AdType.QuitScreen);
    }

    //气泡点击回调
    public void Bubbleonclick() {
        // A click is ignored while BubbleisDrag is set; otherwise the bubble URL is opened with
        // the kit's token appended.
        if (BubbleisDrag)
            return;
        Application.OpenURL(SeldaLor.Service.UrlInvariant.BubbleUrl + SeldaLor.ZALRANEX.Token);
    }

    //MS支付commont组合
    public static string CreateStoreNavigationCommand(string productId, string callbackid, string token, string comment = "null") {
        // Returns an empty string when the token or callback id is null or empty; otherwise it
        // joins the parts with commas, so p1, cb1, c, t1 gives "p1,cb1,c,t1", and an omitted
        // comment becomes the literal text null.
        if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(callbackid))
            return "";
        return productId + "," + callbackid + "," + comment + "," + token;
    }
    /// <summary>
    /// Asks the kit for the rating state and then shows the review prompt.
    /// </summary>
    public void Rating() { SeldaLor.ZALRANEX._Instance.GetRatingState(); SeldaLor.ZALRANEX._Instance.ShowRatingReview(); }
}
