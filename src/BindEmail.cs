/*
 * Runs a panel where the user requests an emailed verification code and then submits address and
 * code to sign in. Start wires the buttons. GetColde checks the address and requests a code
 * through WebRequest, which raises CanTimerdown. The next Update then starts CountDown, which
 * relabels the button each second and keeps its listener detached until the countdown ends.
 * BindAndSignIn sends address and code, and WebRequestmail turns the XML reply into a status
 * marker in enter that Update polls to enter the game or show errMsg. The countdown state is
 * static, so every instance shares it.
 */
using SeldaLor.Service;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class BindEmail : MonoBehaviour
{
    public InputField UserEmail;
    public InputField CodeInput;
    public Button GetCodeBtn;
    public Button BindEmailBtn;
    public Button BackBtn;
    public Button ExitBtn;
    public Button UserAgreementBtn;
    public Toggle ReadAgreement;
    /// <summary>
    /// Set in Start, so it refers to the most recently started panel.
    /// </summary>
    public static BindEmail _Instance;
    public GameObject TextError;

    /// <summary>
    /// WebRequest raises this and CountDown lowers it in its first step. StartCoroutine runs the
    /// coroutine up to its first yield at once, so the flag is already false when Update returns,
    /// and one request starts one countdown.
    /// </summary>
    private static bool CanTimerdown = false;
    /// <summary>
    /// CountDown shows 60 down to 0 inclusive, so the label changes 61 times over about 61 seconds
    /// before this is set back to 60.
    /// </summary>
    public static int TotalTime = 60;
    /// <summary>
    /// While true, Update rewrites the normal label every frame, so the countdown label survives
    /// only while this is false.
    /// </summary>
    public static bool canShowGetCodeText = true;

    private void OnEnable()
    {
    }



    private void Update()
    {
        // Set on every frame, so the false written in Start holds only until the first Update.
        ReadAgreement.isOn = true;

        // The success marker is cleared after EnterGame, so EnterGame runs once. The fail marker
        // is not cleared, so the error text is rewritten every frame until enter changes. Raw
        // reply text from WebRequest matches neither marker and is ignored.
        if (enter == "{\"stu\":1}")
        {

            enter = "";
            SignInControl._Instance.EnterGame();

        }
        else if (enter == "{\"stu\":3}")
        {
            TextError.gameObject.SetActive(true);
            TextError.GetComponentInChildren<Text>().text = errmessage;
        }

        if (CanTimerdown)
        {
            canShowGetCodeText = false;
            StartCoroutine(CountDown());
            // Detaching the listener stops repeated clicks from sending new code requests while
            // the countdown runs; CountDown attaches it again at the end.
            GetCodeBtn.onClick.RemoveListener(GetColde);
        }
        if (canShowGetCodeText)
        {
            GetCodeBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BEGetCode");
        }
    }

    /// <summary>
    /// Runs once per code request. On exit it restores the normal label, attaches GetColde again,
    /// resets TotalTime and lets Update manage the label again.
    /// </summary>
    IEnumerator CountDown()
    {
        while (TotalTime >= 0)
        {
            CanTimerdown = false;

            GetCodeBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BEGetCodeText1") + TotalTime + " " + LocalizationManager.GetInstance.GetValue("BEGetCodeText2");
            yield return new WaitForSeconds(1.0f); //延长1S
            TotalTime--;
        }
        GetCodeBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BEGetCode");
        GetCodeBtn.onClick.AddListener(GetColde);
        TotalTime = 60;
        canShowGetCodeText = true;
    }

    void Start()
    {
        _Instance = this;
        BackBtn.onClick.AddListener(BackUI);
        ExitBtn.onClick.AddListener(BackUI);
        UserAgreementBtn.onClick.AddListener(UserAgreementWeb);
        GetCodeBtn.onClick.AddListener(GetColde);
        BindEmailBtn.onClick.AddListener(BindAndSignIn);
        TextError.gameObject.SetActive(false);
        ReadAgreement.isOn = false;
        GetCodeBtn.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BEGetCode");
    }

    void BackUI()
    {
        Destroy(gameObject);
    }

    void UserAgreementWeb()
    {
        Application.OpenURL(UrlInvariant.UserAgreementWebUrl + "/" + SeldaLor.ZALRANEX.Token + "?action=clause&token=" + SeldaLor.ZALRANEX.Token);


    }

    void GetColde()
    {
        // An empty address, a character outside the whitelist below and a failed pattern match all
        // show the same BETextError1 text and send nothing.
        if (UserEmail.text == "")
        {
            TextError.gameObject.SetActive(true);
            TextError.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BETextError1");
            return;
        }
        foreach (char item in UserEmail.text)
        {
            if (item >= '0' && item <= '9')
                continue;
            if (item >= 'a' && item <= 'z')
                continue;
            if (item >= 'A' && item <= 'Z')
                continue;
            switch (item)
            {
                case '.': continue;
                case '_': continue;
            }
            switch (item)
            {
                case '-': continue;
                case '@': continue;
            }
            TextError.gameObject.SetActive(true);
            TextError.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BETextError1");
            return;
           
        }
        if (!IsEmail(UserEmail.text))
        {
            TextError.gameObject.SetActive(true);
            TextError.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("BETextError1");
            return;
        }

        // The address is appended as typed, already limited by the checks above. flag is always 1
        // here, and the tick count gives a different _ value on each call.
        string url = UrlInvariant.GetEmailUrl + "?email=" + UserEmail.text + "&flag=1&token=" + SeldaLor.ZALRANEX.Token + "&_=" + DateTime.Now.Ticks.ToString() + "&sign=" + SeldaLor.ZALRANEX._Instance.sign;

        StartCoroutine(WebRequest(url));
    }

    bool IsEmail(string emailStr)
    {
        string pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        return Regex.IsMatch(emailStr, pattern);
    }

    void BindAndSignIn()
    {



        // The code field is sent without any local check.
        string url = UrlInvariant.BindEmailUrl + "?email=" + UserEmail.text + "&code=" + CodeInput.text + "&token=" + SeldaLor.ZALRANEX.Token + "&_=" + DateTime.Now.Ticks.ToString() + "&sign=" + SeldaLor.ZALRANEX._Instance.sign;

        Debug.LogError("BindEmailUrl=" + UrlInvariant.BindEmailUrl);

        StartCoroutine(WebRequestmail(url));

    }


    /// <summary>
    /// Holds either the raw reply from WebRequest or a status marker from WebRequestmail.
    /// </summary>
    string enter = "";
    string errmessage = "";
    IEnumerator WebRequest(string url)
    {
        // Raised before the request is sent, so the countdown starts on the next Update whatever
        // the server replies.
        CanTimerdown = true;
        WWW www = new WWW(url);
        yield return www;
        enter = www.text;
    }

    IEnumerator WebRequestmail(string url)
    {
        string x = url;
        WWW www = new WWW(x);
        yield return www;
        enter = www.text;
        xml = enter;
        XmlDocument xdoc = new XmlDocument();
        // With no resolver, external resources referenced by the XML are not loaded.
        xdoc.XmlResolver = null;
        xdoc.LoadXml(xml);
        // The reply must have a root element with result and errMsg children. If LoadXml fails or
        // a node is missing, an exception ends the coroutine, and enter keeps the raw reply, which
        // Update ignores.
        XmlNode root = xdoc.SelectSingleNode("root");
        string result = root.SelectSingleNode("result").InnerText;
        errmessage = root.SelectSingleNode("errMsg").InnerText;
        // A result other than success or fail leaves the raw XML in enter, so Update does nothing
        // with it.
        if (result == "success")
        {
            enter = "{\"stu\":1}";
        }
        else if (result == "fail")
        {
            enter = "{\"stu\":3}";
        }
    }
    private string xml = "";
}
