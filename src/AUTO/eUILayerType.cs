namespace AUTO
{
    /// <summary>
    /// The layer a window's prefab is shown on.
    /// </summary>
    public enum eUILayerType
    {
        Normal,
    }
}
