using Dance.MusicTool;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 舞球音符: a note of the dance ball mode; its judge windows are song times, and perfectTime
    /// is its hit point.
    /// </summary>
    public class UI_DanceBallNoteBase : MonoBehaviour
    {
        [HideInInspector]
        public BubbleNote bubbleNote;
        [HideInInspector]
        public bool isJudge;
        [HideInInspector]
        public float perfectTime;
    }
}
