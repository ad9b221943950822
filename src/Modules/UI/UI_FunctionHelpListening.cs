/*
 * Sits on a clickable NGUI object. OnClick opens either the text help window, with HelpType cast
 * to ushort as the id, or the picture help window with picHelp, depending on isTextHelp.
 */
using UnityEngine;

namespace Modules.UI
{
	public class UI_FunctionHelpListening : MonoBehaviour
	{
        [Header("text help")]
        public UI_FunctionHelp.eFunctionHelpType HelpType;
        [SerializeField] bool isTextHelp = true;

        [Header("pic help")] 
        [SerializeField]
        global::HelpType picHelp;

        void OnClick()
        {
            if (isTextHelp)
            {
                UIManager.ShowUISync(UIFlag.ui_function_help, (ushort)HelpType);
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, picHelp);
            }
        }
	}

}
