/// <summary>
/// Music table row. Name and singer are localization keys, translated each time they are read.
/// </summary>
[System.Serializable]
public class Item_t_bgm
{
    public uint f_MusicId; //编号(ID)
    public string f_Name_old; //显示名称
    public string f_Name => Localization.Get(f_Name_old);
    public string f_Resources; //资源
    public string f_Icon; //图标
    public string f_Singer_old; //歌手
    public string f_Singer => Localization.Get(f_Singer_old);
    /// <summary>
    /// Beats per minute of the track.
    /// </summary>
    public uint f_BPM; //BPM(节奏)
    public string f_Time; //时长/节拍
    public uint f_Languages; //是否弃用
    public ushort f_IsNew; //是否有新曲更新
    public ushort f_NewTeaching; //是否有新曲更新
}
