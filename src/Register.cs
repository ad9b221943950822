/*
 * Registration panel. Update copies both input fields into User and Password every frame. SignUp
 * checks the agreement toggle, then NormalSignUpAsync validates the account and password, hashes
 * the password, signs the query and starts WebRequest. XmlParse handles the reply: an Error
 * element shows its Message in Worning. Any other reply stores the credentials, signs in through
 * SignInControl._Instance, enters the game and destroys the sign-in object. Each validation
 * failure writes a localized text into Worning's child Text and stops the chain.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Linq;
using SeldaLor;
using SeldaLor.Service;
using SeldaLor.Utilities;

public class Register : MonoBehaviour 
{
	public InputField UserInput;
	public InputField PasswordInput;
	public Button BtnClause;
	public Button BtnBack;
	public Button SignUpBtn;
	public Button EyesBtn;
	public GameObject Worning;
	public Toggle ReadAgreement;
    public Text promptText;   //《用户协议及隐私策略》未勾选提示


    /// <summary>
    /// Built by NormalSignUpAsync and read by WebRequest. It is assigned only when both
    /// ZALRANEX.iAppKey and ZALRANEX.Token are non-empty.
    /// </summary>
    string url;
    string User;
    string Password;
    string sign;
    public Image eyeOpen;
    public Image eyeoClose;

    private void OnEnable()
    {
        // Clears any earlier warning each time the panel is shown.
        Worning.GetComponentInChildren<Text>().text = "";
		Worning.SetActive(false);
    }

    private void Start()
	{
		BtnClause.onClick.AddListener(Clause);
		BtnBack.onClick.AddListener(Back);
		SignUpBtn.onClick.AddListener(SignUp);
		EyesBtn.onClick.AddListener(Eyes);
        // The panel starts with the password masked, so the closed-eye icon is the one shown.
        eyeOpen.gameObject.SetActive(false);
        eyeoClose.gameObject.SetActive(true);
        // 提示文本
        promptText.gameObject.SetActive(false); // 默认为未显示
    }

    private void Update()
	{
		// Read every frame, so SignUp always uses the current field contents.
		User = UserInput.text;
		Password = PasswordInput.text;
    }

	public void Clause()
    {

        Application.OpenURL(ZALRANEX.privacyUrl);
	}

	public void Back()
	{
		Destroy(gameObject);
	}

	public void SignUp()
	{
        // 判断是否同意了隐私政策协议
        if (!ReadAgreement.isOn)
        {
            // 提示文本
            switch (PlayerPrefs.GetString("Language_MSG"))
            {
                case "en":
                    promptText.text = "Please read and agree to the user agreement and privacy policy";
                    promptText.gameObject.SetActive(true); // 显示
                    break;
                case "zh":
                    promptText.text = "请阅读并同意《用户协议及隐私策略》";
                    promptText.gameObject.SetActive(true); // 显示
                    break;
                case "it":
                    promptText.text = "Si prega di leggere e accettare i Termini di servizio e l'Informativa sulla privacy";
                    promptText.gameObject.SetActive(true); // 显示
                    break;
                case "de":
                    promptText.text = "Bitte lesen und akzeptieren Sie die Benutzervereinbarung und Datenschutzrichtlinie";
                    promptText.gameObject.SetActive(true); // 显示
                    break;
                case "fr":
                    promptText.text = "Veuillez lire et accepter les Conditions d’utilisation et la Politique de confidentialité";
                    promptText.gameObject.SetActive(true); // 显示
                    break;
                case "ru":
                    promptText.text = "Пожалуйста, прочтите и примите Условия обслуживания и Политику конфиденциальности";
                    promptText.gameObject.SetActive(true); // 显示
                    break;
                default:
                    break;
            }
            Debug.Log("未同意隐私策略协议");
            return;
        }
        NormalSignUpAsync(User, Password);
	}

	void NormalSignUpAsync(string account, string password)
	{
        // Checks run in a fixed order: empty account, empty password, account characters, password
        // characters. The first failure sets the warning and returns.
        if (string.IsNullOrEmpty(account))
        {
			Worning.SetActive(true);
			Worning.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("RigsterWrongInfo5");
            return;
        }
        if (string.IsNullOrEmpty(password))
        {
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text =LocalizationManager.GetInstance.GetValue("RigsterWrongInfo6");
            return;
        }
        if (!ValidateAccountChar(account))
            return;
        if (!ValidatePasswordChar(password))
            return;

        // The password is sent as the URL-escaped Base64 of the MD5 digest of its UTF-8 bytes. The
        // 16-byte digest gives 24 Base64 characters ending in "==". Escaping then turns "+", "/"
        // and "=" into percent codes.
        string af = password;
        MD5Managed md5Handle = new MD5Managed();
        byte[] bp = System.Text.Encoding.UTF8.GetBytes(password);
        af = Convert.ToBase64String(md5Handle.ComputeHash(bp));
        af = WWW.EscapeURL(af);
        // Ticks changes on every call, so each signed query differs.
        string ticks = System.DateTime.Now.Ticks.ToString();
        string str = "account=" + account + "&password=" + af + "&token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks;
		// Sign receives the query text, plus the app key joined with the endpoint URL. Its result
		// becomes the last query parameter.
		string str2 = ZALRANEX.iAppKey + UrlInvariant.NormalSignUpUrl;
        sign = CreateSign.Sign(str, str2);
        if (!string.IsNullOrEmpty(ZALRANEX.iAppKey) && !string.IsNullOrEmpty(ZALRANEX.Token))
        {
			// Repeats the fields of str in the same order and adds sign, so the query sent matches
			// the text that was signed.
			url = UrlInvariant.NormalSignUpUrl + "?account=" + account + "&password=" + af + "&token=" + ZALRANEX.Token + "&appkey=" + ZALRANEX.iAppKey + "&_=" + ticks + "&sign=" + sign;
        }
        StartCoroutine(WebRequest());
	}

	/// <summary>
	/// 验证账号字符串是否合法
	/// </summary>
	/// <param name="account">账号字符串</param>
	/// <returns>是否合法</returns>
	bool ValidateAccountChar(string account)
	{
		int len = account.Length;
		// Length must be 6 to 30 inclusive. For example, "abcde" (5) fails with RigsterWrongInfo1,
		// while "abcdef" passes.
		if (len < 6 || len > 30)
		{
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("RigsterWrongInfo1");
            return false;
		}
		foreach (char ch in account)
		{
			//0-9 a-z A-Z . _ - @
			if (ch >= 0x30 && ch <= 0x39)	//0-9
				continue;
			if (ch >= 0x61 && ch <= 0x7A)	//a-z
				continue;
			if (ch >= 0x41 && ch <= 0x5A)	//A-Z
				continue;
			// Inside this switch, continue moves on to the next character of the foreach loop.
			switch (ch)
			{
				case '.':
					continue;
				case '_':
					continue;
				case '-':
					continue;
				case '@':
					continue;
			}
            // Reached only by a character that none of the checks above accepted.
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("RigsterWrongInfo2");
            return false;
		}
		return true;
	}

	/// <summary>
	/// 验证密码字符串是否合法
	/// </summary>
	/// <param name="password">密码字符串</param>
	/// <returns>是否合法</returns>
	bool ValidatePasswordChar(string password)
	{
		int len = password.Length;
		// Same 6-to-30 length rule as the account, reported with RigsterWrongInfo3.
		if (len < 6 || len > 30)
		{
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("RigsterWrongInfo3");
            return false;
		}
		foreach (char ch in password)
		{
			// Accepts 0x21 to 0x7E, the printable ASCII characters other than space. A space, a
			// tab or any non-ASCII character fails with RigsterWrongInfo4.
			if (ch > 0x20 && ch < 0x7F)
				continue;
            Worning.SetActive(true);
            Worning.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance.GetValue("RigsterWrongInfo4");
            return false;
		}
		return true;
	}


    private IEnumerator WebRequest()
    {
        WWW www = new WWW(url);
        yield return www;
        // The body is parsed whenever it is non-empty, before the error check, so an error reply
        // that carries XML still shows its message.
        if (!string.IsNullOrEmpty(www.text))
            XmlParse(www.text);
        if (www.isDone && www.error == null)
        {
            UnityEngine.Debug.Log(www.text);
        }
        else
        {
            UnityEngine.Debug.Log(www.error);
        }
    }

    private string XmlParse(string str)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, LoadXml fetches no external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(str);
        // This path matches only a root element named Error.
        XmlNode nodeMessage = xmlDoc.SelectSingleNode("Error");

        if (nodeMessage != null)
        {
            Worning.SetActive(true);
            // The Message attribute text is used both as the warning text and as the return value.
            string name = nodeMessage.Attributes.GetNamedItem("Message").InnerText;
            Worning.GetComponentInChildren<Text>().text = name;

            return name;
        }
        else
        {
            // IsSignInSuccess is the flag SignInControl.Update polls to switch to its signed-in
            // layout.
            PlayerPrefs.SetInt("IsSignInSuccess", 1); //登录成功
            PlayerPrefs.SetString("User", UserInput.text);
            PlayerPrefs.SetString("Password", PasswordInput.text);

            // Passes the plain field text; SignInAsync does its own hashing.
            SignInControl._Instance.SignInAsync(UserInput.text, PasswordInput.text);
            // EnterGame fires the enter-game events and destroys the sign-in object; the Destroy
            // after it targets that same object.
            SignInControl._Instance.EnterGame();
            Destroy(SignInControl._Instance.gameObject);
            return "Registration Successful";
        }
    }
    private void Eyes()
	{

		// Toggles between masked and plain text, and the two eye icons follow the state.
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
        // Gives the field focus again after the toggle.
        PasswordInput.Select();
	}

}
