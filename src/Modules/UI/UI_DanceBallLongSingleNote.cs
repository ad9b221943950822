using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 舞球长条上的单点音符, pressed through its button.
    /// </summary>
    public class UI_DanceBallLongSingleNote : UI_DanceBallNoteBase
    {
        public GameObject m_Btn_Click;
    }
}
