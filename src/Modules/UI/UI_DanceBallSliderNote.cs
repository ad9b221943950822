using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 舞球滑动音符, pressed on its back and dragged along its arrow.
    /// </summary>
    public class UI_DanceBallSliderNote : UI_DanceBallNoteBase
    {
        public Transform trs_back;
        public Transform trs_arrow;
    }
}
