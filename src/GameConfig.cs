/// <summary>
/// The build's settings: which package it is, whether the sign-in SDK runs, where assets come
/// from, and the names the platform plug-ins and SDKs answer to. This build runs without the
/// sign-in SDK, on the assets under the data folder.
/// </summary>
public static class GameConfig
{
    public enum EPackage
    {
        EN,
        CN,
    }

    /// <summary>What a picture is shared as.</summary>
    public enum ShareType
    {
        PICK,
        BABY,
    }

    /// <summary>The platform permissions asked for before a job that needs them.</summary>
    public static class Permissions
    {
        public const string Permission_photo = "android.permission.READ_EXTERNAL_STORAGE";
        public const string createGame = "android.permission.WRITE_EXTERNAL_STORAGE";
        public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        public const string PERMISSIONS_ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
    }

    public static EPackage PackageEnum = EPackage.EN;

    public static bool OpenDraritoSDK = false;

    /// <summary>A developer's local bundle folder (PlayerPrefs "Local_AssetBundlePath") in place of
    /// the asset server that PackageConfig names; off, as PackageConfig points at this machine.</summary>
    public static bool UseLocalAsset = false;

    public const string AndroidJavaObjectName_Plugin = "com.drarito.sdk.PluginSDK";
    public const string Fun_SetsDebugLog = "SetsDebugLog";
    public const string Fun_GetAutoPermission = "GetAutoPermission";

    public const string Res_SDKLoginFailed = "LoginFailed";
    public const string Res_SDKLogoutSucc = "LogoutSucc";
    public const string Res_SDKLogoutFailed = "LogoutFailed";

    public const string Event_EnterGame = "EnterGame";
    public const string Event_CreateRole = "CreateRole";
    public const string Event_PayStatis = "PayStatis";

    /// <summary>The voice SDK's application; none is set for this build.</summary>
    public const uint ZEGO_APPID = 0;
    public const string ZEGO_SIGN = "";
}
