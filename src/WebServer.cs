using System;
using System.Collections;
using Modules.UI;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The game's requests to its web servers (the notice and server list, the photos, the
/// feedback, ...): each runs as a coroutine and hands its finished request to the callback. A
/// post goes to &lt;web server&gt;/&lt;module&gt;/&lt;action&gt; (the web server is the package's
/// ftpUrl) with the fields as a form.
/// </summary>
public class WebServer
{
    public static readonly WebServer instance = new WebServer();

    public void GetDataByUrl(string url, Action<UnityWebRequest> callback)
    {
        UICoroutine.uiCoroutine.StartCoroutine(Get(url, callback));
    }

    private IEnumerator Get(string url, Action<UnityWebRequest> callback)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        yield return request.SendWebRequest();
        callback(request);
    }

    public void Post(string module, string action, Hashtable fields, Action<WWW> callback, bool showWait = true)
    {
        PostForm(module, action, MakeForm(fields), callback, showWait);
    }

    /// <summary>Posts the fields with a file (such as a photo) as the form's "file".</summary>
    public void PostFile(string module, string action, Hashtable fields, byte[] bytes, Action<WWW> callback)
    {
        WWWForm form = MakeForm(fields);
        form.AddBinaryData("file", bytes, "file");
        PostForm(module, action, form, callback, true);
    }

    private static WWWForm MakeForm(Hashtable fields)
    {
        WWWForm form = new WWWForm();
        foreach (DictionaryEntry field in fields)
        {
            form.AddField(field.Key.ToString(), field.Value != null ? field.Value.ToString() : "");
        }
        return form;
    }

    private void PostForm(string module, string action, WWWForm form, Action<WWW> callback, bool showWait)
    {
        string url = PackageConfig.Singleton.GetFtpUrl() + "/" + module + "/" + action;
        UICoroutine.uiCoroutine.StartCoroutine(Send(new WWW(url, form), callback, showWait));
    }

    private IEnumerator Send(WWW request, Action<WWW> callback, bool showWait)
    {
        if (showWait)
        {
            UIMessageMgr.ShowMsgWait(true);
        }
        yield return request;
        if (showWait)
        {
            UIMessageMgr.ShowMsgWait(false);
        }
        // A post that no web server answered (the photo and feedback servers are not there) is
        // not handed on: its callers read the server's reply.
        if (callback != null && string.IsNullOrEmpty(request.error))
        {
            callback(request);
        }
    }
}
