using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// 轨迹谱面数据 (AssetData/trackdata/&lt;song&gt;_track_asset), the track mode's chart as its editor saves it.
    /// </summary>
    public class TrackDanceEditorData : ScriptableObject
    {
    }
}
