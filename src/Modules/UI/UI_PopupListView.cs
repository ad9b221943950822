/*
 * Shows a scrolling pick list of strings that fades in, writes the centred entry into m_Txt and
 * closes itself on any outside selection. A caller sets the entries with InitContent and then
 * calls Show. The wrap content asks OnInitializeItem to fill each row, and the centring component
 * reports the row it snaps to through OnCenterCallback, which stores the index in CenterIndex and
 * raises onCenterCallback. Hide sets the entry list to null and raises onHideCallback, so
 * InitContent has to run again before the next Show.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_PopupListView : MonoBehaviour
    {
        public UILabel m_Txt;

        [UnityEngine.SerializeField]
        private UIWrapContentEx m_WrapContent;

        [UnityEngine.SerializeField]
        private UICenterOnChild m_Center;

        private List<string> m_Items = new List<string>();

        private GameObject m_Obj;
        private TweenAlpha m_Ta;
        private int m_CenterIndex;
        public int CenterIndex { get { return m_CenterIndex; } set { m_CenterIndex = value; } }

        public Common.Messenger.Callback onCenterCallback;
        public Common.Messenger.Callback onHideCallback;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        void Awake()
        {
            m_WrapContent.onInitializeItem = OnInitializeItem;
            m_Center.onCenter = OnCenterCallback;
        }

        public void InitContent(List<string> list)
        {
            m_Items = list;
        }

        public void Show()
        {
            this.gameObject.SetActive(true);

            int count = m_Items.Count;
            // Rows get real indices from 0 down to -(count-1), and OnInitializeItem takes the
            // absolute value; with 3 entries minIndex is -2, so rows 0, -1 and -2 map to entries
            // 0, 1 and 2.
            m_WrapContent.maxIndex = 0;
            m_WrapContent.minIndex = -count + 1;
            m_WrapContent.SortBasedOnScrollMovement();
            m_WrapContent.UpdateAllItem(false);
            // The first Show builds a 0.15 second fade from alpha 0 to full alpha; later calls
            // replay that same tween from its start.
            if (m_Ta == null)
            {
                m_Ta = TweenAlpha.Begin(cachedGameObject, 0.15f, 1f);
                m_Ta.from = 0f;
            }
            else
            {
                m_Ta.ResetToBeginning();
                m_Ta.PlayForward();
            }
        }

        public void Hide()
        {
            if (cachedGameObject.activeSelf)
            {
                cachedGameObject.SetActive(false);
            }
            m_Items = null;
            if (onHideCallback != null)
            {
                onHideCallback();
            }
        }

        void OnEnable()
        {
            // Subscribed only while the popup is enabled, so the global select event cannot reach
            // it while it is inactive.
            UICamera.onSelect += CameraOnSelect;
        }

        void OnDisable()
        {
            UICamera.onSelect -= CameraOnSelect;
        }

        private void CameraOnSelect(GameObject selected, bool isSelect)
        {
            if (isSelect)
            {
                // Selecting an object tagged Top leaves the popup open; any other selection closes
                // it.
                if (selected.CompareTag("Top"))
                {
                    return;
                }
                else
                {
                    Hide();
                }
            }
        }

        void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            UILabel lbl = go.GetComponent<UILabel>();
            lbl.text = m_Items[Mathf.Abs(realIndex)];
            // The row is renamed to its entry index so that OnCenterCallback can parse the index
            // back from the centred object's name.
            go.gameObject.name = Mathf.Abs(realIndex).ToString();
        }

        private void OnCenterCallback(GameObject centeredObject)
        {
            m_CenterIndex = int.Parse(centeredObject.name);
            m_Txt.text = m_Items[m_CenterIndex];
            if (onCenterCallback != null)
            {
                onCenterCallback();
            }
        }

    }
}
