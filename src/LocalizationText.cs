/*
 * Loads a key/value text resource picked by the static language field and serves its strings to UI
 * Text components. The singleton is built lazily on first access, and its constructor fills the
 * static dictionary. newlanguage reloads entries after language changes. LocalizationText reads
 * its key in Start and again each LateUpdate while active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager
{
    private static LocalizationManager _instance;
    public static LocalizationManager GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalizationManager();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Must be set before the first GetInstance call to affect the initial load; with "en" the
    /// resource path is "MGSDKlan/en".
    /// </summary>
    public static string language = "en";
    private string SystemLanguage;
    public static Dictionary<string, string> dic = new Dictionary<string, string>();
    public LocalizationManager() 
    {
        TextAsset ta = Resources.Load<TextAsset>("MGSDKlan/" + language);
        Debug.Log(string.Format("LocalizationManager ta:{0}", ta));
        if (ta != null)
        {
            string tatext = ta.text;
            Debug.Log(ta.text);
            // Each line containing '#' becomes an entry: the text before the first '#' is the key
            // and the text up to any next '#' is the value.
            foreach (var item in tatext.Split(char.Parse("\n")))
            {
                if (item.Contains("#"))
                {
                    var keyvalue = item.Split(char.Parse("#"));
                    // Add throws on a duplicate key, and nothing here catches it.
                    dic.Add(keyvalue[0], keyvalue[1]);
                }
            }   
        }
    }
    //安卓在运行过程中修改语言
    public void newlanguage()
    {
        try
        {
            TextAsset ta = Resources.Load<TextAsset>("MGSDKlan/" + language);
            if (ta != null)
            {
                string tatext = ta.text;
                foreach (var item in tatext.Split(char.Parse("\n")))
                {
                    if (item.Contains("#"))
                    {
                        var keyvalue = item.Split(char.Parse("#"));
                        // The indexer overwrites or adds, so keys missing from the new file keep
                        // their old-language values.
                        dic[keyvalue[0]] = keyvalue[1];
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("Error is: "+e);
        }
    }
    public string GetValue(string key)
    {
        // A missing key yields an empty string, not null.
        if (!dic.ContainsKey(key))
            return "";
        string value = null;
        dic.TryGetValue(key, out value);
        return value;
    }
}
public class LocalizationText : MonoBehaviour
{
    public string key = " ";
    private void Start()
    {
        GetComponent<Text>().text = LocalizationManager.GetInstance.GetValue(key);
    }
    private void LateUpdate()
    {
        //本来是为了在语言切换的时候，updata能实时刷新，但是会出现顶层UI的updata不会继续往下执行，所以出现问题  
        if (this.gameObject.activeSelf)
        {
            // Re-reading every frame lets a language reload show without restarting the component.
            GetComponent<Text>().text = LocalizationManager.GetInstance.GetValue(key);
        }
    }

}
