using UnityEngine;

namespace Device
{
    /// <summary>
    /// How much the device can draw, which sets how far the game lowers its resolution and
    /// effects: a desktop is high end, a handheld middling.
    /// </summary>
    public static class SystemLevel
    {
        public enum SysLevel
        {
            Low,
            Midding,
            Highend,
        }

        public static SysLevel Level()
        {
            return SystemInfo.deviceType == DeviceType.Desktop ? SysLevel.Highend : SysLevel.Midding;
        }
    }
}
