using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 舞球长按音符, pressed through its button.
    /// </summary>
    public class UI_DanceBallLongNote : UI_DanceBallNoteBase
    {
        public GameObject btn_back;
    }
}
