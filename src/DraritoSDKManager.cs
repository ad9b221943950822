using System;
using System.Collections;
using Modules.UI;
using UnityEngine;
using static Drarito.Sdk;

/// <summary>
/// The game's side of the Drarito platform SDK (sign-in, payment, video ads, sharing, permissions,
/// event reports). This player has no platform SDK: the user stays signed out, a payment is never
/// made, no ad is shown, a share fails, and a permission is granted, as on a desktop.
/// </summary>
public partial class DraritoSDKManager
{
    public enum UIType
    {
        Login,
        Register,
    }

    private static DraritoSDKManager singleton;
    private static LoginBack s_LoginBack = new LoginBack();
    private static GuestLoginBack s_GuestLoginBack = new GuestLoginBack();

    private Action m_PermissionListener;
    private Action m_ShareListener;
    private Action<bool> m_AdVideoListener;

    public bool isChangeAccount;
    public UIType _pcUesUIType = UIType.Login;

    public static DraritoSDKManager Singleton
    {
        get
        {
            if (singleton == null)
            {
                singleton = new DraritoSDKManager();
            }
            return singleton;
        }
    }

    public static LoginBack getLoginBack() { return s_LoginBack; }

    public static void setLoginBack(LoginBack loginBack) { s_LoginBack = loginBack; }

    public static GuestLoginBack getGuestLoginBackInfo() { return s_GuestLoginBack; }

    public static void setGuestLoginBackInfo(GuestLoginBack guestLoginBack) { s_GuestLoginBack = guestLoginBack; }

    /// <summary>
    /// There is no platform sign-in: the user stays signed out.
    /// </summary>
    public void Login() { }

    public void Logout() { }

    public void DeleteSDKAccount() { }

    public void ShowTipWndForChangePassWorld(string type) { }

    public void PcGuestLoginBack(GuestLoginBack guestLoginBack)
    {
        setGuestLoginBackInfo(guestLoginBack);
    }

    public void PcGenericReturn(GenericReturn genericReturn)
    {
        Debug.Log("Drarito SDK: " + genericReturn.Code + " " + genericReturn.Message);
    }

    /// <summary>
    /// The bill server is the store's, which is not here.
    /// </summary>
    public void SetBillServer(string billServer) { }

    /// <summary>
    /// A payment goes through the platform's store, which is not here: nothing is bought.
    /// </summary>
    public void Pay(string openGooglePay, string openMolPay, string price, string productName, string productId,
        string orderId, uint accountId, string roleId, string roleName, string roleLevel, string serverId,
        string serverName, string deviceId, string danceGroup, string vipLevel, string gems, string extString)
    {
        Debug.Log("Drarito SDK: no store, order " + orderId + " is not paid");
    }

    public void SendUserInfo(params string[] info) { }

    public void SendFBEvent(int eventId) { }

    public void SendFBEvent(int eventId, double amount) { }

    public void CheckPermissionToAndroid(string permission, Action onGranted)
    {
        m_PermissionListener = onGranted;
        BroadcastPermissionListener();
    }

    public void GetPermissionToAndroid()
    {
        BroadcastPermissionListener();
    }

    public void BroadcastPermissionListener()
    {
        Action listener = m_PermissionListener;
        m_PermissionListener = null;
        if (listener != null)
            listener();
    }

    public void RemovePermissionListener()
    {
        m_PermissionListener = null;
    }

    public void share(GameConfig.ShareType type, string imagePath, Action onShared = null)
    {
        m_ShareListener = onShared;
        Debug.Log("Drarito SDK: no sharing service, " + imagePath + " is not shared");
        RemoveShareListener();
    }

    public void BroadcastShareListener()
    {
        Action listener = m_ShareListener;
        m_ShareListener = null;
        if (listener != null)
            listener();
    }

    public void RemoveShareListener()
    {
        m_ShareListener = null;
    }

    /// <summary>
    /// There is no ad network, so the video is not shown: the listener hears false on the next
    /// frame, once the caller has set it.
    /// </summary>
    public void ShowVideoAds(string adType)
    {
        UICoroutine.uiCoroutine.StartCoroutine(AnswerNextFrame("failed"));
    }

    private IEnumerator AnswerNextFrame(string code)
    {
        yield return null;
        VideoShowCallBack(code);
    }

    public void ListenAdVideoShow(Action<bool> listener)
    {
        m_AdVideoListener = listener;
    }

    /// <summary>
    /// "success" means the video was watched to the end.
    /// </summary>
    public void VideoShowCallBack(string code)
    {
        if (m_AdVideoListener != null)
            m_AdVideoListener(code == "success");
    }
}
