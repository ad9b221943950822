using UnityEngine;

public partial class DraritoSDKManager
{
    private DraritoSDK m_DraritoSDK;

    /// <summary>
    /// The object the SDK's answers are sent to by name ("DraritoSDK"); a PC sign-in hands its
    /// answer to it too. Made on first use.
    /// </summary>
    public DraritoSDK DraritoSDK
    {
        get
        {
            if (m_DraritoSDK == null)
            {
                m_DraritoSDK = new GameObject("DraritoSDK").AddComponent<DraritoSDK>();
            }
            return m_DraritoSDK;
        }
    }
}
