/// <summary>
/// Scene and camera used to preview an outfit.
/// </summary>
[System.Serializable]
public class Item_t_cloth_scene
{
    public uint f_ID; //装扮ID
    public string f_ScenePath; //场景路径
    public string f_SceneName; //场景名称
    public string f_CameraAni; //相机资源
}
