namespace Common
{
/// <summary>
/// 声音资源的路径助手类: songs under Music/, the other sounds under Sound/.
/// </summary>
public class AudioAssetHelp
{
    public static string AssetAbsPath = "Audio/";
    public static string SubFolder_Music = "Music/";
    public static string SubFolder_Sound = "Sound/";
}
}
