using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The play button of a voice message in a chat cell. Voice chat has no service here, so the
    /// cell only keeps and drops it.
    /// </summary>
    public class UI_Chat_VoiceMsgBtnCtrl : MonoBehaviour
    {
    }
}
