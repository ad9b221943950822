using UnityEngine;

namespace Dance.DanceAnim
{
    /// <summary>
    /// 舞蹈动画触发数据 (AssetData/DanceAnim/&lt;name&gt;_asset), when a dance plays which clips, as its editor saves it.
    /// </summary>
    public class DanceAnimData : ScriptableObject
    {
    }
}
