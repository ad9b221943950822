/*
 * Clears the saved "Language" preference when the button is pressed. It then shows a fixed message
 * in the child "Text" label and shows the two-letter code for the device's system language in the
 * child "NowLan" label. Start must run first so that the click listener and the name-to-code table
 * both exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeleteLan : MonoBehaviour
{
    public Button delegeLan;
    private Dictionary<string, string> LanList = new Dictionary<string, string>();
    // Start is called before the first frame update
    private void Start()
    {
        delegeLan.onClick.AddListener(delegelanclick);
        AddLanList();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void delegelanclick()
    {
        PlayerPrefs.DeleteKey("Language");
        this.gameObject.transform.Find("Text").transform.GetComponent<Text>().text = "删除掉了缓存";
        this.gameObject.transform.Find("NowLan").transform.GetComponent<Text>().text = ChangeLanguage(Application.systemLanguage.ToString());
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
    /// An unknown name such as "Japanese" makes the indexer throw KeyNotFoundException. The catch
    /// logs it and falls back to "en".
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
