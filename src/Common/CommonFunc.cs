using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Common
{
/// <summary>
/// Helpers the screens share: server times, text lengths and filters, screen captures, layers,
/// random picks and a few look-ups.
/// </summary>
public static class CommonFunc
{
    /// <summary>A date from zero-padded year, month and day.</summary>
    public const string TimeFormat_1 = "{0}-{1}-{2}";

    private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly Regex s_Chinese = new Regex("[\u4e00-\u9fa5]");

    #region Time

    /// <summary>The local time of a server time in seconds since 1970 (UTC).</summary>
    public static DateTime ConvertIntDateTime(double seconds)
    {
        return s_Epoch.AddSeconds(seconds).ToLocalTime();
    }

    /// <summary>The server time, in seconds since 1970 (UTC), of a local time.</summary>
    public static long ConvertDateTimeInt(DateTime time)
    {
        return (long)(time.ToUniversalTime() - s_Epoch).TotalSeconds;
    }

    /// <summary>The time from one moment to a later one.</summary>
    public static TimeSpan GetTimeDuration(DateTime from, DateTime to)
    {
        return to - from;
    }

    /// <summary>
    /// How long an item is still good, from the server time it runs out at: whole days, rounded
    /// up; 0 runs out never.
    /// </summary>
    public static string GetMatureDaysStr(int matureTimestamp)
    {
        if (matureTimestamp == 0)
            return Localization.Get("永久");
        TimeSpan left = ConvertIntDateTime(matureTimestamp) - CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
        return string.Format(Localization.Get("{0}天"), Math.Max(0, (int)Math.Ceiling(left.TotalDays)));
    }

    /// <summary>How long an item is good for, from its time in seconds: whole days, rounded up; 0 is for ever.</summary>
    public static string GetItemDaysStr(int seconds)
    {
        if (seconds == 0)
            return Localization.Get("永久");
        return string.Format(Localization.Get("{0}天"), (int)Math.Ceiling(seconds / 86400.0));
    }

    #endregion

    #region Text

    public static bool HasChinese(string str)
    {
        return !string.IsNullOrEmpty(str) && s_Chinese.IsMatch(str);
    }

    /// <summary>
    /// The longest start of the text that fits the length, where a Chinese character takes two
    /// and any other one.
    /// </summary>
    public static string GetStringByLength(string str, int length)
    {
        if (string.IsNullOrEmpty(str))
            return str;
        int used = 0;
        for (int i = 0; i < str.Length; i++)
        {
            used += HasChinese(str[i].ToString()) ? 2 : 1;
            if (used > length)
                return str.Substring(0, i);
        }
        return str;
    }

    /// <summary>The text without emoji (characters outside the basic plane, and pictographs).</summary>
    public static void FilterEmoji(string str, ref string result)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            if (char.IsSurrogate(c) || (c >= '\u2600' && c <= '\u27bf') || c == '\ufe0f' || c == '\u200d')
                continue;
            builder.Append(c);
        }
        result = builder.ToString();
    }

    /// <summary>
    /// The text of a message the server sends as a code: the localized text of the code, with
    /// the arguments that follow it ("code|arg|arg") put in.
    /// </summary>
    public static string ParsingMsgCode(string src)
    {
        if (string.IsNullOrEmpty(src))
            return src;
        string[] parts = src.Split('|');
        string text = Localization.Get(parts[0]);
        if (parts.Length == 1)
            return text;
        object[] args = new object[parts.Length - 1];
        Array.Copy(parts, 1, args, 0, args.Length);
        return string.Format(text, args);
    }

    #endregion

    #region Objects

    /// <summary>What the camera sees in the rectangle of the screen, as a new texture.</summary>
    public static Texture2D CaptureCamera(Camera camera, Rect rect)
    {
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        camera.targetTexture = null;
        RenderTexture.active = null;
        UnityEngine.Object.Destroy(rt);
        return tex;
    }

    /// <summary>Puts the object and everything under it on the layer.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetLayer(child.gameObject, layer);
    }

    /// <summary>Puts a scroll panel back at its start.</summary>
    public static void ResetUIPanelPos(UIPanel panel)
    {
        UIScrollView scrollView = panel.GetComponent<UIScrollView>();
        if (scrollView != null)
            scrollView.ResetPosition();
    }

    #endregion

    #region Random

    /// <summary>
    /// count different numbers from min to max (both in), in random order; null when there are
    /// not that many.
    /// </summary>
    public static int[] GetRandomArray(int count, int min, int max)
    {
        if (count < 0 || count > max - min + 1)
            return null;
        List<int> pool = new List<int>();
        for (int i = min; i <= max; i++)
            pool.Add(i);
        int[] result = new int[count];
        for (int i = 0; i < count; i++)
        {
            int pick = UnityEngine.Random.Range(0, pool.Count);
            result[i] = pool[pick];
            pool.RemoveAt(pick);
        }
        return result;
    }

    /// <summary>The numbers 0 to count - 1 in random order.</summary>
    public static int[] GetRandomSequence(int count)
    {
        return GetRandomArray(count, 0, count - 1);
    }

    #endregion

    #region Look-ups

    /// <summary>The sundry setting of this kind: the row that names the kind.</summary>
    public static Item_t_sundry GetSundryConfigByType(SundryType type)
    {
        string name = type.ToString();
        return Array.Find(Config_t_sundry.Singleton.Array, item => item.f_ClassNameType == name);
    }

    /// <summary>The sprite of a currency (a MallCurrencyType).</summary>
    public static string GetCurrencySpriteName(byte currencyType)
    {
        switch ((MallCurrencyType)currencyType)
        {
            case MallCurrencyType.MallCurrencyType_Gem:
                return "new/gem";
            case MallCurrencyType.MallCurrencyType_Pt:
                return "new/pt";
            case MallCurrencyType.MallCurrencyType_Gold:
                return "new/gold";
            case MallCurrencyType.MallCurrencyType_ActivePoint:
                return "new/heart";
            case MallCurrencyType.MallCurrencyTYpe_Courtyard:
                return "new/courtyard_glod";
            default:
                return "";
        }
    }

    /// <summary>The colour a server's state shows in: grey under maintenance, else green.</summary>
    public static Color GetServerColor(int serverStatus)
    {
        return serverStatus == ServerData.StatusMaintain ? Color.gray : new Color(0f, 1f, 0f);
    }

    /// <summary>The role icon for one without a photo of their own: the system's, or one by sex.</summary>
    public static string GetDefaultRoleIconName(uint roleID, Sex_Type sex)
    {
        if (roleID == 0)
            return "RoleIcon_System";
        return sex == Sex_Type.Male ? "RoleIcon_Male" : "RoleIcon_Female";
    }

    #endregion
}
}
