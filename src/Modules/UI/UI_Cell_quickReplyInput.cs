/*
 * Wraps an editable quick-reply input: Init applies the system chat character limit and prefills
 * the text, and Content reads back the edited value.
 */
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_quickReplyInput : MonoBehaviour
    {

        [SerializeField]
        UIInput input;

        public string Content { get { return input.value; } }
        public void Init( string str)
        {
            input.characterLimit = Config_t_system_config.Singleton.ChatCharLimit;
            input.value = str;
        }


    }
}
