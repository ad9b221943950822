using UnityEngine;
using UnityGMClient.Network.Utility;

/// <summary>
/// This package's settings, read from the setting file Resources/PackageConfig (JSON of a
/// PackageInfo); they point at this machine.
/// </summary>
public class PackageConfig : CSingleton<PackageConfig>
{
    private PackageInfo m_Info;

    public PackageInfo GetPackageInfo()
    {
        if (m_Info == null)
            m_Info = JsonUtility.FromJson<PackageInfo>(Resources.Load<TextAsset>("PackageConfig").text);
        return m_Info;
    }

    public string GetFtpUrl()
    {
        return GetPackageInfo().ftpUrl;
    }
}
