namespace ClientData
{
    /// <summary>
    /// The profile's dress-up in use: its theme and its background (0 is the default).
    /// </summary>
    public class CurrDressedUp
    {
        public uint m_nTheme;
        public uint m_nBackground;
    }
}
