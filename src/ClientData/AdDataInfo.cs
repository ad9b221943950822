using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// One ad type as the client knows it: the settings (kept with their time, so the server
    /// sends them only when they change), the role's record of the last claim, and the VIP's
    /// skips left.
    /// </summary>
    public class AdDataInfo
    {
        public byte m_nType;
        public uint m_nConfigTime;
        public AdInfoConfigData m_AdConfig;
        /// <summary>The record of the latest claim; null before the first.</summary>
        public ActivityADRoleData m_RoleData;
        public byte m_nVIPLeft;
    }
}
