using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// 舞球谱面数据 (AssetData/danceballdata/&lt;song&gt;_danceball_asset), the dance ball's chart as its editor saves it.
    /// </summary>
    public class DanceBubbleData : ScriptableObject
    {
    }
}
