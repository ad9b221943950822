using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 舞球单点音符, pressed through its button.
    /// </summary>
    public class UI_DanceBallSingleNote : UI_DanceBallNoteBase
    {
        public GameObject m_Btn_Click;
    }
}
