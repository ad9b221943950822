using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// VOS模式的界面 (ui_dance_vos): the dance's screen, which holds the lanes' target area the
    /// note controller plays on.
    /// </summary>
    public class UI_DanceVOS : MonoBehaviour
    {
        [SerializeField]
        private UI_VOSTatget m_Target;

        public UI_VOSTatget GetTarget
        {
            get { return m_Target; }
        }
    }
}
