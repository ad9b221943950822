/*
 * Picks the UI language. Start applies the code saved under Language_MSG; if there is none, it
 * maps the system language to a two-letter code and saves that. Candidate_OnClick switches
 * LocalizationManager to the given code, reloads its strings, saves the choice and, once Start has
 * finished, sends the choice to the server. Any mouse press while the candidate list is open hides
 * it 0.15 s later.
 */
using System.Collections;
using System.Collections.Generic;
using SeldaLor;
using Service = SeldaLor.Service;
using UnityEngine;
using UnityEngine.UI;

public class LanGuaBtn : MonoBehaviour
{
    public GameObject Candidate;
    public GameObject promptText;
    

    private Dictionary<string, string> LanList = new Dictionary<string, string>();
    /// <summary>
    /// True only while Start is running, so the initial language applied there is not sent to the
    /// server.
    /// </summary>
    public bool IsFirstSetLan = true;

    // Start is called before the first frame update
    private void Start()
    {


        AddLanList();
        Candidate.SetActive(false);


        if (PlayerPrefs.HasKey("Language_MSG"))
        {
            
            LocalizationManager.language = PlayerPrefs.GetString("Language_MSG");
            Candidate_OnClick(PlayerPrefs.GetString("Language_MSG"));
        }
        else
        {
            LocalizationManager.language = ChangeLanguage(Application.systemLanguage.ToString());
            PlayerPrefs.SetString("Language_MSG", ChangeLanguage(Application.systemLanguage.ToString()));

            Candidate_OnClick(PlayerPrefs.GetString("Language_MSG"));
            
        }
        // Cleared after the first apply, so every later Candidate_OnClick call posts the choice to
        // the server.
        IsFirstSetLan = false;
    }
    // Button0 is clicked
    public void Button0_OnClick()
    {
        Candidate.SetActive(true);
    }
    //Candidate languages
    public void Candidate_OnClick(string button_name)
    {
        if (promptText != null && promptText.activeSelf)
        {
            promptText.SetActive(false);
        }
        Candidate.SetActive(false);
        LocalizationManager.language = button_name;
        LocalizationManager.dic.Clear();
        LocalizationManager.GetInstance.newlanguage();
        // Saved on every call, so the next Start reapplies this code instead of the system
        // language.
        PlayerPrefs.SetString("Language_MSG", button_name);
        //如果是第一次设置语言，就不用再传给服务器了，强制和服务器同步
        if (IsFirstSetLan)
        {
            return;
        }
        //把选择的语言传给服务器
        StartCoroutine(SetServerLan(button_name));
    }
    private IEnumerator SetServerLan(string lan)
    {
        Debug.LogError("lan向服务器传的语言是" + lan);
        // Only the token and the language code are sent, with no signature. The response is
        // awaited but never read.
        string url = Service.UrlInvariant.SetLanUrl + "?token=" + ZALRANEX.Token + "&language=" + lan;
        WWW www = new WWW(url);
        yield return www;
    }
    // Update is called once per frame
    private void Update()
    {
        if (this.Candidate.activeSelf && Input.GetMouseButtonDown(0))
        {
            // The list closes after any press while it is open, including presses outside it. The
            // delay lets a click on a candidate button run its own handler first.
            Invoke("CandidateSET", 0.15f);
        }
    }

    public void CandidateSET()
    {
        if (this.Candidate.activeSelf)
        {
            this.Candidate.SetActive(false);
        }
    }



    private void AddLanList()
    {
        LanList.Add("English", "en");
        LanList.Add("Chinese", "zh");
        LanList.Add("ChineseSimplified", "zh");
        LanList.Add("ChineseTraditional", "zh");
        LanList.Add("German", "de");
        LanList.Add("French", "fr");
        LanList.Add("Russian", "ru");
        LanList.Add("Italian", "it");
    }
    /// <summary>
    /// An unmapped system language name logs the KeyNotFoundException and falls back to "en".
    /// </summary>
    public string ChangeLanguage(string lan)
    {
        try
        {
            return LanList[lan];
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
            return "en";
        }
    }
}
