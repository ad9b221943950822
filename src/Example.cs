/*
 * Test screen that wires its buttons to SDK calls: login, purchase, store rating review, three ad
 * types and logging the push URL. Start subscribes to the static init event and attaches the
 * listeners, and OnDestroy removes the subscription. Update hides the hint while sign-in status is
 * not 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Example : MonoBehaviour {

    public Button     SignInBtn;
    public Button     PayBtn;
    public Button     RatingBtn;
    public Button AD1;
    public Button AD2;
    public Button AD3;
    public Button ToastPushBtn;
    public Button RatingBtn2;
    public Text   Hint;
    public Text   Text;
    public bool   isMsPay;
    private Transform SignInG;

    private void Awake()
    {
        // Leaves full-screen mode before Start runs.
        Screen.fullScreen = false;
    } 

    void Start () {
        /***
         * 判断sdk成功初始化的方法
         */
        ZALRANEXConector.zalranexInitSuccessEvent += InitResult;

        /***
        * push测试方法
        */
        ToastPushBtn.onClick.AddListener(ToastPushBtnClick);


        /***
         * 用户登陆测试方法
         */
        SignInBtn.onClick.AddListener(SignIn);

        /***
         * 用户购买测试方法
         */
        PayBtn.onClick.AddListener(Pay);

        /***
         * 评分测试方法
         */
        RatingBtn.onClick.AddListener (Rating);

        /***
         * 全平台全屏广告调用方法
         */
        AD1.onClick.AddListener(FullScreenAD);

        /***
         * 全平台原生桌面广告方法
         */
        AD2.onClick.AddListener(TableAD);

        /***
         * 全平台BANNER调用方法
         */
        AD3.onClick.AddListener (BannerAD);

        /***
         * 评分V3测试方法
         */
        RatingBtn2.onClick.AddListener (Rating);
    }


    private void OnDestroy()
    {
        // The event is static, so without this it would keep a reference to the destroyed
        // component.
        ZALRANEXConector.zalranexInitSuccessEvent -= InitResult;
    }

    private void InitResult()
    {
    }

    void Update()
    {

        // Hidden every frame while the status is not 1; nothing here shows it again.
        if (SeldaLor.ZALRANEX._Instance.IsSignInSuccess != 1)
        {
            Hint.gameObject.SetActive(false);
        }
    }


    /***
    * 购买方法调用
    */
    public void Pay()
    {
        Debug.Log("pay");
        
        // Payment receives fixed arguments, whose meaning is defined inside Payment.
        ZALRANEXConector._instance.Payment("APP_ID_PLACEHOLDER", "STORE_PRODUCT_ID_PLACEHOLDER", true, 1, "cs545", "00000000-0000-0000-0000-000000000000");
    }

    /***
     * 登陆方法调用
     */
    public void SignIn()
    {
        Debug.Log("SignIn");
        ZALRANEXConector._instance.MGLogin();

    }

    /***
     * 调起系统评分系统
     */
    public void Rating()
    {
        // Both rating buttons are wired to this method.
        SeldaLor.ZALRANEX._Instance.ShowRatingReview();
    }

    /***
    * 全平台全屏广告调用方法
    */
    public void FullScreenAD()
    {
        ZALRANEXConector._instance.FullScreenAD();
    }

    /***
    * 全平台原生桌面广告方法
    */
    public void TableAD()
    {
        ZALRANEXConector._instance.TableAD();
    }

    /***
    * 全平台BANNER调用方法
    */
    public void BannerAD()
    {
        ZALRANEXConector._instance.BannerAD();
    }

    public void ToastPushBtnClick()
    {
        // Only logs the push URL.
        Debug.Log(ZALRANEXConector.pushUrl);
    }

    public void RatingBtn2Click()
    {
    }
}
