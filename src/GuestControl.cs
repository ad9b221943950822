/*
 * Runs a guest login screen. On Start it fetches a new guest account from the server and registers
 * it at once; after the user accepts the agreement, it signs in with that account and passes the
 * Id and Token to the login callback. Every server call shares the url field and the WebRequest
 * coroutine, which parses XML replies. The IsGuestSignUpOver flag tells WebRequest whether a User
 * reply ends the sign-up step or the sign-in step. Error replies, failed requests and non-XML
 * bodies show the Worning panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using SeldaLor;
using Service = SeldaLor.Service;
using SeldaLor.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GuestControl : MonoBehaviour
{
    public Button ExitBtn;

    public Button BackBtn;

    public Button GuestContinueBtn;

    public Button BackToLogin;

    public Button BtnClause;

    public InputField UserInput;

    public InputField PasswordInput;

    public Toggle ReadAgreementtog;

    public GameObject Worning;

    public Text promptText;

    /// <summary>
    /// Target of the next WebRequest. The sign-up, sign-in and sign-out builders set it just before
    /// starting that coroutine.
    /// </summary>
    private string url;

    private string Id;

    private string Token;

    private string content;

    /// <summary>
    /// Holds 0 while the guest sign-up request is outstanding and 1 once its User reply arrives.
    /// GuestContinue signs in only at 1, and WebRequest reads it to tell which step a User reply
    /// answers.
    /// </summary>
    private int IsGuestSignUpOver;

    private string _user;

    private string _passWord;

    public Texture2D image;

    /// <summary>
    /// Screen size taken in Start. SaveImage reads a w by h rectangle into image, so the texture
    /// and these values must match.
    /// </summary>
    public int w;

    public int h;

    public float nextTime;

    public float rate = 0.3f;

    /// <summary>
    /// Used as the screenshot file name in SaveImage, giving "&lt;i&gt;.png".
    /// </summary>
    private int i;

    private void OnEnable()
    {
    }

    private void Start()
    {
       Worning.SetActive(false);
        // Marks the persisted sign-in state as not signed in for this fresh screen. GuestContinue
        // sets it to 1 after starting the sign-in.
        PlayerPrefs.SetInt("IsSignInSuccess", 0);
        this.ExitBtn.onClick.AddListener(ExitUI);
        this.BackBtn.onClick.AddListener(BackSignIn);
        this.BackToLogin.onClick.AddListener(BackSignIn);
        this.GuestContinueBtn.onClick.AddListener(GuestContinue);
        // Both fields are display-only. Their text comes from the server reply and from Update.
        UserInput.interactable = false;
        PasswordInput.interactable = false;
        this.promptText.gameObject.SetActive(false);
        // 初始化游客账号密码，GetNewAccount
        StartCoroutine(WebRequestInit());

        // image is allocated once, at the screen size, so that SaveImage can read the whole frame
        // into it.
        w = Screen.width;
        h = Screen.height;
        image = new Texture2D(this.w, this.h);

        BtnClause.onClick.AddListener(Clause);
        
    }

    public void ExitUI()
    {
        // Clears the stored and displayed credentials and closes the screen only while not signed
        // in. Once sign-in has succeeded, the button does nothing.
        if (ZALRANEX._Instance.IsSignInSuccess == 0)
        {
            PlayerPrefs.SetInt ("IsSignInSuccess", 0);
            PlayerPrefs.DeleteKey("User");
            PlayerPrefs.DeleteKey("Password");
            this.UserInput.text = this._user = "";
            this.PasswordInput.text = this._passWord = "";
            Destroy (this.gameObject);
        } 
    }

    //Go back to SignIn interface  
    public void BackSignIn()
    {
        Destroy(this.gameObject);
    }

    //刷新界面显示
    private void Update()
    {
        if (this.gameObject.activeSelf)
        {
            // Runs every frame. Any text written to these fields elsewhere, such as in
            // WebRequestInit, is replaced on the next frame by the localized label followed by the
            // stored value.
            UserInput.text = LocalizationManager.GetInstance.GetValue("GuAccount") + "  " + _user;
            PasswordInput.text = LocalizationManager.GetInstance.GetValue("GuPassword2") + "  " + _passWord;
        }
    }

    public void Clause()
    {
        Application.OpenURL(ZALRANEX.privacyUrl);
    }
    /// <summary>
    /// 游客登录初始化
    /// </summary>
    private IEnumerator WebRequestInit()
    {
        WWW www = new WWW(Service.UrlInvariant.GetNewAccount);
        yield return www;
        // ShowRequestError has already shown the warning for a failed request or an unparsable
        // body, so the coroutine simply stops.
        if (ShowRequestError(www))
        {
            yield break;
        }
        // "User" and "Error" are matched against the document's root element. A reply shaped like
        // <User><Account/><Password/></User> takes this branch.
        if (XmlParse(www.text).SelectSingleNode("User") != null)
        {
            this._user = XmlParse(www.text).SelectSingleNode("User").SelectSingleNode("Account").InnerText;
            UserInput.text = "Account  |     " + _user;

            this._passWord = XmlParse(www.text).SelectSingleNode("User").SelectSingleNode("Password").InnerText;
            PasswordInput.text = "Password  |  " + _passWord;

            Debug.Log(_user);
            if (this._user != null && this._passWord != null)
            {
                // The new guest account is registered straight away. NormalSignUpAsync resets the
                // flag to 0, so the reply to this request counts as the sign-up step.
                NormalSignUpAsync(_user, _passWord);
            }
        } else if (XmlParse(www.text).SelectSingleNode("Error") != null)
        {
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text =
              XmlParse(www.text).SelectSingleNode("Error").Attributes.GetNamedItem("Message").InnerText;
            // Blanks the credentials so a later GuestContinue cannot send stale values.
            this.UserInput.text = this._user = "";
            this.PasswordInput.text = this._passWord = "";
        }

    }

    public void GuestContinue()
    {
        // Without agreement, shows the notice in the language saved under Language_MSG. A code
        // outside the six cases leaves promptText as it was. In both cases the method returns
        // before signing in.
        if (!this.ReadAgreementtog.isOn)
        {
            string nowlan = PlayerPrefs.GetString("Language_MSG");
            switch (nowlan)
            {
                case "en":
                    this.promptText.text = "Please read and agree to the user agreement and privacy policy";
                    this.promptText.gameObject.SetActive(true);
                    break;
                case "zh":
                    this.promptText.text = "请阅读并同意《用户协议及隐私策略》";
                    this.promptText.gameObject.SetActive(true);
                    break;
                case "it":
                    this.promptText.text = "Si prega di leggere e accettare i Termini di servizio e l'Informativa sulla privacy";
                    this.promptText.gameObject.SetActive(true);
                    break;
                case "de":
                    this.promptText.text = "Bitte lesen und akzeptieren Sie die Benutzervereinbarung und Datenschutzrichtlinie";
                    this.promptText.gameObject.SetActive(true);
                    break;
                case "fr":
                    this.promptText.text = "Veuillez lire et accepter les Conditions d’utilisation et la Politique de confidentialité";
                    this.promptText.gameObject.SetActive(true);
                    break;
                case "ru":
                    this.promptText.text = "Пожалуйста, прочтите и примите Условия обслуживания и Политику конфиденциальности";
                    this.promptText.gameObject.SetActive(true);
                    break;

            }

            Debug.Log("未同意隐私策略协议");
            return;
        }
        // Clicking before the sign-up reply has set the flag to 1 does nothing. Credentials and
        // the success flag are saved right after the sign-in request starts, before any reply
        // arrives.
        if (this.IsGuestSignUpOver == 1)
        {
            this.SignInAsync(this._user, this._passWord);
            PlayerPrefs.SetString("User", _user);
            PlayerPrefs.SetString("Password", _passWord);
            PlayerPrefs.SetInt("IsSignInSuccess", 1);
           
        }
    }
    private void NormalSignUpAsync(string account, string password)
    {
        Debug.Log(account);
        string str = password;
        // The password is sent as the Base64 form of the MD5 hash of its UTF-8 bytes. It is then
        // URL-escaped because Base64 can contain '+', '/' and '='.
        MD5Managed mD5Managed = new MD5Managed();
        byte[] bytes = Encoding.UTF8.GetBytes(password);
        str = Convert.ToBase64String(mD5Managed.ComputeHash(bytes));
        str = WWW.EscapeURL(str);
        // The same tick value goes into both the signed string and the query, so the signature
        // matches the parameters actually sent.
        string ticks = DateTime.Now.Ticks.ToString();
        string text = "account=" + account + "&password=" + str + "&token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks;
        string text2 = ZALRANEX.iAppKey + Service.UrlInvariant.NormalSignUpUrl;
        // The signed string lists the same parameters, in the same order, as the query built below
        // without sign. The second argument joins the app key and this endpoint's URL.
        string value = CreateSign.Sign(text, text2);
        if (!string.IsNullOrEmpty(ZALRANEX.iAppKey) && !string.IsNullOrEmpty(ZALRANEX.Token))
        {
            
            this.url = string.Concat(new string[]
            {
                Service.UrlInvariant.NormalSignUpUrl,
                "?account=",
                account,
                "&password=",
                str,
                "&token=",
                ZALRANEX.Token,
                "&appkey=",
                ZALRANEX.iAppKey,
                "&_=",
                ticks,
                "&sign=",
                value
            });

        }
        // Set before the request starts so that WebRequest treats its User reply as the end of
        // sign-up and raises the flag to 1.
        this.IsGuestSignUpOver = 0;
        StartCoroutine(WebRequest());
    }

    public void SignInAsync(string account, string password)
    {

        string str = password;
        MD5Managed mD5Managed = new MD5Managed();
        byte[] bytes = Encoding.UTF8.GetBytes(password);
        str = Convert.ToBase64String(mD5Managed.ComputeHash(bytes));
        str = WWW.EscapeURL(str);
        string ticks = DateTime.Now.Ticks.ToString();
        this.content = "account=" + account + "&password=" + str + "&token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks;
        // Sign-in signs with the app key joined to SignInUrl, so each endpoint uses its own second
        // argument to CreateSign.Sign.
        string text = ZALRANEX.iAppKey + Service.UrlInvariant.SignInUrl;
        string value = CreateSign.Sign(this.content, text);
        if (!string.IsNullOrEmpty(ZALRANEX.iAppKey) && !string.IsNullOrEmpty(ZALRANEX.Token))
        {
            Debug.Log("1");
            this.url = string.Concat(new string[]
            {
                Service.UrlInvariant.SignInUrl,
                "?account=",
                account,
                "&password=",
                str,
                "&token=",
                ZALRANEX.Token,
                "&appkey=",
                ZALRANEX.iAppKey,
                "&_=",
                ticks,
                "&sign=",
                value
            });
        }

        StartCoroutine(WebRequest());
        Debug.Log("2");

    }
    //SignOut;  
    public void SignOutAsync()
    {
        string ticks = DateTime.Now.Ticks.ToString();
        // Sign-out signs only the token, the app key and the tick value.
        string signOutContent = "token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks;
        string text = ZALRANEX.iAppKey + Service.UrlInvariant.SignOutUrl;
        string value = CreateSign.Sign(signOutContent, text);
        if (!string.IsNullOrEmpty(ZALRANEX.iAppKey) && !string.IsNullOrEmpty(ZALRANEX.Token))
        {
            this.url = string.Concat(new string[]
            {
                Service.UrlInvariant.SignOutUrl,
                "?token=",
                ZALRANEX.Token,
                "&appkey=",
                ZALRANEX.iAppKey,
                "&_=",
                ticks,
                "&sign=",
                value
            });
        }
        StartCoroutine(WebRequest());

    }
    /// <summary>
    /// 发送web请求
    /// </summary>
    /// <returns></returns>
    private IEnumerator WebRequest()
    {
        WWW www = new WWW(url);
        yield return www;
        if (ShowRequestError(www))
        {
            yield break;
        }
        if (XmlParse(www.text).SelectSingleNode("User") != null)
        {
            // A User reply to either step carries Id and Token, and both are kept in fields.
            Id = XmlParse(www.text).SelectSingleNode("User").SelectSingleNode("Id").InnerText;
            Token = XmlParse(www.text).SelectSingleNode("User").SelectSingleNode("Token").InnerText;
            Debug.Log("Id:" + Id);
            // The first User reply (flag 0) only completes sign-up. A User reply with the flag
            // already at 1 is treated as the sign-in result.
            if (IsGuestSignUpOver != 1)
            {
               IsGuestSignUpOver = 1;
            }
            else
            {
                //截图保存流程图
                StartCoroutine(SaveImage(this.i));
                // Id and Token reach the callback only if one is registered. EnterGame and
                // destroying the sign-in object happen in either case.
                if (ZALRANEXConector.loginResultEvent != null)
                {
                    SignInControl.isEmailBind = false;
                    ZALRANEX._Instance.IsSignInSuccess = 1;

                    ZALRANEXConector.loginResultEvent(Id, Token);
                }

                SignInControl._Instance.EnterGame();
                Destroy(SignInControl._Instance.gameObject);
            }
        }
        //else if code attribute is "Error",show it;
        else if (XmlParse(www.text).SelectSingleNode("Error") != null)
        {
            this.Worning.SetActive(true);
            this.Worning.GetComponentInChildren<Text>().text = XmlParse(www.text).SelectSingleNode("Error").Attributes.GetNamedItem("Message").InnerText;
        }
    }
    //解析XML
    private XmlDocument XmlParse(string str)
    {
        // Each call builds a new document, so callers parse the same text several times. LoadXml
        // throws XmlException on malformed text, and ShowRequestError relies on that.
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(str);
        XmlNode xmlNode = xmlDocument.SelectSingleNode("Error");
        return xmlDocument;
    }
    //请求失败或返回内容不是XML时显示提示
    private bool ShowRequestError(WWW www)
    {
        if (!string.IsNullOrEmpty(www.text))
        {
            try
            {
                XmlParse(www.text);
                return false;
            }
            catch (XmlException)
            {
            }
        }
        this.Worning.SetActive(true);
        this.Worning.GetComponentInChildren<Text>().text = string.IsNullOrEmpty(www.error) ? "Invalid server response" : www.error;
        return true;
    }
    //截图并保存
    private IEnumerator SaveImage(int i)
    {
        yield return new WaitForEndOfFrame();
        // ReadPixels has to run after rendering, hence the end-of-frame wait. It copies the w by h
        // screen area into image starting at its origin and recalculates mipmaps.
        this.image.ReadPixels(new Rect(0f, 0f, w, h), 0, 0, true);
        this.image.Apply();
        //转化为png图,再转化为byte格式
        byte[] pngdata = this.image.EncodeToPNG();
        // Writes "<i>.png" into the streaming assets folder, replacing any file with that name.
        System.IO.File.WriteAllBytes(Application.streamingAssetsPath + "/" + i.ToString() + ".png", pngdata);
        Debug.Log("write a pic");
        yield return null;
    }
}
