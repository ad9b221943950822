using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A random quest's cell in the task window's Gain list: a quest cell whose delete button
    /// gives the quest up through the window.
    /// </summary>
    public class RandomItemCtrl : TaskItemCtrl
    {
        [SerializeField]
        private GameObject btnDelete;

        private void Start()
        {
            UIEventListener.Get(btnDelete).onClick = ClickDeleteBtn;
        }

        private void ClickDeleteBtn(GameObject go)
        {
            m_wnd.DeleteRandomTask(m_Quest.QuestID);
        }
    }
}
