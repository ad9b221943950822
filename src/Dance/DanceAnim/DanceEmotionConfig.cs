using UnityEngine;

namespace Dance.DanceAnim
{
    /// <summary>
    /// 情绪编辑器数据 (AssetData/DanceEmotion/&lt;song&gt;_emotion_asset), the dancers' faces over a song as its editor saves them.
    /// </summary>
    public class DanceEmotionConfig : ScriptableObject
    {
    }
}
