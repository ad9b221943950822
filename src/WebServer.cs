using System;
using System.Collections;
using Modules.UI;
using UnityEngine.Networking;

/// <summary>
/// The game's requests to its web servers (the notice and server list, ...): each runs as a
/// coroutine and hands its finished request to the callback.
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
}
