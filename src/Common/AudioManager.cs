using UnityEngine;
using UnityEngine.Audio;

namespace Common
{
    /// <summary>
    /// 声音播放通道
    /// </summary>
    public enum eAudioChannel
    {
        /// <summary>
        /// UI音效通道
        /// </summary>
        Sound_UI = 1,

        /// <summary>
        /// 技能音效通道
        /// </summary>
        Sound_Effect,

        /// <summary>
        /// 背景音乐通道
        /// </summary>
        BGM,

        /// <summary>
        /// 跳舞每键音效通道
        /// </summary>
        Dub,
    }

    /// <summary>
    /// Numbered from 0, while eAudioChannel starts at 1.
    /// </summary>
    public enum eUISoundType
    {
        common = 0,
        begin,
    }
}
