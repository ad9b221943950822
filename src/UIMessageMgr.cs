using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using Modules.UI;
using UnityEngine;

/// <summary>
/// The message windows over every other window: the loading window, message boxes, short tips,
/// the wait indicator and the input mask. Each is a prefab of the "ui_message" package, made
/// once under the UI root. The windows that have a class of their own (loading, accept box,
/// little tips, marquee) listen for their events from the moment Init (at the start) makes them.
/// </summary>
public static class UIMessageMgr
{
    private const string Package = "ui_message";
    private const float TipsSeconds = 2f;

    private static readonly Dictionary<string, GameObject> s_Wnds = new Dictionary<string, GameObject>();
    private static Coroutine s_TipsHide;

    /// <summary>The message windows with a class of their own: prefab, class.</summary>
    private static readonly string[][] s_ListeningWnds =
    {
        new[] { "ui_loading", "Modules.UI.UI_LoadingWnd" },
        new[] { "ui_messagebox_accept", "Modules.UI.UI_MessageBoxAcceptWnd" },
        new[] { "ui_littletips", "Modules.UI.UI_LittleTipsWnd" },
        new[] { "ui_marquee", "Modules.UI.UI_MarqueeWnd" },
    };

    /// <summary>
    /// Makes the message windows that listen for their own events, each with its class on it, and
    /// listens for the boxes that carry a currency.
    /// </summary>
    public static void Init()
    {
        foreach (string[] wnd in s_ListeningWnds)
            MakeListeningWnd(wnd);
        Messenger<MsgBoxType, string, MallCurrencyType, Callback, Callback>.RemoveListener("ShowMsgBoxAndCurrency", ShowMessageBoxAndCurrency);
        Messenger<MsgBoxType, string, MallCurrencyType, Callback, Callback>.AddListener("ShowMsgBoxAndCurrency", ShowMessageBoxAndCurrency);
    }

    private static void MakeListeningWnd(string[] wnd)
    {
        GameObject go = GetMessageWnd(wnd[0]);
        System.Type type = typeof(UIMessageMgr).Assembly.GetType(wnd[1]);
        if (type != null && go.GetComponent(type) == null)
            go.AddComponent(type);
    }

    /// <summary>The message window of this prefab, made on first use with its class on it.</summary>
    public static T GetMessageWnd<T>(string name) where T : Component
    {
        GameObject go = GetMessageWnd(name);
        T wnd = go.GetComponent<T>();
        if (wnd == null)
            wnd = go.AddComponent<T>();
        return wnd;
    }

    private static GameObject GetMessageWnd(string name)
    {
        GameObject go;
        if (s_Wnds.TryGetValue(name, out go) && go != null)
            return go;
        NGUIAssetItem item = new NGUIAssetItem(Package, name);
        item.Load(null);
        go = item.AddToUIRoot();
        s_Wnds[name] = go;
        return go;
    }

    private static UILabel Label(GameObject wnd, string path)
    {
        return wnd.transform.Find(path).GetComponent<UILabel>();
    }

    #region Loading

    /// <summary>Shows the loading window at this percent; with bAutoClose it closes at 100.</summary>
    public static void ShowLoadingWnd(float percent, bool bAutoClose)
    {
        MakeListeningWnd(s_ListeningWnds[0]);
        Messenger<float, bool>.Broadcast("ShowLoading", percent, bAutoClose);
    }

    #endregion

    #region Tips

    /// <summary>Shows a short text for a moment.</summary>
    public static void ShowMessageTips(string msg)
    {
        GameObject wnd = GetMessageWnd("ui_messagetips");
        Label(wnd, "Label").text = msg;
        wnd.SetActive(true);
        if (s_TipsHide != null)
            UICoroutine.uiCoroutine.StopCoroutine(s_TipsHide);
        s_TipsHide = UICoroutine.uiCoroutine.StartCoroutine(HideTips(wnd));
        Debug.Log("[Tips] " + msg);
    }

    private static IEnumerator HideTips(GameObject wnd)
    {
        yield return new WaitForSeconds(TipsSeconds);
        wnd.SetActive(false);
        s_TipsHide = null;
    }

    /// <summary>Shows the localized text of an id, such as a server's result code.</summary>
    public static void ShowMessageTipsById(string id)
    {
        ShowMessageTips(Localization.Get(id));
    }

    public static void ShowSystemUnopenedMsgTip()
    {
        ShowMessageTipsById("All_SystemUnopened");
    }

    #endregion

    #region Message box

    public static void ShowMessageBoxOnlyOK(string msg, Callback ok = null, Callback close = null)
    {
        ShowMessageBoxNew(MsgBoxType.OK, "", msg, ok, null, close);
    }

    public static void ShowMessageBoxOKCancel(string msg, Callback okCallBack, Callback cancelCallBack = null, Callback close = null)
    {
        ShowMessageBoxNew(MsgBoxType.OKAndCancel, "", msg, okCallBack, cancelCallBack, close);
    }

    public static void ShowMessageBox(MsgBoxType type, string msg, Callback ok = null, Callback cancel = null)
    {
        ShowMessageBoxNew(type, "", msg, ok, cancel);
    }

    /// <summary>
    /// Shows the message box with a title (the localized "Hint" when empty), the text and an OK
    /// button, with a cancel button too for OKAndCancel. A box shown over another replaces it;
    /// each button hides the box, then calls back.
    /// </summary>
    public static void ShowMessageBoxNew(MsgBoxType type, string title, string msg, Callback ok = null, Callback cancel = null, Callback close = null)
    {
        GameObject wnd = GetMessageWnd("ui_messagebox");
        Label(wnd, "Title").text = string.IsNullOrEmpty(title) ? Localization.Get("Hint") : title;
        Label(wnd, "Content").text = msg;
        GameObject btnOK = wnd.transform.Find("BtnOK").gameObject;
        GameObject btnCancel = wnd.transform.Find("BtnCancel").gameObject;
        GameObject btnClose = wnd.transform.Find("BtnClose").gameObject;
        btnCancel.SetActive(type == MsgBoxType.OKAndCancel);
        UIEventListener.Get(btnOK).onClick = go => CloseMessageBox(wnd, ok);
        UIEventListener.Get(btnCancel).onClick = go => CloseMessageBox(wnd, cancel);
        UIEventListener.Get(btnClose).onClick = go => CloseMessageBox(wnd, close ?? cancel);
        wnd.SetActive(true);
        Debug.Log("[MessageBox] " + msg);
    }

    /// <summary>A box whose text names a price: "####" in the text stands for the currency.</summary>
    private static void ShowMessageBoxAndCurrency(MsgBoxType type, string msg, MallCurrencyType currency, Callback ok, Callback cancel)
    {
        ShowMessageBoxNew(type, "", msg.Replace("####", Localization.Get(currency.ToString())), ok, cancel);
    }

    private static void CloseMessageBox(GameObject wnd, Callback callback)
    {
        wnd.SetActive(false);
        if (callback != null)
            callback();
    }

    /// <summary>Hides the message box without calling back.</summary>
    public static void HideMessageBoxImmediate()
    {
        GameObject wnd;
        if (s_Wnds.TryGetValue("ui_messagebox", out wnd) && wnd != null)
            wnd.SetActive(false);
    }

    #endregion

    #region Wait and mask

    /// <summary>Shows or hides the wait indicator, which also stops clicks, with a text.</summary>
    public static void ShowMsgWait(bool isShow, string msg = "")
    {
        GameObject wnd = GetMessageWnd("ui_msgwait");
        wnd.SetActive(true);
        GameObject wait = wnd.transform.Find("Wait").gameObject;
        Label(wait, "Label").text = msg;
        wait.SetActive(isShow);
    }

    public static void HideMsgWaitImmediate()
    {
        ShowMsgWait(false);
    }

    /// <summary>Shows or hides a mask that stops clicks and shows nothing but the text.</summary>
    public static void ShowMsgEmptyMask(bool isShow, string msg = null)
    {
        GameObject wnd = GetMessageWnd("ui_msgwait");
        wnd.SetActive(true);
        GameObject mask = wnd.transform.Find("EmptyMask").gameObject;
        Label(mask, "Label").text = msg;
        mask.SetActive(isShow);
    }

    #endregion
}
