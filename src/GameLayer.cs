/// <summary>
/// The layers that the code puts objects on by number.
/// </summary>
public static class GameLayer
{
    /// <summary>Models drawn into a window's render texture, as UIPlayerManager draws its characters.</summary>
    public const int GLUIRenderTextureObj = NewPlayer.UIPlayerManager.ModelLayer;
}
