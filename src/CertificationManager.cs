/*
 * On start, checks that the SDK has finished initialising, the current region is "CN" and a user
 * is logged in. It logs a separate error for each check that fails and does nothing else.
 */
using UnityEngine;

public class CertificationManager : MonoBehaviour
{
    public static CertificationManager _instance;

	private void Start()
	{
        GetCertificationStatus();
	}

    /// <summary>
    /// 调用实名认证回调
    /// </summary>
    public void GetCertificationStatus()
    {
        if (!ZALRANEXConector.sdkInitSuccess)
        {
            Debug.LogError("初始化未完成");
        }
        if (!(ZALRANEXConector.zalranex.CurrentRegion.Equals("CN")))
        {
            Debug.LogError("当前设备地区未在中国");
        }
        if (!ZALRANEXConector.isLogin)
        {
            Debug.LogError("当前未登陆账号");
        }
    }
}
