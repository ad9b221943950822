using System;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// One entry in the couple diary list: the writer's name in their colour, the date and the
    /// text. The diary window places the cells by their bounds, entry under entry.
    /// </summary>
    public class UI_Cell_LoverDiaryContent : MonoBehaviour
    {
        [SerializeField]
        UILabel lblName;
        [SerializeField]
        UILabel lblTime;
        [SerializeField]
        UILabel lblContent;

        [NonSerialized]
        public UI_LoverDiaryWnd diaryWnd;

        public Bounds bound;

        /// <summary>The index in the diary window's list of the entry shown.</summary>
        public int Index { get; private set; }

        public Transform cachedTransform
        {
            get
            {
                if (null == mTrans)
                {
                    mTrans = transform;
                }
                return mTrans;
            }
        }

        public GameObject cachedGameObject
        {
            get
            {
                if (null == mGo)
                {
                    mGo = gameObject;
                }
                return mGo;
            }
        }

        private Transform mTrans;
        private GameObject mGo;

        public void Show(LoverDiaryContent content, int index)
        {
            Index = index;
            cachedGameObject.SetActive(true);
            lblName.text = diaryWnd.GetRoleName(content.RoleID);
            lblName.color = diaryWnd.GetNameColor(content.RoleID);
            lblTime.text = DateTimeOffset.FromUnixTimeSeconds(content.Time).LocalDateTime.ToString("yyyy-MM-dd HH:mm");
            lblContent.text = content.Content;
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }

        public void CalculeBound()
        {
            bound = NGUIMath.CalculateRelativeWidgetBounds(cachedTransform);
        }
    }
}
