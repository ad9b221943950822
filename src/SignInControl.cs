/*
 * Drives the login panel. Start registers the button handlers, publishes the instance as
 * _Instance, and loads the guest, sign-up and bind-email prefabs from local bundles. Update
 * rebuilds the layout every frame from the PlayerPrefs flag IsSignInSuccess and from isEmailBind,
 * so any code that sets that flag switches the panel. SignInAsync and SignOutAsync build a signed
 * URL into url and start WebRequest, which passes the XML reply to XmlParse. A result of "1" marks
 * sign-in and "2" marks sign-out; EmailBind then reads the BindEmail attribute into isEmailBind.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Common;
using SeldaLor;
using SeldaLor.Service;
using SeldaLor.Utilities;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityGMClient.Network.Utility;

public class SignInControl : MonoBehaviour
{
    public InputField UserInput;
    public InputField PasswordInput;
    public Button LoginBtn;
    public Button RegisterBtn;
    public Button ExitBtn;
    public Button SwitchBtn;
    public Button EnterBtn;
    public Button GuestBtn;
    public Button BindEmailBtn;
    public Button ForgetPasswordBtn;
    public Button EyesBtn;
    public Button PersonalBtn;
    public GameObject PersonalCenter;
    public Image eyeOpen;
    public Image eyeoClose;
    public Transform Register;
    public Transform Guest;
    public GameObject AlreadyLoggedIn;
    public GameObject Worning;
    /// <summary>
    /// Shared by sign-in and sign-out; whichever call ran last decides what WebRequest fetches.
    /// </summary>
    string url;
    string User;
    string Password;
    /// <summary>
    /// Sign-in query text that is signed and then repeated in url.
    /// </summary>
    string content;

    /// <summary>
    /// Assigned in Start. Register uses it after a successful registration, so it is null until
    /// this panel's Start has run.
    /// </summary>
    public static SignInControl _Instance = null;

    public Transform BindEmailObj;
    public Transform BindHint;
    Transform BindEmailG;
    /// <summary>
    /// Static, so the bind state outlives this panel. Update reads it on every frame.
    /// </summary>
    public static bool isEmailBind;

    /// <summary>
    /// Credentials cached from Login or from PlayerPrefs while the panel shows the signed-in
    /// layout.
    /// </summary>
    string _user;
    string _passWord;

    private void OnEnable()
    {
        // Clears any earlier warning each time the panel is shown.
        Worning.GetComponentInChildren<Text>().text = null;
        Worning.SetActive(false);
    }

    private void OnDestroy()
    {
        // Runs whenever the panel is destroyed, including through EnterGame.
        ZALRANEXConector.UIEventMaskEnd();
    }

    private void Start()
    {
        _Instance = this;
        LoginBtn.onClick.AddListener(Login);
        GuestBtn.onClick.AddListener(GuestSignIn);
        RegisterBtn.onClick.AddListener(SignUp);
        SwitchBtn.onClick.AddListener(SignOutAsync);
        EnterBtn.onClick.AddListener(EnterGame);
        BindEmailBtn.onClick.AddListener(BindEmail);
        ForgetPasswordBtn.onClick.AddListener(ForgetPassword);
        EyesBtn.onClick.AddListener(Eyes);
        PersonalBtn.onClick.AddListener(PersonalCenterClick);

        eyeOpen.gameObject.SetActive(false);
        eyeoClose.gameObject.SetActive(true);
        PersonalCenter.gameObject.SetActive(false);

        // Each loaded prefab replaces the Inspector value and serves as the template for
        // GuestSignIn, SignUp or BindEmail. Its bundle is unloaded right after loading.
        Guest = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("guest.u", "guest").transform;
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("guest.u", false);
        
        Register = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("signup.u", "signup").transform;
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("signup.u", false);
        
        BindEmailObj = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("bindemail.u", "bindemail").transform;
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("bindemail.u", false);
    }

    private void Update()
    {
        // A value of 1 means signed in. Any other value shows the login form, including a missing
        // key, for which GetInt returns 0.
        if (PlayerPrefs.GetInt("IsSignInSuccess") == 1)
        {
            // Both signed-in layouts lock the inputs, fill them with the saved credentials and
            // show Switch and Enter. They differ only in AlreadyLoggedIn versus BindHint and in
            // whether BindEmailBtn is shown.
            if (isEmailBind)
            {
                AlreadyLoggedIn.gameObject.SetActive(true);
                BindHint.gameObject.SetActive(false);
                LoginBtn.gameObject.SetActive(false);
                RegisterBtn.gameObject.SetActive(false);
                GuestBtn.gameObject.SetActive(false);
                PasswordInput.gameObject.SetActive(true);
                PasswordInput.text = _passWord = PlayerPrefs.GetString("Password");
                UserInput.text = _user = PlayerPrefs.GetString("User");
                PasswordInput.interactable = false;
                UserInput.interactable = false;
                SwitchBtn.gameObject.SetActive(true);
                EnterBtn.gameObject.SetActive(true);
                BindEmailBtn.gameObject.SetActive(false);
                ForgetPasswordBtn.gameObject.SetActive(false);
                EyesBtn.gameObject.SetActive(true);
                // The customer-center panel is hidden only when DisplayCustomerCenter is exactly
                // "0".
                if (ZALRANEX.DisplayCustomerCenter == "0")
                    PersonalCenter.gameObject.SetActive(false);
                else
                    PersonalCenter.gameObject.SetActive(true);
                return;
            }
            else
            {
                AlreadyLoggedIn.gameObject.SetActive(false);
                BindHint.gameObject.SetActive(true);
                LoginBtn.gameObject.SetActive(false);
                RegisterBtn.gameObject.SetActive(false);
                GuestBtn.gameObject.SetActive(false);
                PasswordInput.gameObject.SetActive(true);
                PasswordInput.text = _passWord = PlayerPrefs.GetString("Password");
                UserInput.text = _user = PlayerPrefs.GetString("User");
                PasswordInput.interactable = false;
                UserInput.interactable = false;
                SwitchBtn.gameObject.SetActive(true);
                EnterBtn.gameObject.SetActive(true);
                BindEmailBtn.gameObject.SetActive(true);
                ForgetPasswordBtn.gameObject.SetActive(false);
                EyesBtn.gameObject.SetActive(true);
                if (ZALRANEX.DisplayCustomerCenter == "0")
                    PersonalCenter.gameObject.SetActive(false);
                else
                    PersonalCenter.gameObject.SetActive(true);
                return;
            }
        }
        else
        {
            // Re-enables the field that Eyes leaves disabled, and restores editing for both
            // inputs.
            PasswordInput.enabled = true;
            UserInput.interactable = true;
            PasswordInput.interactable = true;
            AlreadyLoggedIn.gameObject.SetActive(false);
            BindHint.gameObject.SetActive(false);
            LoginBtn.gameObject.SetActive(true);
            RegisterBtn.gameObject.SetActive(true);
            GuestBtn.gameObject.SetActive(true);
            PasswordInput.gameObject.SetActive(true);
            SwitchBtn.gameObject.SetActive(false);
            EnterBtn.gameObject.SetActive(false);
            BindEmailBtn.gameObject.SetActive(false);
            ForgetPasswordBtn.gameObject.SetActive(true);
            EyesBtn.gameObject.SetActive(false);
            // A revealed password returns to masked whenever the signed-out layout is shown.
            if (PasswordInput.inputType == InputField.InputType.Standard)
            {
                PasswordInput.inputType = InputField.InputType.Password;
            }
            if (ZALRANEX.DisplayCustomerCenter == "0")
                PersonalCenter.gameObject.SetActive(false);
            else
                PersonalCenter.gameObject.SetActive(false);
        }
    }

    public void Clause()
    {
        // The token appears both in the path and in the query.
        Application.OpenURL(UrlInvariant.UserAgreementWebUrl + "/" + ZALRANEX.Token + "?action=clause&token=" + ZALRANEX.Token);
    }

    public void ExitUI()
    {
        // Does nothing unless ZALRANEX._Instance reports a successful sign-in.
        if (ZALRANEX._Instance.IsSignInSuccess == 1)
        {
            EnterGame();
        }
    }

    public void EnterGame()
    {
        Debug.Log("EnterGame+EnterGame");
        // showBubbleEvent is called only inside this check, right after enterGameEvent.
        if (ZALRANEXConector.enterGameEvent != null)
        {
            ZALRANEXConector.enterGameEvent();
            ZALRANEXConector.showBubbleEvent();
        }
        // The panel is destroyed whether or not the events were set; OnDestroy then ends the UI
        // event mask.
        Destroy(gameObject);
    }

    public void BindEmail()
    {
        // The instance is parented to this panel and centred at half the screen size. For example,
        // 1920x1080 gives (960, 540, 0).
        BindEmailG = Instantiate(BindEmailObj, this.transform.localPosition, Quaternion.Euler(0, 0, 0));
        BindEmailG.transform.parent = this.transform;
        BindEmailG.position = new Vector3(Screen.width, Screen.height, 0) * 0.5f;
    }

    void ForgetPassword()
    {
        Application.OpenURL(UrlInvariant.UserAgreementWebUrl + "/" + ZALRANEX.Token + "?action=retrieve");
    }



    private void Eyes()
    {

        if (PasswordInput.inputType == InputField.InputType.Password)
        {
            PasswordInput.inputType = InputField.InputType.Standard;
            eyeOpen.gameObject.SetActive(true);
            eyeoClose.gameObject.SetActive(false);
        }
        else
        {
            PasswordInput.inputType = InputField.InputType.Password;
            eyeOpen.gameObject.SetActive(false);
            eyeoClose.gameObject.SetActive(true);
        }
        // The enabled off/on/off sequence leaves the field disabled and non-interactable. The
        // password can be viewed but not edited until Update's signed-out branch re-enables it.
        PasswordInput.interactable = false;
        PasswordInput.enabled = false;
        PasswordInput.enabled = true;
        PasswordInput.enabled = false;
        PasswordInput.Select();
    }

    private void PersonalCenterClick()
    {
        // The current token is passed in the query.
        Application.OpenURL("https://api.usercenter.example/uc/index?token="+ZALRANEX.Token);
    }

    public void Login()
    {
        // Keeps the typed values in _user and _passWord before the request starts.
        _user = UserInput.text;
        _passWord = PasswordInput.text;
        SignInAsync(_user, _passWord);
    }

    public void SignUp()
    {
        Worning.SetActive(false);
        // Instantiated from the template loaded in Start, then parented and moved to this panel's
        // world position.
        var register = Instantiate(Register, this.transform.localPosition, Quaternion.Euler(0, 0, 0));
        register.transform.parent = this.transform;
        register.transform.position = gameObject.transform.position;
    }

    public void GuestSignIn()
    {
        Worning.SetActive(false);
        var guest = Instantiate(Guest, this.transform.localPosition, Quaternion.Euler(0, 0, 0));
        guest.transform.parent = this.transform;
        guest.transform.position = gameObject.transform.position;
    }

    /// <summary>
    /// 账号登录接口
    /// </summary>
    /// <param name="account">账号</param>
    /// <param name="password">密码</param>

    public void SignInAsync(string account, string password)
    {
        // Saved before any reply arrives. Update shows these values once the success flag becomes
        // 1.
        PlayerPrefs.SetString("User", account);
        PlayerPrefs.SetString("Password", password);

        // Same hashing as registration: URL-escaped Base64 of the MD5 digest of the UTF-8
        // password.
        string af = password;
        MD5Managed md5Handle = new MD5Managed();
        byte[] bp = System.Text.Encoding.UTF8.GetBytes(password);
        af = Convert.ToBase64String(md5Handle.ComputeHash(bp));
        af = WWW.EscapeURL(af);
        string ticks = System.DateTime.Now.Ticks.ToString();
        content = "account=" + account + "&password=" + af + "&token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks;
        // md5加密处理之后
        string str2 = ZALRANEX.iAppKey + UrlInvariant.SignInUrl;
        string sign = CreateSign.Sign(content, str2);
        // url is assigned only when both the app key and the token are non-empty.
        if (!string.IsNullOrEmpty(ZALRANEX.iAppKey) && !string.IsNullOrEmpty(ZALRANEX.Token))
        {

            url = UrlInvariant.SignInUrl + "?account=" + account + "&password=" + af + "&token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks + "&sign=" + sign;
        }
        StartCoroutine(WebRequest());
    }

    /// <summary>
    /// 退出账号接口
    /// </summary>
    public void SignOutAsync()
    {
        string ticks = System.DateTime.Now.Ticks.ToString();
        string str2 = ZALRANEX.iAppKey + UrlInvariant.SignOutUrl;
        // The sign-out query carries only the token, the app key and the ticks; there is no
        // account.
        string sign = CreateSign.Sign("token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks, str2);
        if (!string.IsNullOrEmpty(ZALRANEX.iAppKey) && !string.IsNullOrEmpty(ZALRANEX.Token))
        {
            url = UrlInvariant.SignOutUrl + "?token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks
                + "&sign=" + sign;
        }
        StartCoroutine(WebRequest());
    }

    private IEnumerator WebRequest()
    {
        WWW www = new WWW(url);
        yield return www;
        // On a transport error, the error text is shown and the reply is not parsed.
        if (www.error != null)
        {
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text = www.error;
            yield break;
        }

        // XmlParse returns "1" for a User element with an Account attribute and "2" for a User
        // element without Id. Otherwise it returns the Error message or "Error".
        if (XmlParse(www.text) == "1")
        {
            Worning.SetActive(false);
            ZALRANEX._Instance.IsSignInSuccess = 1;
            // Persisting 1 makes Update switch to the signed-in layout on the next frame.
            PlayerPrefs.SetInt("IsSignInSuccess", 1);
        }
        else if (XmlParse(www.text) == "2")
        {
            Worning.SetActive(false);
            ZALRANEX._Instance.IsSignInSuccess = 0;
            PlayerPrefs.SetInt("IsSignInSuccess", 0);
            // Clears both the fields and the cached credentials after sign-out.
            UserInput.text = _user = "";
            PasswordInput.text = _passWord = "";

            // The second-login event is optional and is skipped when nothing is subscribed.
            if (ZALRANEXConector.secondLoginEvent != null)
                ZALRANEXConector.secondLoginEvent();
            Debug.Log("Sign Out Success!");
        }
        else
        {
            // Any other result is shown as the warning text. XmlParse activates Worning for
            // malformed XML and for Error replies, but not for a User element that has an Id and
            // no Account.
            Worning.GetComponentInChildren<Text>().text = XmlParse(www.text);
        }
        if (www.isDone && www.error == null)
        {
            UnityEngine.Debug.Log(www.text);
            // EmailBind runs for every successfully downloaded reply, including sign-out and error
            // replies.
            EmailBind(www.text);
        }
        else
        {
            UnityEngine.Debug.Log(www.error);
        }
    }

    //绑定邮箱检测
    private void EmailBind(string str)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.LoadXml(str);
            // A reply with no User element or no BindEmail attribute makes this line throw, which
            // lands in the catch below.
            string name = xmlDoc.SelectSingleNode("User").Attributes.GetNamedItem("BindEmail").InnerText;
            // Only an empty value or exactly "False" counts as unbound. The comparison is
            // case-sensitive, so "True" and "false" both count as bound.
            if (string.IsNullOrEmpty(name) || name == "False")
            {
                isEmailBind = false;
            }
            else
            {
                isEmailBind = true;
            }
        }
        catch (Exception)
        {
            // The catch clears isLogin and leaves isEmailBind unchanged.
            ZALRANEXConector.isLogin = false;
            Debug.Log("用户登出，不做绑定邮箱检测。");
        }
    }

    private string XmlParse(string str)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        try
        {
            xmlDoc.LoadXml(str);
        }
        catch (XmlException)
        {
            Worning.SetActive(true);
            return "Error";
        }

        // Both lookups match only the root element.
        XmlNode nodeMessage = xmlDoc.SelectSingleNode("Error");
        XmlNode node = xmlDoc.SelectSingleNode("User");
        if (nodeMessage != null)
        {
            Worning.SetActive(true);
            return xmlDoc.SelectSingleNode("Error").Attributes.GetNamedItem("Message").InnerText;
        }
        if (node != null)
        {
            // For example, <User Account="a"><Id> 7 </Id><Token>t</Token></User> passes id "7" and
            // token "t" to loginResultEvent after trimming.
            if (xmlDoc.SelectSingleNode("User").Attributes["Account"] != null)
            {
                string id = node.SelectSingleNode("Id").InnerText.Trim();
                string token = node.SelectSingleNode("Token").InnerText.Trim();
                // Shows the saved account name rather than the Account value from the reply.
                UserInput.text = PlayerPrefs.GetString("User");
                if (ZALRANEXConector.loginResultEvent != null)
                    ZALRANEXConector.loginResultEvent(id, token);
                return "1";
            }
            else if (xmlDoc.SelectSingleNode("User").Attributes["Id"] == null)
            {
                UserInput.text = "";
                PasswordInput.text = "";
                return "2";
            }
        }
        // Any other reply shape, such as a User element with an Id but no Account, ends here.
        return "Error";
    }
}
