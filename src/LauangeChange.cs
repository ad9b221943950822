/*
 * Sets the text of serialized groups of UI labels to fixed Chinese or English strings. Start
 * copies the inspector choice _lauange into the static lauange, applies English when it is English
 * and applies Chinese for any other value. chinese() and english() each set the static lauange and
 * raise both static change flags before rewriting every label array, so code that reads those
 * statics sees the switch. Each array gathers every Text that shows one phrase, so a single
 * assignment updates all screens that use it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LauangeChange : MonoBehaviour
{
    

    /// <summary>
    /// Inspector-set starting language. It is read only in Start.
    /// </summary>
    public Lauange _lauange = Lauange.English;

    /// <summary>
    /// Static, so every instance shares it; whichever instance last calls chinese() or english()
    /// decides its value.
    /// </summary>
    public static Lauange lauange = Lauange.English;
    //语言是否改变
    public static bool lauangeChangeSignInOrOut = false;
    //输入框是否改变
    public static bool lauangeChangeTextField = false;
    
    private Rect chineseTexRect;
    private Rect englishTexRect;

    /// <summary>
    /// Each array lists every Text that shows the same phrase. An empty array is skipped, but an
    /// unassigned slot throws when its text is set.
    /// </summary>
    [SerializeField] private Text[] pay;
    [SerializeField] private Text[] signIn;
    [SerializeField] private Text[] signOut;
    [SerializeField] private Text[] signUp;
    [SerializeField] private Text[] userName;
    [SerializeField] private Text[] password;
    [SerializeField] private Text[] enter;
    [SerializeField] private Text[] guide1;
    [SerializeField] private Text[] hint;
    [SerializeField] private Text[] guest;
    [SerializeField] private Text[] backSign;
    [SerializeField] private Text[] guestSign;
    [SerializeField] private Text[] guestName;
    [SerializeField] private Text[] guestPassword;
    [SerializeField] private Text[] guestGuide;
    [SerializeField] private Text[] microsoft;
    [SerializeField] private Text[] other;
    [SerializeField] private Text[] payGuidePrice;
    [SerializeField] private Text[] payGuide;
    [SerializeField] private Text[] forgetPassword;
    [SerializeField] private Text[] enterYourEmail;
    [SerializeField] private Text[] identifyingCode;
    [SerializeField] private Text[] getCode;
    [SerializeField] private Text[] bindAndSignIn;
    [SerializeField] private Text[] enterText;
    [SerializeField] private Text[] teamOfService;

    //语言是否
    private bool isCanChangeLau;

    private void Start()
    {
        lauange = _lauange;
        // Any value other than English takes the chinese() path.
        if (lauange == Lauange.English)
        {
            english();
        }
        else
        {
            chinese();
        }
    }

    public void chinese()
    {
        // These flags are set only here and in english(), and this class never clears them.
        // Readers see true after any switch, even one to the language already shown.
        lauangeChangeTextField = true;
        lauangeChangeSignInOrOut = true;
        lauange = Lauange.Chinese;
        foreach (var t in guide1)
        {
            // The rich-text colour tags split the sentence into a black part and a blue part. The
            // Text component needs rich text enabled, or the tags appear literally.
            t.text = "<color=black>通过点击\"注册\"按钮，同意 </color><color=blue>我们的条款</color>";
        }
        foreach (var t in hint)
        {
            t.text = "登录成功！";
        }
        foreach (var t in enter)
        {
            t.text = "进入游戏";
        }
        foreach (var t in pay)
        {
            t.text = "支   付";
        }

        foreach (var t in signIn)
        {
            t.text = "登   录";
        }

        foreach (var t in signOut)
        {
            t.text = "切换账号";
        }

        foreach (var t in signUp)
        {
            t.text = "注 册";
        }

        foreach (var t in userName)
        {
            t.text = "用户名/手机号/邮箱";
        }

        foreach (var t in password)
        {
            t.text = "密 码";
        }

        foreach (var t in guest)
        {
            t.text = "游 客";
        }

        foreach (var t in backSign)
        {
            t.text = "返 回 登 录";
        }

        foreach (var t in guestSign)
        {
            t.text = "继续游客登录";
        }

        foreach (var t in guestName)
        {
            t.text = "游客账号";
        }

        foreach (var t in guestPassword)
        {
            t.text = "游客密码";
        }

        foreach (var t in guestGuide)
        {
            t.text = "游客账号不易保管，建议您注册正式账号或及时绑定账号";
        }

        foreach (var t in microsoft)
        {
            t.text = "微软支付";
        }

        foreach (var t in other)
        {
            t.text = "MG支付";
        }

        foreach (var t in payGuidePrice)
        {
            t.text = "需要支付：";
        }

        foreach (var t in payGuide)
        {
            t.text = "请选择一种支付方式";
        }

        foreach (var t in forgetPassword)
        {
            t.text = "忘记密码";
        }

        foreach (var t in enterYourEmail)
        {
            t.text = "输入您的邮箱";
        }

        foreach (var t in identifyingCode)
        {
            t.text = "识别码";
        }

        foreach (var t in getCode)
        {
            t.text = "获取识别码";
        }

        foreach (var t in bindAndSignIn)
        {
            t.text = "绑定&登陆";
        }

        foreach (var t in enterText)
        {
            t.text = "点击登陆意味着您认可";
        }

        foreach (var t in teamOfService)
        {
            t.text = "服务条款";
        }
    }

    /// <summary>
    /// Mirrors chinese(): it sets the same flags and walks the same arrays with English strings. A
    /// new label group has to be added to both methods, or it keeps the text of whichever language
    /// was applied before.
    /// </summary>
    public void english()
    {
        lauangeChangeTextField = true;
        lauangeChangeSignInOrOut = true;
        lauange = Lauange.English;
        foreach (var t in guide1)
        {
           // Uses the same black and blue colour-tag split as the Chinese line.
           t.text = "<color=black>Click Register and agree </color><color=blue>Terms of User</color>";
        }
        foreach (var t in hint)
        {
            t.text = "Login Success!";
        }

        foreach (var t in enter)
        {
            t.text = "Continue";
        }
        
        foreach (var t in pay)
        {
            t.text = "Pay";
        }

        foreach (var t in signIn)
        {
            t.text = "Login";
        }

        foreach (var t in signOut)
        {
            t.text = "Switch";
        }

        foreach (var t in signUp)
        {
            t.text = "Register";
        }

        foreach (var t in userName)
        {
            t.text = "USERNAME";
        }

        foreach (var t in password)
        {
            t.text = "PASSWORD";
        }

        foreach (var t in guest)
        {
            t.text = "Visitor";
        }

        foreach (var t in backSign)
        {
            t.text = "Return";
        }

        foreach (var t in guestSign)
        {
            t.text = "Visitor Login";
        }

        foreach (var t in guestName)
        {
            t.text = "VISITOR USERNAME";
        }

        foreach (var t in guestPassword)
        {
            t.text = "VISITOR PASSWORD";
        }

        foreach (var t in guestGuide)
        {
            t.text = "Notice: Your account haven't bound with email. ";
        }
        
        foreach (var t in microsoft)
        {
            t.text = "Microsoft";
        }

        foreach (var t in other)
        {
            t.text = "Other";
        }

        foreach (var t in payGuidePrice)
        {
            t.text = "Need to Pay:";
        }

        foreach (var t in payGuide)
        {
            t.text = "Choose a payment method";
        }

        foreach (var t in forgetPassword)
        {
            t.text = "Forgot password ?";
        }

        foreach (var t in enterYourEmail)
        {
            t.text = "Enter Your Email";
        }

        foreach (var t in identifyingCode)
        {
            t.text = "Identifying Code";
        }

        foreach (var t in getCode)
        {
            t.text = "Get Code";
        }

        foreach (var t in bindAndSignIn)
        {
            t.text = "Bind&SignIn";
        }

        foreach (var t in enterText)
        {
            t.text = "Clicking Login means your approval of";
        }

        foreach (var t in teamOfService)
        {
            t.text = "Terms of Service";
        }
    }
}
