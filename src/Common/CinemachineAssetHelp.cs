namespace Common
{
/// <summary>
/// 镜头资源的路径助手类: the virtual cameras of a song's camera sequence lie under
/// timeline/cinemachine/&lt;song&gt;/, one prefab a clip, named as the clip.
/// </summary>
public class CinemachineAssetHelp
{
    public static string AssetAbsPath = "timeline/";                  //镜头资源根目录
    public static string SubFolder_camera = "cinemachine/";           //镜头预制体目录
}
}
