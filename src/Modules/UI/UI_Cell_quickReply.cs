/*
 * Shows one canned chat reply; a click passes the label's current text to the owning UI_ChatWnd's
 * QuickReplySend.
 */
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_quickReply : MonoBehaviour
    {
        [SerializeField]
        GameObject itemGo;
        [SerializeField]
        UILabel content;
        UI_ChatWnd chatWnd;

        public string GetContent { get { return content.text; } }
        /// <summary>
        /// Must run before any click, since OnClick uses chatWnd. The handler is assigned, not
        /// added, so repeat calls do not stack.
        /// </summary>
        public void Init(UI_ChatWnd chatWnd,string str)
        {
            UIEventListener.Get(itemGo).onClick = OnClick;
            this.chatWnd = chatWnd;
            UpdateContent(str);
        }
        public void UpdateContent(string str)
        {

            content.text = str;
        }
        void OnClick(GameObject go)
        {
            chatWnd.QuickReplySend(content.text);
        }
    }
}
